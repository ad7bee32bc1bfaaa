/*
 * Base for pooled objects: it remembers its pool and returns itself there on Remove. In each
 * physics step it expires after lifeTime seconds and follows an attached transform. ResetAll,
 * called by the pool on every hand-out, restarts the lifetime clock and replays an audio source
 * that is set to play on awake.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class ResourcePoolObj : BaseBehaviour {
	
	public float lifeTime;
	
	[HideInInspector]
	public Transform attached;
	[HideInInspector]
	public float removedTime;

	public bool rotateToAttached = true;

	protected float lifeStamp;
	protected ResourcePool pool;
	
	public void Attach(Transform attachTo) {
		attached = attachTo;
	}

	protected void AttachUpdate() {
		if (attached != null) {
			myTransform.position = attached.position;
			if (rotateToAttached) {
				myTransform.rotation = attached.rotation;
			}
		}
	}

	protected virtual void BaseFixedUpdate() {
		LifeTimeUpdate();
		AttachUpdate();
	}
	
	public virtual void FirstCreation(ResourcePool pool) {
		this.pool = pool;
		myTransform.parent = pool.transform;
	}

	void FixedUpdate() {
		BaseFixedUpdate();
	}

	protected virtual void LifeTimeRemove() {
		Remove();
	}

	protected void LifeTimeUpdate() {
		// A lifeTime of zero or less never expires; setting lifeStamp to MaxValue stops repeat
		// calls until the next ResetAll.
		if (lifeTime > 0f && Time.timeSinceLevelLoad >= lifeStamp + lifeTime) {
			LifeTimeRemove();
			lifeStamp = float.MaxValue;
		}
	}
	
	public virtual void Remove() {
		pool.DeactivatePoolObject(this);
		attached = null;
		removedTime = Time.timeSinceLevelLoad;
	}
	
	public virtual void ResetAll() {
		lifeStamp = Time.timeSinceLevelLoad;
		AudioSource mySource = audio;
		if (mySource != null && mySource.playOnAwake) {
			mySource.Play();
		}
	}
}
