/*
 * Drives one fired projectile over a networked (Photon) match: what kind of shot it is, how it
 * moves, what each trigger contact does to it, and how long it lives. Awake reads the GameObject's
 * name and spawn side to set damage, scale and skill values. defaul_bullet_damage_set can then
 * overwrite the damage from a base value. FixedUpdate applies custom gravity and reapplies scale
 * every physics step. OnTriggerEnter handles each contact: it spawns impact effects, counts
 * bounces, applies the skill's damage and destroys the bullet, and for the poison bomb it hands
 * off to SkillPoison. Damage is written to GameManager only on the client that owns the shooter's
 * side.
 */
using UnityEngine;
using System.Collections;

public partial class BulletManager : Photon.PunBehaviour {
	Vector3 newPosition;

	float bulletMaxSpeed = 35f;
	[HideInInspector]
	public float bulletDamage;
	/// <summary>
	/// One fifth of the damage set in defaul_bullet_damage_set. The DEATHSHOT fall-off takes one
	/// fifth away for each impact counted.
	/// </summary>
	public float bulletDamageOneInFive;
	[HideInInspector]
	public string UnstoppableBulletActive="0";
	public string CriticalModeActive="0";
	public string SpecialOpsOrShielModeActive="0";

	public float effect_duration = 0f;

	public float damageFrequency = 0f;
	public float damageAmount = 0f;

	PlayerInput playerInput;

	/// <summary>
	/// Impacts counted so far and the limit before the bullet is destroyed. With the limit left at
	/// 0, the first counted impact destroys the bullet; OnTriggerEnter raises it to 5 when
	/// UnstoppableBulletActive holds "1".
	/// </summary>
	public int bulletImpactNumber = 0;
	public int bulletImpactMaxNumber = 0;

	/// <summary>
	/// Ensures the unstoppable limit is set on the first contact only, not reset on later ones.
	/// </summary>
	public bool UnstoppableBulletActiveFLAG=false;
	/// <summary>
	/// Set in Awake from spawn position: a negative x gives "Player1", otherwise "Player2". Every
	/// damage branch uses it to decide whose client applies the damage.
	/// </summary>
	public string myHeroFind;

	/// <summary>
	/// Lifetime in seconds before DestroyThisObjectManual removes the bullet, unless its type is
	/// exempted there.
	/// </summary>
	float ManuelDestroyTime = 6f;
	float tiltSmooth = 0.5f;

	/// <summary>
	/// Guards that keep one-time work from running twice: starting the poison coroutine, the
	/// kusunKendisi impact, and the middle-obstacle bonus count.
	/// </summary>
	bool maymunPoisenBombFLAG=false;
	bool KusKendiniTopaKoyBulletFLAG=false;
	bool isMiddleObsFLAG=false;

	/// <summary>
	/// Set once the first impact particle spawns, so the generic spawn at the top of OnTriggerEnter
	/// runs at most once per bullet.
	/// </summary>
	bool isActiveProjectileParticle=false;
	PhotonView photonView;

	Quaternion newRotation;
	Smooth.SmoothSyncPUN smoothSync;

	private const float estimatedSpeed = 25f;

	[Header("Bullet in Patlama FX i")]
	public GameObject projectileParticle;

	/// <summary>
	/// Target rotation that FixedUpdate tilts the kusunKendisi bullet toward.
	/// </summary>
	Quaternion downRot;

	/// <summary>
	/// Runs after Awake, so the name-based setup is already done when the lifetime timer starts.
	/// </summary>
	void Start()
	{
        photonView = GetComponent<PhotonView>();
		
		newPosition = transform.position;
		newRotation = transform.rotation;
		
		smoothSync = GetComponent<Smooth.SmoothSyncPUN>();
		
		if (smoothSync)
		{
			// Makes SmoothSyncPUN call validateStateOfPlayer for each incoming state, so this
			// class's rule decides which states are accepted.
			smoothSync.validateStateMethod = validateStateOfPlayer;
		}

        // Starts the 6 second lifetime countdown; the coroutine decides at expiry whether this
        // bullet is actually destroyed.
        StartCoroutine(DestroyThisObjectManual(ManuelDestroyTime));

    }
		
	/// <summary>
	/// Rejects a received state only when both hold: it lies more than 9000 units from the last
	/// validated position, and fewer than 0.5 s separate the owner's timestamp from the last
	/// validated receive time. Every other state is accepted.
	/// </summary>
	public static bool validateStateOfPlayer(Smooth.StatePUN latestReceivedState, Smooth.StatePUN latestValidatedState)
	{
		// Let the server correct us if we are inaccurate.
		if ((Vector3.Distance(latestReceivedState.position, latestValidatedState.position) > 9000) && (latestReceivedState.ownerTimestamp - latestValidatedState.receivedOnServerTimestamp < 0.5f))
		{
			// For example, a 10000 unit jump reported 0.2 s later is refused, while the same jump
			// reported 1 s later is accepted.
			return false;
		}

		return true;
	}

