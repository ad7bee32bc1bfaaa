/*
 * An on-screen keyboard that builds a shared static string from key presses, mirrors it into an
 * input field and slides itself in and out. Key buttons call PrintSymbol, which appends or deletes
 * a character and caps the text at 15 characters. ShiftPress toggles case and relabels the keys
 * through UpdateButtonSymbols, which keeps the last shift state it applied in shiftFlag. Holding
 * backspace starts a repeating coroutine that runs until BackspacePressUI(false) stops coroutines.
 * Show and Hide animate the RectTransform over a quarter second of real time while a blocker
 * object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Keyboard : MonoBehaviour {

	public Transform keyboard;
	public InputField inputField;
	public bool isShiftPressed=false;
	public bool isVisible=false;

	[System.NonSerialized]
	public static string keyboardString=string.Empty;
	private bool shiftFlag;
	public RectTransform labelRT;
	public GameObject blocker;

	// Use this for initialization
	public void Start () {
		// Set opposite to the default unshifted state, so the first UpdateButtonSymbols sees a
		// mismatch and lowercases every key label.
		shiftFlag = true;
		UpdateButtonSymbols ();
	}

	// Update is called once per frame
	public void Update () {
	}

	public void Main(){
	}

	public static string GetString(string str){
		keyboardString = str;
		return keyboardString;
	}

	public void PrintSymbol(string s){
		s = s.ToLower ();
		if (isShiftPressed) {
			s = s.ToUpper ();
		}
		// Compared in lower case, so a shifted "BACKSPACE" still deletes.
		if (s.ToLower ().Equals ("backspace")) {
			if (keyboardString.Length > 0) {
				keyboardString = keyboardString.Substring (0, keyboardString.Length - 1);
			}
		} else {
			keyboardString += s;
		}
		// Anything past 15 characters is cut: typing "a" onto 15 characters gives 16, and that "a"
		// is dropped again.
		if (keyboardString.Length > 15) {
			keyboardString = keyboardString.Substring(0,15);
		}
		inputField.text = keyboardString;
	}

	/*
	 * Keyboard
	 * */
	public void CharColorNormal(Text txt){
		txt.color = new Color32 (128, 128, 128, 255); //128
	}
	public void CharColorPressed(Text txt){
		txt.color = new Color32 (45, 45, 45, 255);
	}

	public void ImageColorNormal(Image image){
		image.color = new Color32 (128,128,128, 255); //128
	}
	public void ImageColorPressed(Image image){
		image.color = new Color32 (45,45,45, 255);
	}

	public void UpdateButtonSymbols(){
		// Labels are rewritten only when the shift state has changed since the last pass.
		if (isShiftPressed != shiftFlag) {
			shiftFlag = isShiftPressed;
			foreach (Transform child in keyboard.transform) {
				foreach (Transform part in child) {
					if (part.name.Equals ("Text")) {
						string s = part.GetComponent<Text> ().text.ToLower ();
						if (isShiftPressed) {
							s = part.GetComponent<Text> ().text.ToUpper ();
						}
						part.GetComponent<Text> ().text = s;
					}
					// Only the Picture under a child named "shift" is darkened while shift is on.
					if (child.name.ToLower ().Equals ("shift") && part.name.Equals ("Picture")) {
						Color32 color = new Color32 (128, 128, 128, 255);
						if (isShiftPressed) {
							color = new Color32 (45, 45, 45, 255);
						}
						part.GetComponent<Image> ().color = color;
					}
				}

			}
		}
	}

	public void SetKeybordString(Text txt){
		keyboardString = txt.text;
	}
	public void BackspacePressUI(bool state){
		if (state==false) {
			BrGlobals.menu.keyboard.StopAllCoroutines ();
		} else {
			PrintSymbol ("backspace");
			BrGlobals.menu.keyboard.StartCoroutine (BackspacePress (state));
		}

	}
	public IEnumerator BackspacePress(bool state){
		float timer = Time.time + 0.5f;
		// state never changes inside the loop, so the coroutine runs until it is stopped from
		// outside. After a 0.5 s delay it deletes one character every 0.06 s.
		while (state) {
			if(Time.time>timer){
				PrintSymbol ("backspace");
				timer = Time.time + 0.06f;
			}
			yield return null;
		}
	}

	public void Backspace(){
		// Same relabelling as UpdateButtonSymbols, but without recolouring the shift key.
		if (isShiftPressed != shiftFlag) {
			shiftFlag = isShiftPressed;
			foreach (Transform child in keyboard.transform) {
				foreach (Transform part in child) {
					if (part.name.Equals ("Text")) {
						Text partText = part.GetComponent<Text> ();
						string s = partText.text.ToLower ();
						if (isShiftPressed) {
							s = s.ToUpper ();
						}
						partText.text = s;
					}
				}
			}
		}
	}

	public void ShiftPress(){
		isShiftPressed = !isShiftPressed;
		UpdateButtonSymbols ();
	}

	public void Hide(){
		StartCoroutine (HideYield ());
	}
	public IEnumerator HideYield(){
		isVisible = false;
		bool done = false;
		float timer = Time.realtimeSinceStartup;
		blocker.SetActive (true);
		RectTransform keybRT = GetComponent <RectTransform> ();
		float halfHeight = keybRT.rect.height / 2f;
		while (done == false) {
			// Real time ignores Time.timeScale. Multiplying by 4 makes val reach 1 after 0.25 s,
			// and Mathf.Lerp clamps any larger value.
			float val = ((Time.realtimeSinceStartup - timer) * 4f);
			float posY = Mathf.Lerp (halfHeight, -halfHeight, val);
			Vector2 pos = keybRT.anchoredPosition;
			pos.y = posY;
			keybRT.anchoredPosition = pos;
			if (val >= 1f) {
				done = true;
			}
			yield return null;
		}
		Vector2 endPos = keybRT.anchoredPosition;
		endPos.y = -halfHeight;
		keybRT.anchoredPosition = endPos;
		this.gameObject.SetActive (false);
	}
	public void Show(){
		StartCoroutine (ShowYield ());
	}
	public IEnumerator ShowYield(){
		bool done = false;
		float timer = Time.realtimeSinceStartup;
		this.gameObject.SetActive (true);
		blocker.SetActive (true);
		RectTransform keybRT = GetComponent <RectTransform> ();
		float halfHeight = keybRT.rect.height / 2f;
		while (done == false) {
			float val = ((Time.realtimeSinceStartup - timer) * 4f);
			float posY = Mathf.Lerp (-halfHeight, halfHeight, val);
			Vector2 pos = keybRT.anchoredPosition;
			pos.y = posY;
			keybRT.anchoredPosition = pos;
			if (val >= 1f) {
				done = true;
			}
			yield return null;
		}
		Vector2 endPos = keybRT.anchoredPosition;
		endPos.y = halfHeight;
		keybRT.anchoredPosition = endPos;
		// The blocker is turned off only after the slide-in has finished.
		blocker.SetActive (false);
		isVisible = true;
	}
}
