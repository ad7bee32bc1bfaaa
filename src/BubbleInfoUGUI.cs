/*
 * Shows floating feedback on a UI canvas: either a text message or one "+N" icon rises 80 units in
 * local space while fading out, and a coroutine then deactivates it. Timing uses real time and the
 * tweens ignore time scale, so the effect still finishes while the game is paused. The first
 * instance to wake becomes the static Instance that s_ShowText forwards to. Destroying that
 * instance clears the registration so a later one can take over.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


//漂浮文字提示

public class BubbleInfoUGUI : MonoBehaviour
{
	public Text m_Text;
	
	public GameObject[] m_TextAndIcons;
	
	public static BubbleInfoUGUI Instance;
	Coroutine hideText;
	/// <summary>
	/// Guards registration so only the first instance to run Awake becomes Instance; later
	/// instances stay unregistered until OnDestroy resets the flag.
	/// </summary>
	static bool bInit;
	
	void Awake ()
	{
		if(!bInit)
		{
			Instance=this;
			bInit=true;
		}

	}
	
	void OnDestroy ()
	{
		if(Instance!=null && Instance==this)
		{
			Instance=null;
			bInit=false;
		}
	}
	
	//显示文字
	public void ShowText(string str)
	{
		m_Text.transform.localPosition=Vector3.zero;
		m_Text.gameObject.SetActive(true);
		
		// Stops the previous hide timer so an earlier message cannot deactivate the new text
		// partway through its animation.
		if(hideText!=null) StopCoroutine(hideText);
		
		m_Text.text=str;
		// Alpha is restored to 1 because the previous FadeTo left it at 0.
		m_Text.color=new Color(m_Text.color.r,m_Text.color.g,m_Text.color.b, 1f);
			
		float time=1f;
		
		iTween.MoveTo(m_Text.gameObject, iTween.Hash("position", new Vector3(0, 80, 0), "time", time, "easetype", iTween.EaseType.easeInCubic, "looptype", iTween.LoopType.none,"islocal", true, "ignoretimescale", true));
		iTween.FadeTo(m_Text.gameObject, 0f, time);
		
		hideText=StartCoroutine(_DelayHideText(time));
	}
	
	IEnumerator _DelayHideText(float t)
	{
		// The extra 0.05 s makes the hide happen just after the 1 s tween has finished, for
		// example at 1.05 s of real time.
		float endTime=Time.realtimeSinceStartup+t+0.05f;


		while (Time.realtimeSinceStartup<endTime) {
			yield return null;
		}

		m_Text.gameObject.SetActive(false);
	}
	
	public void ShowTextAndIcon(int[] coins)
	{
		for(var i=0;i<m_TextAndIcons.Length;i++)
		{
			// Coins is read in parallel with m_TextAndIcons, so it must be at least as long. Only
			// the first positive entry is shown: {0,5,3} shows "+5" on the second icon and ignores
			// the 3.
			int coin=coins[i];
			if(coin>0)
			{
				GameObject go=m_TextAndIcons[i];
				go.transform.localPosition=Vector3.zero;
				go.SetActive(true);
				
				CanvasGroup cg=go.GetComponent<CanvasGroup>();
				cg.alpha=1f;
				go.GetComponentInChildren<Text>().text="+"+coin;
				
				float time=2f;
				
				iTween.MoveTo(go, iTween.Hash("position", new Vector3(0, 80, 0), "time", time, "easetype", iTween.EaseType.easeInCubic, "looptype", iTween.LoopType.none, "islocal", true, "ignoretimescale", true));
				iTween.FadeTo(go, 0f, time);
				
				
				StartCoroutine(_DelayHideTextAndIcon(time,go));
				
				return;
			}
		}
		
		
	}
	
	
	IEnumerator _DelayHideTextAndIcon(float t , GameObject go)
	{
		float endTime=Time.realtimeSinceStartup+t+0.05f;
		
		while (Time.realtimeSinceStartup<endTime) {
			yield return null;
		}
		
		go.SetActive(false);
	}
	
	public static void s_ShowText(string str)
	{
		if(Instance!=null)
		{
			Instance.ShowText(str);
		}
		
	}
	
	
}