	/// <summary>
	/// Runs when the bullet is instantiated, before any caller can run defaul_bullet_damage_set.
	/// Damage chosen here can therefore be overwritten by that call.
	/// </summary>
	void Awake()
	{

        
        //AUDIO OFF IF SELECTED
        if (PlayerPrefs.GetString("SoundSetting").Contains("0"))
        {
            // A SoundSetting containing "0" turns off both the bullet's AudioSource and the one on
            // the impact particle it will spawn.
            if (GetComponent<AudioSource>())
            {
                GetComponent<AudioSource>().enabled = false;
            }

            if (projectileParticle != null && projectileParticle.GetComponent<AudioSource>())
            {
                projectileParticle.GetComponent<AudioSource>().enabled = false;
            }
        }
        else
        {
            if (GetComponent<AudioSource>())//bullet audio varsa bullet mermi sesini ac
            {
                GetComponent<AudioSource>().enabled = true;
            }

            if (projectileParticle != null && projectileParticle.GetComponent<AudioSource>())
            {
                projectileParticle.GetComponent<AudioSource>().enabled = true;
            }
        }

        // The map is split at x = 0, so the side the bullet spawns on identifies its shooter.
        if (transform.position.x < 0)
		{
			myHeroFind = "Player1";		
		} 
		else {
			myHeroFind = "Player2";	
		}

		// The checks run in order and use Contains, so the first matching name wins. A longer name
		// that also holds a shorter one must be tested before it, which is why OrtakDoubleShot
		// excludes the _mini name explicitly.
		// These lookups read the local hero's input, which holds the opponent's skill values
		// (PlayerManager.GetEnemySkills); the master client plays Player1.
		if (gameObject.name.Contains("reversedMove") || gameObject.name.Contains("ortakStun") || gameObject.name.Contains("poisonBomb"))
			playerInput = GameObject.FindGameObjectWithTag (PhotonNetwork.isMasterClient ? "Player1" : "Player2").GetComponent<PlayerInput> ();
		// Each skill copies its timing and damage values from the enemy skill dictionary under a
		// fixed key. A missing key throws here.
		if (gameObject.name.Contains("reversedMove")) {
			effect_duration = playerInput.enemyskillsDictionary ["OrtakReverseMove"].effectDuration;
		} else if (gameObject.name.Contains("ortakStun")) {
			effect_duration = playerInput.enemyskillsDictionary ["OrtakStun"].effectDuration;
		} else if(gameObject.name.Contains("poisonBomb")){
			damageFrequency = playerInput.enemyskillsDictionary ["MaymunPoisonBomb"].damageFrequency;
			damageAmount = playerInput.enemyskillsDictionary ["MaymunPoisonBomb"].damageAmount;
			effect_duration = playerInput.enemyskillsDictionary ["MaymunPoisonBomb"].effectDuration;
		} else if (this.gameObject.name.Contains ("bullet_ciftSarili_ostrich")) {
			if (myHeroFind.Contains ("Player1")) {
				// Damage is a multiple of the shooter's default bullet damage. With a default of
				// 10, this shot deals 60, the small variant 30, and KusBouncingEgg 50.
				bulletDamage = GameManager.Instance.player1.default_bullet_damage * 6f;
			}else if (myHeroFind.Contains ("Player2")) {
				bulletDamage = GameManager.Instance.player2.default_bullet_damage * 6f;	
			}
			this.gameObject.transform.localScale = new Vector3 (6.5f, 6.5f, 6.5f);
		} else if (this.gameObject.name.Contains ("bullet_ciftSarili_kucuk_ostrich")) {
			if (myHeroFind.Contains ("Player1")) {
				bulletDamage = GameManager.Instance.player1.default_bullet_damage * 3f;
			}else if (myHeroFind.Contains ("Player2")) {
				bulletDamage = GameManager.Instance.player2.default_bullet_damage * 3f;	
			}
			this.gameObject.transform.localScale = new Vector3 (5.5f, 5.5f, 5.5f);
		} else if (this.gameObject.name.Contains ("KusBouncingEgg")) {
			if (myHeroFind.Contains ("Player1")) {
				bulletDamage = GameManager.Instance.player1.default_bullet_damage * 5f;
			}else if (myHeroFind.Contains ("Player2")) {
				bulletDamage = GameManager.Instance.player2.default_bullet_damage * 5f;	
			}
			this.gameObject.transform.localScale = new Vector3 (6.5f, 6.5f, 6.5f);
		} else if (this.gameObject.name.Contains ("OrtakDoubleShot") && !this.gameObject.name.Contains ("OrtakDoubleShot_mini")) {
			if (myHeroFind.Contains ("Player1")) {
				bulletDamage = GameManager.Instance.player1.default_bullet_damage * 3f;
			}else if (myHeroFind.Contains ("Player2")) {
				bulletDamage = GameManager.Instance.player2.default_bullet_damage * 3f;	
			}
			this.gameObject.transform.localScale = new Vector3 (6.5f, 6.5f, 6.5f);
		} else if (this.gameObject.name.Contains ("OrtakDoubleShot_mini")) {
			if (myHeroFind.Contains ("Player1")) {
				bulletDamage = GameManager.Instance.player1.default_bullet_damage * 2f;
			}else if (myHeroFind.Contains ("Player2")) {
				bulletDamage = GameManager.Instance.player2.default_bullet_damage * 2f;	
			}
			this.gameObject.transform.localScale = new Vector3 (5.5f, 5.5f, 5.5f);
		} else if (this.gameObject.name.Contains ("bullet_maymunPoisenBomb_MysticMissileOrange")) {
			bulletDamage = 0f;//basta 0 basliyor . impact lerle azaliyor damage . bkz. yukarıda bulletDamageOneInFive tanimli
			this.gameObject.transform.localScale = new Vector3 (7f, 7f, 7f);
		}else if (this.gameObject.name.Contains ("bullet_MonkeyTrippleShot")) {
			//bullet_MonkeyTrippleShot
			//bullet_MonkeyTrippleShot_mini
			if (this.gameObject.name.Contains ("bullet_MonkeyTrippleShot_mini")) {
				if (myHeroFind.Contains ("Player1")) {
					bulletDamage = GameManager.Instance.player1.default_bullet_damage * 3f;
				}else if (myHeroFind.Contains ("Player2")) {
					bulletDamage = GameManager.Instance.player2.default_bullet_damage * 3f;	
				}
				this.gameObject.transform.localScale = new Vector3 (5.5f, 5.5f, 5.5f);
			} else {
				if (myHeroFind.Contains ("Player1")) {
					bulletDamage = GameManager.Instance.player1.default_bullet_damage * 3f;
				}else if (myHeroFind.Contains ("Player2")) {
					bulletDamage = GameManager.Instance.player2.default_bullet_damage * 3f;	
				}
				this.gameObject.transform.localScale = new Vector3 (6.5f, 6.5f, 6.5f);
			}
		}else if (this.gameObject.name.Contains ("bullet_MonkeyTrippleShot_mini")) {
			//bullet_MonkeyTrippleShot
			//bullet_MonkeyTrippleShot_mini
			if (myHeroFind.Contains ("Player1")) {
				bulletDamage = GameManager.Instance.player1.default_bullet_damage * 3f;
			}else if (myHeroFind.Contains ("Player2")) {
				bulletDamage = GameManager.Instance.player2.default_bullet_damage * 3f;	
			}
			this.gameObject.transform.localScale = new Vector3 (5.5f, 5.5f, 5.5f);
		} else if (this.gameObject.name.Contains ("bullet_kusunKendisi")) {
			if (myHeroFind.Contains ("Player1")) {
				// A flat 50 on either side, independent of the shooter's default damage.
				bulletDamage = 50;
			}else if (myHeroFind.Contains ("Player2")) {
				bulletDamage = 50;	
			}
		} else if (this.gameObject.name.Contains ("bullet_FireballMissileBlue_penguin_DEATHSHOT")) {
			this.gameObject.transform.localScale = new Vector3 (6.5f, 6.5f, 6.5f);
		}

		//player1' in attigi thislerin rotasyonlarini kapatmak icin bunu yaptik
		downRot =Quaternion.Euler (90f, 0f, 0f); 

    }

