/*
 * Gathers device facts for the game: a language code for the localization table, a device
 * identifier, a signature key from a native library, and the package name. Android values come
 * from static calls on a Java helper class reached through the lazily created AndroidClass
 * singleton, and the identifier and language string are cached in static fields after the first
 * call, so later calls never query again.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class PluginScript
{
	[DllImport ("Common")]
	public extern static string GetKey();

	static string uuid = null;
	static string _AndroidId = null;
	static string _Language = null;

	public static GTXTStorageLoc.ELanguage GetLanguage ()
	{
		if (Application.systemLanguage == SystemLanguage.Russian) {
			return GTXTStorageLoc.ELanguage.ru;
		} else if (Application.systemLanguage == SystemLanguage.Japanese) {
			return GTXTStorageLoc.ELanguage.jp;
		} else if (Application.systemLanguage == SystemLanguage.Korean) {
			return GTXTStorageLoc.ELanguage.ko;
		} else if (Application.systemLanguage == SystemLanguage.French) {
			return GTXTStorageLoc.ELanguage.fr;
		} else if (Application.systemLanguage == SystemLanguage.German) {
			return GTXTStorageLoc.ELanguage.de;
		} else if (Application.systemLanguage == SystemLanguage.Arabic) {
			return GTXTStorageLoc.ELanguage.ar;
		} else if (Application.systemLanguage == SystemLanguage.Chinese) {
			// On Android the Java-side language tag picks the variant: a tag starting with zh-Hans
			// maps to simplified, any other tag to traditional; other platforms always get
			// simplified.
			if (AndroidClass.IsAndroidPlatform ()) {
				string language = _GetLanguage ();
				if (language.StartsWith ("zh-Hans")) {
					return GTXTStorageLoc.ELanguage.zh;
				} else {
					return GTXTStorageLoc.ELanguage.zh_tw;
				}
			}
			return GTXTStorageLoc.ELanguage.zh;
		} else {
			return GTXTStorageLoc.ELanguage.en;
		}
	}

	public static string GetUUID ()
	{
		if (uuid == null) {
			uuid = SystemInfo.deviceUniqueIdentifier;
			// On Android the Java-side Android ID replaces deviceUniqueIdentifier, and whichever
			// value is chosen stays cached for later calls.
			if (AndroidClass.IsAndroidPlatform ()) uuid = _GetAndroidId ();
		}
		return uuid;
	}
	
	public static string GetSignature ()
	{
		if (AndroidClass.IsAndroidPlatform ()) {
			// Only Android calls the native Common library; elsewhere the extern method is never
			// called.
			return GetKey ();
		} else {
			return string.Empty;
		}
	}

	public static string _GetAndroidId ()
	{
		if (_AndroidId == null) {
			if (AndroidClass.IsAndroidPlatform ()) {
				_AndroidId = AndroidClass.GetInstance ()._AndroidJavaClass.CallStatic<string> ("GetAndroidId");
			} else {
				_AndroidId = "android";
			}
		}
		return _AndroidId;
	}

	public static string _GetLanguage ()
	{
		if (_Language == null) {
			if (AndroidClass.IsAndroidPlatform ()) {
				_Language = AndroidClass.GetInstance ()._AndroidJavaClass.CallStatic<string> ("GetLanguage");
			} else {
				// Off Android the cached text is the word null, not a null reference, so the
				// lookup is not retried.
				_Language = "null";
			}
		}
		return _Language;
	}

	public static string _GetPackageName ()
	{
		if (AndroidClass.IsAndroidPlatform ()) {
			return AndroidClass.GetInstance ()._AndroidJavaClass.CallStatic<string> ("GetPackageName");
		} else {
			return string.Empty;
		}
	}

	#region android service class

	class AndroidClass
	{
		static AndroidClass _AndroidClass;
		public readonly AndroidJavaClass _AndroidJavaClass;
		
		private AndroidClass ()
		{
			if (_AndroidJavaClass == null) {
				_AndroidJavaClass = new AndroidJavaClass ("com.selrora.common.Tool");
			}
		}
		
		public static AndroidClass GetInstance ()
		{
			if (_AndroidClass == null) {
				_AndroidClass = new AndroidClass ();
			}
			return _AndroidClass;
		}
		
		public static bool IsAndroidPlatform ()
		{
			return Application.platform == RuntimePlatform.Android;
		}
	}

	#endregion
}
