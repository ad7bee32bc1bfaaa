/*
 * Animates a UI button's image or text RectTransform along the direction given by the "vector"
 * RectTransform and switches it between normal and pressed looks. Show places the element 200
 * units out and slides it back to its start; Hide slides it 200 units past its start toward
 * vector. While a Show or Hide is running, Update moves the element linearly over a quarter second
 * of real time; otherwise it eases toward targetPos each frame. The scale eases toward maxScale,
 * which SetState chooses. Push and PushNow only change targetPos when no Show or Hide is running.
 */
using System;
using UnityEngine;
using UnityEngine.UI;



[Serializable]
public class Button2D : MonoBehaviour
{
	public Sprite normalSpr,pressedSpr;
	public float normalAlpha=0.6f,pressedAlpha=1.0f;
	
	public float scaleFactor=1.2f;
	
	public Image uiImage;
	public Text uiText;
	public Outline uiTextGlow;
	
	public RectTransform uiRect;
	
	
	public bool disableSwitchColors;
	
	public RectTransform vector;
	
	/// <summary>
	/// Gates the pressed look: SetState applies the pressed sprite, alpha, glow and scale only
	/// while this is true.
	/// </summary>
	public bool locked=false;
	
	
	private Vector3 targetPos;
	private float startTimeHide;
	
	private Vector3 startScale;
	
	private  bool action=false;
	
	private bool push=false;
	
	/// <summary>
	/// Static, so a single PlayLocked call changes how Push behaves on every Button2D.
	/// </summary>
	[NonSerialized]public static bool playLocked=false;
	
	
	private Color oldColor;
	
	private Vector3 maxScale;
	
	[NonSerialized]public static Color mainColor;
	
	private bool isInit=false;
	
	private Vector3 currentPos;
	private Vector3 startPosition;
	
	//显示
	public  void Show()
	{
		// Repeats Start's setup so Show works even before Start has run. When both uiImage and
		// uiText are set, uiText's rect wins because it is assigned last.
		if(!isInit)
		{
			if(uiImage!=null) uiRect=uiImage.GetComponent<RectTransform>();
			if(uiTextGlow==null && uiText!=null) uiTextGlow=uiText.GetComponent<Outline>();
			if(uiText!=null) uiRect=uiText.GetComponent<RectTransform>();
			
			startPosition=uiRect.anchoredPosition;
			
			isInit=true;
		}
		action=true;
		startTimeHide=Time.realtimeSinceStartup;
		// The start point comes from vector's own anchored position scaled to length 200, not from
		// an offset to startPosition.
		currentPos=vector.anchoredPosition.normalized*200;
		targetPos=startPosition;
	}

	//隐藏
	public  void Hide()
	{
		if(!isInit)
		{
			if(uiImage!=null) uiRect=uiImage.GetComponent<RectTransform>();
			if(uiTextGlow==null && uiText!=null) uiTextGlow=uiText.GetComponent<Outline>();
			if(uiText!=null) uiRect=uiText.GetComponent<RectTransform>();
			
			startPosition=uiRect.anchoredPosition;
			
			isInit=true;
		}
		action=true;
		startTimeHide=Time.realtimeSinceStartup;
		
		Vector2 dir1=startPosition;
		Vector2 dir2=vector.anchoredPosition-dir1;
		
		// Example: startPosition (0,0) and vector at (3,4) give direction (0.6,0.8), so the target
		// is (120,160).
		targetPos=startPosition+(Vector3)(dir2.normalized*200);
		
		locked=false;
		playLocked=false;
		SetState(false);
		
		currentPos=uiRect.anchoredPosition;
		
	}
	
	
	//锁定
	public void Locked(bool state)
	{
		// Locked must be set before SetState, otherwise SetState(true) would skip the pressed
		// look.
		locked=state;
		SetState(state);
	}
	
	
	#region UNITY
	
