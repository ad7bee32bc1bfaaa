/*
 * Sets the attached TextMesh to the localized string for locID at start.
 */
using UnityEngine;

public class LangTextMesh : MonoBehaviour
{
	public string locID;
	public TextMesh textMesh;

	void Start ()
	{
		textMesh.text = GTXTStorageLoc.Instance.Get(locID);
	}
}