    /// <summary>
    /// Rigidbody gravity is turned off and replaced by a manual force each step, so each bullet
    /// type can fall at its own rate.
    /// </summary>
    void FixedUpdate(){

		if (GetComponent<Rigidbody> ()) {
			GetComponent<Rigidbody>().useGravity = false;
		}

		if (gameObject.name.Contains ("OrtakDoubleShot_mini")||gameObject.name.Contains ("bullet_ciftSarili_kucuk_ostrich")
			||gameObject.name.Contains("bullet_MonkeyTrippleShot_mini")) {
				// With the default force mode, acceleration is force divided by mass, so this
				// gives gravity × mass × 4. A mass of 1 makes the mini shots fall four times
				// faster than normal gravity, and a mass of 2 eight times faster.
				GetComponent<Rigidbody> ().AddForce (Physics.gravity * (GetComponent<Rigidbody> ().mass * GetComponent<Rigidbody> ().mass) * 4);
		} else if (this.name.Contains ("bullet_kusunKendisi")) {
			GetComponent<Rigidbody> ().AddForce (Physics.gravity * (GetComponent<Rigidbody> ().mass * GetComponent<Rigidbody> ().mass));
			gameObject.GetComponent<Rigidbody> ().useGravity = false;
			// Turns a small fraction toward downRot each step. With a 0.02 s step the fraction is
			// 0.5 × 0.02 = 0.01, so the tilt eases in over many steps.
			gameObject.transform.rotation = Quaternion.Lerp (
													gameObject.transform.rotation,
													downRot, 
													tiltSmooth * Time.deltaTime);
		}else{
				GetComponent<Rigidbody> ().AddForce (Physics.gravity * (GetComponent<Rigidbody> ().mass * GetComponent<Rigidbody> ().mass));
		}

		// Scale is reasserted every step, overriding any change from elsewhere. The "(Clone)"
		// substrings match the full-size shots only, because a "_mini(Clone)" name does not
		// contain them.
		if (this.name.Contains ("bullet_kusunKendisi")) {
			this.gameObject.transform.localScale = new Vector3 (11f,11f,11f);
		}else if (this.name.Contains ("KusBouncingEgg") || 
			this.name.Contains ("bullet_FireballMissileBlue_penguin_DEATHSHOT")||
			this.name.Contains ("OrtakDoubleShot(Clone)")||
			this.name.Contains ("bullet_ciftSarili_ostrich")||
			this.name.Contains ("bullet_MonkeyTrippleShot(Clone)")) {
			this.gameObject.transform.localScale = new Vector3 (6.5f, 6.5f, 6.5f);
		}
    }//end fixedupdate

