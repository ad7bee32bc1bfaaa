/*
 * Fires pooled projectiles from a cycle of firing points, gated by a refire cooldown and an ammo
 * count that is regained over time. Awake fills the ammo and falls back to the weapon's own
 * transform as its firing point. Start registers with the nearest WeaponSystem up the hierarchy
 * and finds the projectile and hit-effect pools by prefab. Fire checks AllowFiring, spawns
 * projectiles, charges cooldown and ammo, then calls ReloadAmmo. The physics-step timers later
 * trigger AmmoRegained.
 */
using UnityEngine;

public class Weapon : BaseBehaviour {

	public BaseUtil.BaseDelegate onFire;
	public BaseUtil.BaseDelegate onReloaded;
	[HideInInspector]
	public TeamManager.Team team;
	
	[System.Serializable()]
	public class AudioData {
		public bool playAudio;
		[HideInInspector]
		public AudioSource weaponAudio;
		public GameSound fireSound;
		public GameSound startReloadSound;
		public GameSound reloadDoneSound;
	}
	public AudioData audioData;
	
	[System.Serializable()]
	public class FiringData {
		public Transform[] firingPoints;
		[HideInInspector]
		public int currentFiringPoint;
		
		public Projectile projectilePrefab;
		[HideInInspector]
		public ResourcePool projectilePool;
		[HideInInspector]
		public ResourcePool projectileEffectPool;
		
		public float refireRate;
		[HideInInspector]
		public float refireLeft;
		public float firingSpread;
		public int projectileCount;
		public bool singlePointMultipleProjectiles;
	}
	public FiringData firingData;
	
	[System.Serializable()]
	public class AmmoData {
		public bool infiniteAmmo;
		public int maxAmmo;
		[HideInInspector]
		public int curAmmo;
		public bool regainPerOne;
		public float ammoRegainTime;
		[HideInInspector]
		public float ammoRegainTimer;
	}
	public AmmoData ammoData;
	
	protected Vector3 baseVelocity;
	protected Transform lockedTarget;
	protected WeaponSystem system;
	
	void Awake () {
		WeaponAwake();
	}
	
	protected void WeaponAwake () {
		BaseAwake();
		audioData.weaponAudio = gameObject.GetComponent<AudioSource>();
		ammoData.curAmmo = ammoData.maxAmmo;
		// FireProjectile indexes this array, so the weapon's own transform becomes the single
		// point.
		if (firingData.firingPoints.Length == 0) {
			firingData.firingPoints = new Transform[1]{myTransform};
		}
	}
	
	void Start () {
		WeaponStart();
	}
	
	protected void WeaponStart () {
		system = FindWeaponSystem(myTransform);
		if (system != null) {
			system.AddWeapon(this);
		}
		// Pools are looked up only if none was assigned; both lookups go through projectilePrefab,
		// the second through its hitEffectPrefab.
		if (firingData.projectilePool == null && firingData.projectilePrefab != null) {
			firingData.projectilePool = ResourcePool.FindPoolByPrefab(firingData.projectilePrefab);
			firingData.projectileEffectPool = ResourcePool.FindPoolByPrefab(firingData.projectilePrefab.hitEffectPrefab);
		}
	}
	
	/// <summary>
	/// Checks this transform first, then each parent, and returns the first WeaponSystem found, or
	/// null past the root.
	/// </summary>
	protected WeaponSystem FindWeaponSystem (Transform trf) {
		WeaponSystem trg = trf.GetComponent<WeaponSystem>();
		if (trg != null) {
			return trg;
		}
		else {
			if (trf.parent != null) {
				return FindWeaponSystem(trf.parent);
			}
		}
		return null;
	}
	
	void FixedUpdate () {
		WeaponUpdate();
	}
	
	protected void WeaponUpdate () {
		// refireLeft can end slightly below zero, and Fire adds refireRate to that remainder:
		// -0.005 plus 0.1 gives 0.095, which keeps the average rate.
		if (firingData.refireLeft > 0f) {
			firingData.refireLeft -= Time.fixedDeltaTime;
		}
		if (ammoData.ammoRegainTimer > 0f) {
			ammoData.ammoRegainTimer -= Time.fixedDeltaTime;
			// AmmoRegained runs once as the timer crosses zero. A timer at or below zero stays
			// idle until ReloadAmmo or AmmoRegained sets it again.
			if (ammoData.ammoRegainTimer <= 0f) {
				AmmoRegained();
			}
		}
	}
	
	void OnDestroy () {
		WeaponDestroy();
	}
	
	protected void WeaponDestroy () {
		if (system != null) {
			system.RemoveWeapon(this);
		}
	}
	
	//Below are functions for client use
	
	public virtual bool AllowFiring {
		get {
			// Infinite ammo skips the count, but the cooldown still applies.
			return ((ammoData.infiniteAmmo || ammoData.curAmmo > 0) && firingData.refireLeft <= 0f);
		}
	}
	
