// Stand-in for the iTween tween script (not served by any registry): MoveTo and FadeTo run for
// real over time, each as a component on the tweened object that removes itself when done.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInCubic }
	public enum LoopType { none }

	bool moving, local, ignoreTimeScale;
	Vector3 fromPosition, toPosition;
	float fromAlpha, toAlpha = -1f;
	float duration, elapsed, lastRealtime;
	EaseType ease = EaseType.linear;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.moving = true;
		tween.local = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.ignoreTimeScale = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
		// Without an easetype the tween is linear in this stub, while iTween defaults to
		// easeOutExpo.
		tween.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		tween.duration = (float)args["time"];
		tween.toPosition = (Vector3)args["position"];
		tween.fromPosition = tween.local ? target.transform.localPosition : target.transform.position;
	}

	/// <summary>
	/// FadeTo in this stub only changes a Text colour or a CanvasGroup alpha and leaves renderers
	/// alone, unlike iTween, which fades renderer materials.
	/// </summary>
	public static void FadeTo(GameObject target, float alpha, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.duration = time;
		tween.toAlpha = alpha;
		tween.fromAlpha = tween.Alpha;
	}

	float Alpha
	{
		get
		{
			Text text = GetComponent<Text>();
			CanvasGroup group = GetComponent<CanvasGroup>();
			return text != null ? text.color.a : (group != null ? group.alpha : 1f);
		}
		set
		{
			Text text = GetComponent<Text>();
			CanvasGroup group = GetComponent<CanvasGroup>();
			if (text != null) text.color = new Color(text.color.r, text.color.g, text.color.b, value);
			if (group != null) group.alpha = value;
		}
	}

	void Awake()
	{
		lastRealtime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		elapsed += ignoreTimeScale ? Time.realtimeSinceStartup - lastRealtime : Time.deltaTime;
		lastRealtime = Time.realtimeSinceStartup;
		float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
		float eased = ease == EaseType.easeInCubic ? t * t * t : t;
		if (moving)
		{
			Vector3 position = Vector3.Lerp(fromPosition, toPosition, eased);
			if (local) transform.localPosition = position;
			else transform.position = position;
		}
		if (toAlpha >= 0f) Alpha = Mathf.Lerp(fromAlpha, toAlpha, eased);
		if (t >= 1f) Destroy(this);
	}
}
