/*
 * Data holder for a damage source's effect, owner, damage amount and target tags.
 */
using UnityEngine;

public class DamageBase : BaseBehaviour {
	public GameObject Effect;
	[HideInInspector]
	public GameObject Owner;
	public float LifeTimeEffect = 3f;
	public int Damage = 20;
	public string[] TargetTag = new string[]{ "Enemy"};
}