	public void Start()
	{
		if(uiImage!=null) uiRect=uiImage.GetComponent<RectTransform>();
		if(uiTextGlow==null && uiText!=null) uiTextGlow=uiText.GetComponent<Outline>();
		if(uiText!=null) uiRect=uiText.GetComponent<RectTransform>();
		
		startPosition=uiRect.anchoredPosition;
		
		isInit=true;
		
		startScale=uiRect.localScale;
		maxScale=startScale;
	}
	
	public void Update()
	{
		if(!action)
		{
			// Moves 10% of the remaining distance each frame, so the speed of this ease depends on
			// the frame rate.
			uiRect.anchoredPosition=Vector2.Lerp(uiRect.anchoredPosition,targetPos,0.1f);
		}
		else
		{
			// The factor 4 makes t reach 1 after 0.25 s. Lerp clamps t, so the element stays at
			// the target until action turns off.
			float t=(Time.realtimeSinceStartup-startTimeHide)*4;
			uiRect.anchoredPosition=Vector2.Lerp(currentPos,targetPos,t);
			if(t>1)
			{
				action=false;
			}
		}
		
		
		
		uiRect.localScale=Vector3.Lerp(uiRect.localScale,maxScale,0.2f);
	}
	
	#endregion
	
	
	
	//设置颜色
	public static void SetMainColor(Color c)
	{
		mainColor=c;
	}
	
	public void Main()
	{
	}
	
	
	
	public void Push(bool state)
	{
		push=state;
		
		if(!action)
	    {
		    if(!state)
		    {
			    // Releasing the button returns it to its start position.
			    targetPos=startPosition;
			
		    }
		    else if(playLocked)
		    {
			
			    Vector2 dir1=startPosition;
			    Vector2 dir2=vector.anchoredPosition-dir1;
			
			    // Push moves outward only while the shared playLocked flag is set, whereas PushNow
			    // always moves outward; both offset the button by 100 units toward vector.
			    targetPos=startPosition+(Vector3)(dir2.normalized*100);
		    }
        }
		
	}
	
	public void PushNow(bool state)
	{
		if(!action)
	    {
		    if(!state)
		    {
			    targetPos=startPosition;
			
		    }
		    else
		    {
			
			    Vector2 dir1=startPosition;
			    Vector2 dir2=vector.anchoredPosition-dir1;
			
			    targetPos=startPosition+(Vector3)(dir2.normalized*100);
		    }
        }
		
	}


	public void PlayLocked(bool state)
	{
		playLocked=state;
	}
	
	public void SetState(bool pressed)
	{
		// The unpressed look is applied whenever pressed is false. Because the pressed branch also
		// needs locked, calling SetState(true) while unlocked changes nothing.
		if(!pressed)
		{
		
			if(uiImage!=null)
		    {
		        uiImage.sprite=normalSpr;
		        uiImage.color=new Color(uiImage.color.r,uiImage.color.g,uiImage.color.b,normalAlpha);
		    }
		    if(uiTextGlow!=null)
		    {
			    uiTextGlow.enabled=false;
		    }
		    if(uiText!=null)
		    {
			    uiText.color=new Color(uiText.color.r,uiText.color.g,uiText.color.b,normalAlpha);
		    }
		    
		    
		    maxScale=startScale;
		    
		    
		}
		
		if(locked)
		{
			if(pressed )
			{
				if(uiImage!=null)
                {
                    uiImage.sprite=pressedSpr;
                    uiImage.color=new Color(uiImage.color.r,uiImage.color.g,uiImage.color.b,pressedAlpha);
                }
                if(uiTextGlow!=null)
                {
	                uiTextGlow.enabled=true;
                }
                if(uiText!=null)
                {
	                uiText.color=new Color(uiText.color.r,uiText.color.g,uiText.color.b,pressedAlpha);
                }
                
                maxScale=startScale*scaleFactor;
			}
                
		}
    }


}