	//avoiding multiple collisions in OnTriggerExit
	bool OnTriggerFLAG=false;

    /// <summary>
    /// OnTriggerFLAG is set on entry and cleared by any OnTriggerExit, so overlapping contacts
    /// count once until the bullet leaves a trigger. Contacts with Cannon objects are ignored
    /// entirely and leave the flag unchanged.
    /// </summary>
    void OnTriggerEnter(Collider other) {
		if (OnTriggerFLAG == false && other.gameObject.name.Contains ("Cannon")==false) {
			OnTriggerFLAG = true;	
		}else{
			return;
		}
		Debug.Log ("*********************BULLETMANAGER:"+other.gameObject.name);
		
        // Spawns the first impact effect for most bullet types. kusunKendisi and the pink bouncing
        // egg spawn their own effects further down.
        if (projectileParticle != null && !this.name.Contains ("bullet_kusunKendisi") && !isActiveProjectileParticle && other.gameObject.name.Contains ("Cannon")==false && this.gameObject.name.Contains("bullet_FireballMissilePink_ostrich_KusBouncingEgg")==false) {
			Debug.Log ("***************HANI projectileParticle");
			isActiveProjectileParticle = true;
			// From here on, the field refers to the spawned instance, so every later Instantiate
			// in this class copies that instance.
			projectileParticle=Instantiate(projectileParticle, transform.position, transform.rotation);
			//particle boyut degis
			projectileParticle.transform.localScale =new Vector3 (4f,4f,4f);
            Destroy (projectileParticle,3);          

		}

		// Any UnstoppableBulletActive value containing "1" enables pass-through, allowing five
		// counted impacts before the bullet dies.
		if (UnstoppableBulletActive.Contains ("1") && UnstoppableBulletActiveFLAG == false) {
			UnstoppableBulletActiveFLAG = true;
			bulletImpactMaxNumber = 5;
			Debug.Log ("***************************************UnstoppableBulletActive2:" + UnstoppableBulletActive);
		} 

		// The poison bomb starts SkillPoison once, passing the target's tag when it is a player
		// and its object name otherwise. It skips every other branch, and SkillPoison alone
		// decides when the bullet is destroyed.
		if(this.gameObject.name.Contains ("bullet_maymunPoisenBomb_MysticMissileOrange")){
			if(!maymunPoisenBombFLAG){
				maymunPoisenBombFLAG=true;
				if (other.gameObject.tag.Contains ("Player")) {
					StartCoroutine(SkillPoison(other.gameObject.transform.position,other.gameObject.transform.rotation,other.gameObject.tag,false));
				} else {
					StartCoroutine(SkillPoison(other.gameObject.transform.position,other.gameObject.transform.rotation,other.gameObject.name,false));
				}
			}
			return;
		}
		// Handles the kusunKendisi bullet's single impact. Cannon and tree contacts are ignored so
		// it can fly past them.
		if (this.gameObject.name.Contains ("bullet_kusunKendisi") && KusKendiniTopaKoyBulletFLAG == false) {
			if (KusKendiniTopaKoyBulletFLAG) {
				return;
			}
			if (other.gameObject.name.Contains ("Cannon") || other.gameObject.name.Contains ("tree")) {
				return;
			}
			// The bullet is hidden and its collider disabled right away, but the object lives 3
			// more seconds. This gives the effect time to play and stops further contacts.
			gameObject.GetComponent<MeshRenderer> ().enabled = false;//kusu kapat
			gameObject.GetComponent<MeshCollider> ().enabled = false;//collideri de kapat
			KusKendiniTopaKoyBulletFLAG = true;

			Debug.Log ("***************HANI projectileParticle");

			projectileParticle=Instantiate(projectileParticle, transform.position, transform.rotation);
			//particle boyut degis
			projectileParticle.transform.localScale =new Vector3 (4f,4f,4f);
			Destroy (projectileParticle,3);
					
			// Damage is applied only by the client whose side fired: the master client for
			// Player1, the other client for Player2. This keeps the hit from being counted twice.
			if(PhotonNetwork.isMasterClient && myHeroFind.Contains("Player1")){
				Debug.Log ("***********************myHeroFind:Player1");

				Debug.Log ("***********************myHeroFind:Player1:"+other.gameObject.name);

				GameObject p1 = GameObject.FindGameObjectWithTag ("Player1");
				// Hitting the opponent costs them 50 health. Any other contact costs the shooter 5
				// health instead, which is saved with the flag set to true.
				if (other.gameObject.tag.Contains ("Player2")) {
					GameManager.Instance.player2.currentHealth = GameManager.Instance.player2.currentHealth - 50f;
					p1.GetComponent<PlayerManager>().SAVEPLAYERDATA (false, null);
					Debug.Log ("***********************myHeroFind:player2:"+GameManager.Instance.player2.currentHealth);
				}else{
					if(PhotonNetwork.isMasterClient==false)
						return;
					
					GameManager.Instance.player1.currentHealth = GameManager.Instance.player1.currentHealth - 5f;
					p1.GetComponent<PlayerManager> ().SAVEPLAYERDATA (true, null);
					Debug.Log ("***********************myHeroFind:Player1:"+GameManager.Instance.player1.currentHealth);

				}
				// Ends the skill on the shooter once the impact has been applied. Control then
				// continues into the impact handling below.
				p1.GetComponent<PlayerSkills>().KusKendiniTopaKoyDeactive();

			}else if(PhotonNetwork.isMasterClient==false && myHeroFind.Contains("Player2")){
				GameObject p2 = GameObject.FindGameObjectWithTag ("Player2");
				if (other.gameObject.tag.Contains ("Player1")) {
					GameManager.Instance.player1.currentHealth = GameManager.Instance.player1.currentHealth - 50f;
					p2.GetComponent<PlayerManager>().SAVEPLAYERDATA (false, null);
				}else{
					if(PhotonNetwork.isMasterClient==true)
						return;

					GameManager.Instance.player2.currentHealth = GameManager.Instance.player2.currentHealth - 5f;
					p2.GetComponent<PlayerManager> ().SAVEPLAYERDATA (true, null);
				}
				p2.GetComponent<PlayerSkills>().KusKendiniTopaKoyDeactive();

			}

			Destroy (gameObject, 3);
		}
		// Only players, objects named Obstacle, and the map count as impacts. Other triggers leave
		// the bullet flying, though they still set OnTriggerFLAG.
		if (other.gameObject.tag.Contains ("Player") || other.gameObject.name.Contains ("Obstacle") || other.gameObject.name.Contains("map")) {
			if (this.gameObject.name.Contains ("bullet_FireballMissileBlue_penguin_DEATHSHOT")) {
				// The first MiddleObstacle hit counts as three impacts, so crossing the middle
				// uses up most of the bullet's allowance. Every later hit counts as one.
				if(other.gameObject.name.Contains("MiddleObstacle") && isMiddleObsFLAG==false){
					isMiddleObsFLAG=true;
					bulletImpactNumber = bulletImpactNumber + 3;
				}else{
					bulletImpactNumber = bulletImpactNumber + 1;
				}
				Debug.Log ("*************************bulletImpactNumber:"+bulletImpactNumber);
				Debug.Log ("*************************other.gameObject:"+other.gameObject.name);
				if (bulletImpactNumber < bulletImpactMaxNumber && !other.gameObject.tag.Contains ("Player")) {
					// Damage falls off with each impact: oneInFive × (5 − count). With oneInFive 4
					// and a count of 2, that gives 20 − 8 = 12. Map hits show an effect but the
					// bullet keeps going.
					bulletDamage = (bulletDamageOneInFive*5)-(bulletDamageOneInFive*bulletImpactNumber);
					if(other.gameObject.name.Contains("map")){

						projectileParticle=Instantiate(projectileParticle, transform.position, transform.rotation);
						//particle boyut degis
						projectileParticle.transform.localScale =new Vector3 (4f,4f,4f);
						Destroy (projectileParticle,3);

					}
				} else {
					projectileParticle=Instantiate(projectileParticle, transform.position, transform.rotation);
					//particle boyut degis
					projectileParticle.transform.localScale =new Vector3 (4f,4f,4f);
					Destroy (projectileParticle,3);

					// Reached on a player hit or once the limit is reached. The effect plays and
					// the bullet is destroyed.
					Destroy (this.gameObject);//bullet dies here
				}
			} else if (this.gameObject.name.Contains ("bullet_FireballMissilePink_ostrich_KusBouncingEgg")) {

				bulletImpactNumber = bulletImpactNumber + 1;
				// The bouncing egg silently survives non-player impacts until the limit. A player
				// hit or the final bounce spawns the effect and destroys it.
				if (bulletImpactNumber < bulletImpactMaxNumber && !other.gameObject.tag.Contains ("Player")) {
				} else {
					isActiveProjectileParticle = true;
					projectileParticle=Instantiate(projectileParticle, transform.position, transform.rotation);
					//particle boyut degis
					projectileParticle.transform.localScale =new Vector3 (4f,4f,4f);
					Destroy (projectileParticle,3);

					Destroy (this.gameObject);//bullet dies here
				}
			}else if (UnstoppableBulletActive.Contains ("1")) {
				Debug.Log ("***************************************UnstoppableBulletActive:" + UnstoppableBulletActive);
				// For unstoppable shots, the middle obstacle adds 30, which always exceeds the
				// limit of 5, and the bullet dies there.
				if (other.gameObject.name.Contains ("MiddleObstacle") && isMiddleObsFLAG == false) {
					isMiddleObsFLAG = true;
					bulletImpactNumber = bulletImpactNumber + 30;
					projectileParticle = Instantiate (projectileParticle, transform.position, transform.rotation);
					//particle boyut degis
					projectileParticle.transform.localScale = new Vector3 (4f, 4f, 4f);
					Destroy (projectileParticle, 3);
					Destroy (this.gameObject);//bullet dies here
				} else {
					bulletImpactNumber = bulletImpactNumber + 1;
					Debug.Log ("***************************************bulletImpactNumber:" + bulletImpactNumber);
					// With a limit of 5, impacts 1 to 4 pass through obstacles and players, and
					// the 5th destroys the bullet.
					if (bulletImpactNumber < bulletImpactMaxNumber) {
						// The pass-through message appears only on the client that fired the shot.
						if (PhotonNetwork.isMasterClient && myHeroFind.Contains ("Player1")) {
							GameObject p1 = GameObject.FindGameObjectWithTag ("Player1");
							p1.GetComponent<PlayerSkills> ().SetSkillUIMessageForInGame (true, LanguageManager.Instance.OrtakUnstoppable);
						} else if (!PhotonNetwork.isMasterClient && myHeroFind.Contains ("Player2")) {
							GameObject p2 = GameObject.FindGameObjectWithTag ("Player2");
							p2.GetComponent<PlayerSkills> ().SetSkillUIMessageForInGame (true, LanguageManager.Instance.OrtakUnstoppable);
						}

						// The map still stops an unstoppable bullet.
						if (other.gameObject.name.Contains ("map")) {
							projectileParticle = Instantiate (projectileParticle, transform.position, transform.rotation);
							//particle boyut degis
							projectileParticle.transform.localScale = new Vector3 (4f, 4f, 4f);
							Destroy (projectileParticle, 3);
							Destroy (this.gameObject);//bullet dies here
						} else {
							projectileParticle = Instantiate (projectileParticle, transform.position, transform.rotation);
							//particle boyut degis
							projectileParticle.transform.localScale = new Vector3 (4f, 4f, 4f);
							Destroy (projectileParticle, 3);
						}
					} else {
						// Limit reached: the effect plays and the bullet is destroyed.
						projectileParticle = Instantiate (projectileParticle, transform.position, transform.rotation);
						//particle boyut degis
						projectileParticle.transform.localScale = new Vector3 (4f, 4f, 4f);
						Destroy (projectileParticle, 3);
						Destroy (this.gameObject);//bullet dies here
					}
				}
			} else {
				// Ordinary bullets die on their first counted impact.
				projectileParticle=Instantiate(projectileParticle, transform.position, transform.rotation);
				//particle boyut degis
				projectileParticle.transform.localScale =new Vector3 (4f,4f,4f);
				Destroy (projectileParticle,3);
				Destroy (this.gameObject);//bullet dies here
			}
		}
    }


