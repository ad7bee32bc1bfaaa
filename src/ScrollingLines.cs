/*
 * Scrolls the shared material's texture vertically with the target's height, one texture unit per
 * 100 world units.
 */
using UnityEngine;

public class ScrollingLines : MonoBehaviour {

	public Transform target;
	protected Material scrollMaterial;
	
	void Start() {
		scrollMaterial = GetComponent<MeshRenderer>().sharedMaterial;
	}
	
	void Update() {
		if (target != null) {
			scrollMaterial.mainTextureOffset = new Vector2(0f, target.position.y * -0.01f);
		}
	}
}
