/*
 * Holds the inspector references and timing values for goal messages and time-limit text; the
 * class has no behavior of its own, so other code reads and sets these fields.
 */
using UnityEngine;

public class LevelGoalGUI : MonoBehaviour
{
	public float		showTime;
	[HideInInspector]
	public float		showTimer;
	[HideInInspector]
	public string[]		showThisNext;

	public TextMesh[]	topRightMessages;
	public TextMesh[]	middleMessages;
	public TextMesh		timeLimitRemaining;
	public TextMesh		timeLimitTimer;
	public MenuAnimate	looseByTime;

	[HideInInspector]
	public float		countDownTime = -1;

	public Color		timerColor;

	public StopMusic	stopMusic;
}