	/// <summary>
	/// Leaving any trigger re-arms OnTriggerEnter for the next contact.
	/// </summary>
	void OnTriggerExit(Collider other){
		OnTriggerFLAG = false;
	}

	/// <summary>
	/// Plays the poison bomb's effects and may deal damage over time. The _player label picks the
	/// effect layout, and the green field's x position decides whether damage happens and to which
	/// side.
	/// </summary>
	public IEnumerator SkillPoison(Vector3 _pos , Quaternion _rot, string _player,bool _takeDamage){
		
		GameObject player = null;
		// The local hero is Player1 on the master client and Player2 otherwise. Its shield state
		// is the one that gets checked.
		if (PhotonNetwork.isMasterClient) {
			player = GameObject.FindGameObjectWithTag ("Player1");
		} else {
			player = GameObject.FindGameObjectWithTag ("Player2");
		}
		Debug.Log ("++++++++++++++++++++++++++++PLAYER:" + player.name);
		Debug.Log ("++++++++++++++++++++++++++++_PLAYER:" + _player);
		GameObject _fireFieldGreen = null;
		GameObject _superEvilDeath;

		//olum particle FX i
		if (_player.Contains ("Obstacle")) {
			// Obstacle hits spawn only the death effect at the bullet's height, with no field.
			// _takeDamage therefore stays as passed, so no damage is applied.
			_superEvilDeath = Instantiate (Resources.Load ("anim_maymunPoisenBomb_SuperEvilDeath"), new Vector3(this.gameObject.transform.position.x,this.gameObject.transform.position.y,-3f), Quaternion.Euler ( 0, 0, 0)) as GameObject;
		}else if (_player.Contains ("Player")) {
			// Player hits place the death effect at the target's height and the field at y = 0.
			// All the effects sit at z = −3.
			_superEvilDeath = Instantiate (Resources.Load ("anim_maymunPoisenBomb_SuperEvilDeath"), new Vector3(this.gameObject.transform.position.x,_pos.y,-3f), Quaternion.Euler ( 0, 0, 0)) as GameObject;
			_fireFieldGreen = Instantiate (Resources.Load ("anim_maymunPoisenBomb_FireFieldGreen"), new Vector3(this.gameObject.transform.position.x,0f,-3f), Quaternion.Euler ( 0, 0, 0)) as GameObject;
		} else{
			
			_superEvilDeath = Instantiate (Resources.Load ("anim_maymunPoisenBomb_SuperEvilDeath"), new Vector3(this.gameObject.transform.position.x,_pos.y,-3f), Quaternion.Euler ( 0, 0, 0)) as GameObject;
			// For any other target, the field appears one short wait after the death effect.
			yield return new WaitForSeconds (0.03f);
			_fireFieldGreen = Instantiate (Resources.Load ("anim_maymunPoisenBomb_FireFieldGreen"), new Vector3(this.gameObject.transform.position.x,0f,-3f), Quaternion.Euler ( 0, 0, 0)) as GameObject;

		}

		if (_fireFieldGreen != null) {
			// Damage applies only if the field lands between 28 and 42 units from the centre on
			// either side. For example, x = −35 marks Player1's side, while x = 10 deals no
			// damage.
			if ((_fireFieldGreen.transform.position.x >= -42 && _fireFieldGreen.transform.position.x <= -28)|| (_fireFieldGreen.transform.position.x <= 42 && _fireFieldGreen.transform.position.x >= 28)) {
				_takeDamage = true;
			}
		}
		if (_takeDamage==true) {
			Debug.Log ("*****************takeDamage:");
			// A field on the negative side hits Player1, and that damage is applied by the other
			// client. If that client's hero has a shield or special-ops skill active, the effects
			// are cleaned up and the damage is skipped.
			if (_fireFieldGreen.transform.position.x < 0 ) {//player1
				if(!PhotonNetwork.isMasterClient && player.GetComponent<PlayerSkills>().CheckUseSkillForSpecialOpsAndShield()) {
					Destroy (_superEvilDeath, 10f);
					Destroy (_fireFieldGreen, 10f);
					Destroy (this.gameObject);//bullet dies here
					yield break;
				}
			} else {
				if(PhotonNetwork.isMasterClient && player.GetComponent<PlayerSkills>().CheckUseSkillForSpecialOpsAndShield()) {
					Destroy (_superEvilDeath, 10f);
					Destroy (_fireFieldGreen, 10f);
					Destroy (this.gameObject);//bullet dies here
					yield break;
				}
			}

			// Five ticks of 2 damage at 2 s intervals, 10 health in total over about 10 seconds.
			// That is longer than the 6 s lifetime timer, which is why DestroyThisObjectManual
			// exempts this bullet.
			for (int i = 0; i <5; i++) {
				if (_fireFieldGreen.transform.position.x < 0) {//player1
					if(!PhotonNetwork.isMasterClient){
						GameManager.Instance.player1.currentHealth = GameManager.Instance.player1.currentHealth - 2f;
						player.GetComponent<PlayerManager>().SAVEPLAYERDATA(false,null);
					}
				} else {
					if(PhotonNetwork.isMasterClient){
						GameManager.Instance.player2.currentHealth = GameManager.Instance.player2.currentHealth - 2f;
						player.GetComponent<PlayerManager>().SAVEPLAYERDATA(false,null);
					}
				}
				yield return new WaitForSeconds (2f);
			}
			// The effects and the bullet are removed only after all ticks finish; if the coroutine
			// exits early for a shield, they are destroyed before it exits.
			Destroy (_superEvilDeath);
			Destroy (_fireFieldGreen);
			Destroy (this.gameObject);//bullet dies here
		} else {
			// Without damage, the effects remain for 10 s while the bullet is removed at once.
			Destroy (_superEvilDeath, 10f);
			Destroy (_fireFieldGreen, 10f);
			Destroy (this.gameObject);//bullet dies here
		}
	}