	public void Fire (Transform lockedTarget) {
		Fire(lockedTarget, Vector3.zero);
	}
	
	public void Fire (Transform lockedTarget, Vector3 baseVelocity) {
		if (AllowFiring) {
			this.lockedTarget = lockedTarget;
			this.baseVelocity = baseVelocity;
			//Only shoot if we have ammo left
			FireProjectile();
			
			// Cooldown and ammo are charged once per volley, whatever projectileCount is.
			// ReloadAmmo runs after every shot, so per-one regain starts at once.
			firingData.refireLeft += firingData.refireRate;
			ammoData.curAmmo--;
			ReloadAmmo();
			if (audioData.playAudio && audioData.fireSound != null) {
				audioData.fireSound.Play(myTransform.position).Attach(myTransform);
			}
		}
	}
	
	protected void FireProjectile () {
		Transform firingPoint = firingData.firingPoints[firingData.currentFiringPoint];
		
		if (onFire != null) onFire();
		
		// With several projectiles and singlePointMultipleProjectiles false, the index stays put,
		// so the whole volley leaves from one point. With one projectile, three points cycle 0, 1,
		// 2, 0.
		if (firingData.projectileCount == 1 || firingData.singlePointMultipleProjectiles) {
			firingData.currentFiringPoint += 1;
			if (firingData.currentFiringPoint == firingData.firingPoints.Length) {
				firingData.currentFiringPoint = 0;
			}
		}
		
		for (int i=0; i<firingData.projectileCount; i++) {
			Vector3 dir = myTransform.forward;
			// Each axis gets a random offset within ±spread/100, added to the weapon's forward
			// rather than the firing point's; spread 5 moves each component by up to 0.05.
			if (firingData.firingSpread > 0f) {
				Vector3 randDir = new Vector3(Random.Range(-firingData.firingSpread, firingData.firingSpread), Random.Range(-firingData.firingSpread, firingData.firingSpread), Random.Range(-firingData.firingSpread, firingData.firingSpread)) / 100f;
				dir += randDir;
			}
			// Each projectile takes the next point in turn, wrapping to 0 at the end.
			if (firingData.singlePointMultipleProjectiles) {
				firingPoint = firingData.firingPoints[firingData.currentFiringPoint];
				firingData.currentFiringPoint += 1;
				if (firingData.currentFiringPoint == firingData.firingPoints.Length) {
					firingData.currentFiringPoint = 0;
				}
			}
			Projectile newProj = firingData.projectilePool.GetObjectFromPool(firingPoint.position, Quaternion.LookRotation(dir)) as Projectile;
			// Anything the pool does not give back as a Projectile is skipped.
			if (newProj != null) {
				InitializeProjectileObject(newProj);
			}
		}
	}
	
	public virtual void ReloadAmmo() {
		// Full-clip mode starts the timer only once ammo reaches zero; per-one mode starts it
		// whenever it isn't already running. The start-reload sound plays only when it starts.
		bool started = false;
		if (!ammoData.regainPerOne && ammoData.curAmmo == 0) {
			//Start a reloading process;
			ammoData.ammoRegainTimer = ammoData.ammoRegainTime;
			started = true;
		}
		else if (ammoData.regainPerOne && ammoData.ammoRegainTimer <= 0f) {
			ammoData.ammoRegainTimer = ammoData.ammoRegainTime;
			started = true;
		}
		if (started && audioData.playAudio && audioData.startReloadSound != null) {
			audioData.startReloadSound.Play(myTransform.position);
		}
	}

	protected virtual void InitializeProjectileObject (Projectile projectile) {
		// Uses the target and base velocity that Fire stored just before, and hands on the
		// hit-effect pool found in Start.
		projectile.InitializeProjectile(lockedTarget, baseVelocity, team);
		projectile.hitEffectPool = firingData.projectileEffectPool;
	}
	
	public virtual void AmmoRegained () {
		// Full-clip mode refills to maxAmmo and restarts the point cycle at 0. Per-one mode adds
		// one round and sets the timer again while still below max: with max 3, going from 1 to 2
		// sets it again, and from 2 to 3 stops.
		if (!ammoData.regainPerOne) {
			ammoData.curAmmo = ammoData.maxAmmo;
			firingData.currentFiringPoint = 0;
		}
		else {
			ammoData.curAmmo++;
			if (ammoData.curAmmo < ammoData.maxAmmo) {
				ammoData.ammoRegainTimer = ammoData.ammoRegainTime;
			}
		}
		
		if (audioData.playAudio && audioData.reloadDoneSound != null) {
			audioData.reloadDoneSound.Play(myTransform.position);
		}
		
		if (onReloaded != null) onReloaded();
	}
	
	/// <summary>
	/// Reads the speed from the prefab, so it is available before any projectile exists.
	/// </summary>
	public float ProjectileSpeed () {
		return firingData.projectilePrefab.ProjectileSpeed();
	}
}
