// Stand-in for the TalkingData analytics SDK (TalkingDataGA, TDGAAccount): no network; it keeps the
// session's state so a run can see it.
using UnityEngine;

public static class TalkingDataGA
{
	public static bool sessionRunning;
	public static string sessionAppId;
	public static string sessionChannel;

	public static void OnStart(string appId, string channelId)
	{
		sessionAppId = appId;
		sessionChannel = channelId;
		sessionRunning = true;
	}

	public static string GetDeviceId() { return SystemInfo.deviceUniqueIdentifier; }

	public static void OnEnd() { sessionRunning = false; }
}

public static class TDGAAccount
{
	public static string accountId;

	public static void SetAccount(string accountId) { TDGAAccount.accountId = accountId; }
}