	/// <summary>
	/// Only the owner of the PhotonView destroys the bullet when its time runs out. The poison bomb
	/// and the pink bouncing egg are skipped, so their own logic ends their lives.
	/// </summary>
	IEnumerator DestroyThisObjectManual (float _time){
		yield return new WaitForSeconds (_time);
		if (photonView.isMine && !gameObject.name.Contains("bullet_maymunPoisenBomb_MysticMissileOrange") &&
			!gameObject.name.Contains("bullet_FireballMissilePink_ostrich_KusBouncingEgg")) {
			Destroy (this.gameObject);
		}
	}

	/// <summary>
	/// Sets damage to base × b_size and doubles it when _avatarMode contains "1". For example, base
	/// 10 with size 3 gives 30, and 60 in that mode. The poison bomb is then forced to 0 and
	/// kusunKendisi to 50 before the fifth is taken.
	/// </summary>
	public IEnumerator defaul_bullet_damage_set(int b_size,float _bulletDamage,string _avatarMode){
		
		bulletDamage = _bulletDamage; 
		bulletDamage = bulletDamage * b_size;

		Debug.Log ("bulletdam1:"+b_size);
		Debug.Log ("bulletdam2:"+bulletDamage);

		//weapon STUB - bullet
		if (_avatarMode.Contains("1")) {
			bulletDamage = bulletDamage * 2f*1.00f;
		}

		if (this.gameObject.name.Contains ("bullet_maymunPoisenBomb_MysticMissileOrange")) {
			bulletDamage = 0;
		} else if (this.gameObject.name.Contains ("bullet_kusunKendisi")) {
			bulletDamage = 50;
		}

		// Taken after all adjustments, so the DEATHSHOT fall-off starts from the final damage.
		// With 60, each impact removes 12.
		bulletDamageOneInFive = bulletDamage / 5;

		// Every assignment happens before this wait, so the values are already set when the
		// caller's StartCoroutine returns.
		yield return new WaitForSeconds (0.002f);
	}


