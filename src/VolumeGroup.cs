/*
 * Effective volume is the stored level times every ancestor group's: 0.5 under 0.8 gives 0.4.
 */
using UnityEngine;

public class VolumeGroup : MonoBehaviour {
	
	public VolumeGroup parentGroup;
	
	[SerializeField]
	protected float _volume;
	public float volume {
		get {
			float ret = _volume;
			if (parentGroup != null) {
				ret *= parentGroup.volume;
			}
			return ret;
		}
		set {
			_volume = value;
		}
	}
	public bool muted;
}
