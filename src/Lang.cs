/*
 * At Start, fills the attached Text component with the localized string for locID. The first Lang
 * to start also caches the shared loading, connection and upload messages in static fields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Lang : MonoBehaviour {

	public string locID;
	
	
	public static string strLoading;
	[NonSerialized]public static string strConnectionFailed;
	public static string strUploading;
	public static string strUploadFailed;
	public static string strUploadComplete;
	
	public void Start()
	{
		string str=GTXTStorageLoc.Instance.Get(locID);
		GetComponent<Text>().text=str;
		
		// Uses the null strLoading as a fill-once flag, so only the first Lang to start performs
		// these lookups.
		if(strLoading==null)
		{
			strLoading=GTXTStorageLoc.Instance.Get("loading");
			
			strConnectionFailed=GTXTStorageLoc.Instance.Get("con_failed");
			
			strUploading=GTXTStorageLoc.Instance.Get("upl_ing");
			strUploadFailed=GTXTStorageLoc.Instance.Get("upl_fail");
			strUploadComplete=GTXTStorageLoc.Instance.Get("upl_comp");
		}
		
	}
}