	/// <summary>
	/// Applies the kusunKendisi impact for a given collider after a brief wait. Hitting the
	/// opponent costs them 20 health; any other contact costs the shooter 5, and on that path only
	/// on the shooter's own client.
	/// </summary>
	public IEnumerator KusKendiniTopaKoySkill(Collider other){
		yield return new WaitForSeconds (0.001f);
		if(myHeroFind.Contains("Player1")){
			GameObject p1 = GameObject.FindGameObjectWithTag ("Player1");
			if (other.gameObject.tag.Contains ("Player2")) {
				GameManager.Instance.player2.currentHealth = GameManager.Instance.player2.currentHealth - 20f;
				p1.GetComponent<PlayerManager>().SAVEPLAYERDATA (false, null);
			}else{
				if(PhotonNetwork.isMasterClient==false)
					yield break;

				GameManager.Instance.player1.currentHealth = GameManager.Instance.player1.currentHealth - 5f;
				p1.GetComponent<PlayerManager> ().SAVEPLAYERDATA (true, null);
			}
			// Tells every client to play the shooter's exit animation. A self-hit on the wrong
			// client stops the coroutine before this line, so neither the animation nor the
			// destroy happens there.
			p1.GetComponent<PlayerManager> ().photonView.RPC ("RPCHeroAnimation", PhotonTargets.All, "IdioticPrepareExit","1","");
		}else if(myHeroFind.Contains("Player2")){
			GameObject p2 = GameObject.FindGameObjectWithTag ("Player2");
			if (other.gameObject.tag.Contains ("Player1")) {
				GameManager.Instance.player1.currentHealth = GameManager.Instance.player1.currentHealth - 20f;
				p2.GetComponent<PlayerManager>().SAVEPLAYERDATA (false, null);
			}else{
				if(PhotonNetwork.isMasterClient==true)
					yield break;
				
				GameManager.Instance.player2.currentHealth = GameManager.Instance.player2.currentHealth - 5f;
				p2.GetComponent<PlayerManager> ().SAVEPLAYERDATA (true, null);
			}
			p2.GetComponent<PlayerManager> ().photonView.RPC ("RPCHeroAnimation", PhotonTargets.All, "IdioticPrepareExit","1","");
		}
		// The bullet is removed 2 s after the impact is applied.
		Destroy (this.gameObject,2);
	}

}
