/*
 * Manages one hero's side of a match: its trigger collider turns incoming projectiles and smoke
 * into damage or healing on the shared health values in WarManagerAI. The object's tag picks the
 * side: "Player1" uses playerUser_Value and "PlayerAI" uses playerAI_Value. Damage, PureDamage,
 * damageEnemy and Heal each write one of those value sets, can end the match through
 * GameManagerAI.GameFinished, and then refresh the health UI. Awake starts a coroutine that links
 * this hero to the opposing hero's AIHeroManager and to both cannons two seconds later; until then
 * EnemyManager, EnemyCannon and aIplayerManager are unset. RPCHeroAnimation checks each Animator
 * trigger against the last accepted animation and passes effects to SelectFX and FXPlayAnim. For
 * the AI hero, each hit it survives starts ListenForHeal, which tries to cast OrtakHeal until Heal
 * lifts health above needtoHealPercentage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;

public class AIHeroManager : MonoBehaviour {

    GameObject AICannon;
	float damageAmount_of_bullet;

	/// <summary>
	/// HeroCannon is this hero's own cannon and EnemyCannon the opposing one. The delayed
	/// assignment coroutine fills both from GameManagerAI's UserCannon and AICannon, according to
	/// this object's tag.
	/// </summary>
	[HideInInspector]
	public GameObject HeroCannon;
    /// <summary>
    /// The opposing hero's component. OnTriggerEnter heals it when the attacker's healthy-egg
    /// percentage is set.
    /// </summary>
    [HideInInspector]
    public AIHeroManager EnemyManager;
    [HideInInspector]
    public GameObject EnemyCannon;
    bool AIsagda = true;
    private bool hero_sagda = true;
    AnimationClip[] animationClips;
    public Animator playerAnimator;
    /// <summary>
    /// While this is true, OnTriggerEnter ignores every new trigger. It stays true until the object
    /// stored in otherr has been destroyed, and Update checks that every frame.
    /// </summary>
    public bool triggerbussy;
    /// <summary>
    /// Fraction of the AI's maximum health (playerHealth) used by both ListenForHeal and Heal. With
    /// 0.8 and playerHealth 200, a heal is attempted at or below 160, and Heal clears needtoHeal
    /// once health is back at 160 or more.
    /// </summary>
    public float needtoHealPercentage = 0.8f;
    private bool check_if_destroyed_obj = false;
    [HeaderAttribute("Kaslar,Biyik, Kas ve Gozluk Takilacak Kisim")]
    [HeaderAttribute ("Hero Rig Sisteminde OLusturulacak Item Objesi icin Parent Objeyi Belirle")]
    public Transform headRigPoint;
	[HeaderAttribute("Sakallar in Gelecegi Yer")]
	public Transform JawRigPoint;
	[HeaderAttribute("spine1RigPoint -> Belt Gibi Itemlarin Spawn Noktasi")]
	public Transform spine1RigPoint;
	[HeaderAttribute("spine4RigPoint -> Boyunluk Kismi")]
	public Transform spine4RigPoint;
	[HeaderAttribute("spine4RigPoint -> Hand Kismi -> Bullet Icin")]
	public Transform LWristJnt1RigPoint;
    /// <summary>
    /// Name of the last animation whose trigger was actually set. RPCHeroAnimation compares each
    /// request with it. It starts as "NO", so no pairing rule matches on the first request.
    /// </summary>
    private string _tempAnimationName = "NO";
    /// <summary>
    /// Taken from child index 2 of HeroCannon. Damage and PureDamage on the AI side read its
    /// health_bazli_skill flag, so they rely on the assignment coroutine having finished.
    /// </summary>
    AIPlayerManager aIplayerManager;
    /// <summary>
    /// Keeps the ListenForHeal loop alive. Surviving hits set it to true and Heal clears it.
    /// </summary>
    public bool needtoHeal = true;
    /// <summary>
    /// Lets only one ListenForHeal loop run at a time; any extra start exits at once.
    /// </summary>
    private bool healListenerRunning = false;
    public bool debugheal;
    public bool skill_is_used_for_once = false;
    //kalkanlar
    public bool isSpiritShieldOn=false;//turtle skill
    public bool isGerTepmeOn = false;//turtle skill
	public bool isGotchaOn = false;//monkey skill

    GameObject check_this_object_if_it_is_destroyed;
    GameObject otherr;
    public bool gotcha = false;

    void Awake()
    {


		// This coroutine first resumes two seconds after Awake, so the links to the opponent and
		// the cannons are missing during the first frames.
		StartCoroutine (Hero_ve_enemy_atamalari ());
       // For Monkey the Animator sits on the direct parent; for Bird, Penguin and Turtle it sits
       // two levels up. Any other name keeps the Animator assigned in the Inspector, which must be
       // set because the clip list below is always read from it.
       if(this.name.Contains("Monkey"))
        {
            this.playerAnimator = this.transform.parent.GetComponent<Animator>();//animasyonlarda kullanılacak.

        }
       else if(this.name.Contains("Bird") || this.name.Contains("Penguin") || this.name.Contains("Turtle"))
        {
            this.playerAnimator = this.transform.parent.parent.GetComponent<Animator>();
        }
        // Clips are cached once here, and RPCHeroAnimation searches them by substring.
        animationClips = this.playerAnimator.runtimeAnimatorController.animationClips; 
   
    }
    // Update is called once per frame
    void Update () {
		if (triggerbussy) {
			// Unity's overloaded null check makes a destroyed object compare as false, so triggers
			// are accepted again once the remembered collider is gone.
			if (!otherr) {
				triggerbussy = false;
			}
		}

    }



	/// <summary>
	/// Handles one colliding object at a time: the first is stored in otherr and later triggers are
	/// dropped until it is destroyed. The colliding object's name decides what happens. Listed
	/// projectiles deal damage or heal, depending on the defending side's YumyIsActive. A name
	/// containing "Kendisi" deals PureDamage. The smoke prefab starts a repeating damage coroutine.
	/// Any other object deals nothing but still blocks further triggers until it is destroyed.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		print ("GELEN TOPUN ISMI : " + other.gameObject.name);
		if (!triggerbussy)
		{
			otherr = other.gameObject;
			triggerbussy = true;

			// Matching is by substring on the colliding object's name. Some checks include
			// "(Clone)" because Unity appends that suffix to instantiated prefabs.
			if (other.name.Contains ("bullet_default_AI(Clone)") || other.name.Contains("bullet_ciftSarili(Clone)") || other.name.Contains("bullet_ciftSarili_kucuk(Clone)") || other.name.Contains("bullet_FireballMissileBlue_penguin") || other.name.Contains("bullet_FireballMissileBlue_penguin_DEATHSHOT") || other.name.Contains("Unstoppable_bullet_default_AI") || other.name.Contains("Unstoppable") || other.name.Contains("OrtakDoubleShot") || other.name.Contains("KusBouncingEgg")){
				print (" BULLET DAMAGE " + other.GetComponent<AIBulletManager>().bullet_temp_damage);

                // KusBouncingEgg reads bullet_temp_damage, while every other listed bullet reads
                // bulletDamage from the same AIBulletManager.
                if (other.name.Contains("KusBouncingEgg") ){

                    damageAmount_of_bullet = other.gameObject.GetComponent<AIBulletManager>().bullet_temp_damage;
                    print("other.name.Contains(Bounce) " +damageAmount_of_bullet);
                }
                else { 
				   damageAmount_of_bullet = other.gameObject.GetComponent<AIBulletManager>().bulletDamage ;
                }

				//yumy bullet
				if (other.name.Contains ("bullet_FireballMissileBlue_penguin_DEATHSHOT(Clone)")) {
					print ("DEATHSHOTUN DESTROY ");
					Destroy (other.gameObject);
				}

				// Only the full OrtakDoubleShot, not the mini one, lets the opposing cannon fire
				// and move again when it lands.
				if(other.name.Contains("OrtakDoubleShot") && !other.name.Contains("mini"))
				{
					EnemyCannon.GetComponent<AITurretManager> ().abletoFire = true;
					EnemyCannon.GetComponent<AITurretManager> ().movable = true;

				}
				// The user's hero. When its YumyIsActive is on, every listed bullet heals it
				// instead of damaging it.
				if (tag == "Player1") {
					
					if (!WarManagerAI.Instance.playerUser_Value.YumyIsActive) {

						Damage(damageAmount_of_bullet);
                         // When the AI has HealtyEggSkillPercentiles above zero, a default AI
                         // bullet also heals the attacking hero by that percentage of the damage.
                         // For example, 50 damage at 20 heals 10. The heal uses the raw bullet
                         // damage, whatever Damage then does with it.
                         if (WarManagerAI.Instance.playerAI_Value.HealtyEggSkillPercentiles>0f && other.name.Contains("bullet_default_AI(Clone)")){

                            EnemyManager.Heal(damageAmount_of_bullet * (WarManagerAI.Instance.playerAI_Value.HealtyEggSkillPercentiles / 100));//80 damaga 10 isesek 8 can yenilenecek
                            GetComponent<PlayerSkillsAI>().SetSkillUIMessageForInGame(false, LanguageManager.Instance.KusHealtyEgg);


						}
					}
					else {
						// With Yumy active, every listed bullet becomes healing for its full
						// damage. The Yumy animation, sound 28 and the side-1 button shake also
						// play.
						GetComponent<PlayerSkillsAI> ().SetSkillUIMessageForInGame (true, LanguageManager.Instance.KusYumyBomb);
						print ("PLAYER 1 YUMMY IS ACTIVE !! ");
						RPCHeroAnimation ("YummyBomb", "1","");
						SoundController ("28");
						Heal (damageAmount_of_bullet);
                        GetComponent<PlayerSkillsAI>().StartSkillButtonShakeAnim("KusYumyBomb", "1");




					}
				}

				// The AI's hero. With Yumy active, only bullet_default_AI(Clone) becomes healing;
				// other listed bullets still deal damage and shake the Yumy button for side "2".
				if (tag == "PlayerAI") {
					if (!WarManagerAI.Instance.playerAI_Value.YumyIsActive) {
						Damage (damageAmount_of_bullet);

                        if (WarManagerAI.Instance.playerUser_Value.HealtyEggSkillPercentiles > 0f && other.name.Contains("bullet_default_AI(Clone)"))
                        {

                            EnemyManager.Heal(damageAmount_of_bullet * (WarManagerAI.Instance.playerUser_Value.HealtyEggSkillPercentiles / 100)); //80 damaga 10 isesek 8 can yenilenecek
                            GetComponent<PlayerSkillsAI>().SetSkillUIMessageForInGame(true, LanguageManager.Instance.KusHealtyEgg);
							

						}
					}
					else {
						GetComponent<PlayerSkillsAI> ().SetSkillUIMessageForInGame (false, LanguageManager.Instance.KusYumyBomb);
						print ("PLAYERAI YUMMY IS ACTIVE !! ");
						if (other.name.Contains ("bullet_default_AI(Clone)")) {
							RPCHeroAnimation ("YummyBomb", "1","");
							Heal (damageAmount_of_bullet);
                      

                        }
                        else
                        {
							Damage (damageAmount_of_bullet);
                            GetComponent <PlayerSkillsAI>().StartSkillButtonShakeAnim("KusYumyBomb", "2");

						}
					}
				}

			}
			else {

				//zehirli bomba
				if (other.name.Contains ("Kendisi")) {
					print ("KENDISIIIII 111: " + damageAmount_of_bullet);
					damageAmount_of_bullet = other.gameObject.GetComponent<AIBulletManager>().bulletDamage ;
					print ("KENDISIIIII 222: " + damageAmount_of_bullet);

					PureDamage (damageAmount_of_bullet);
				} else if (other.name.Contains ("bullet_poisonBomb_smoke_Local(Clone)")) {
					// Turning off the smoke's collider stops the same cloud from triggering again.
					// The tick count is effect_duration divided by damageFrequency, truncated. For
					// example, duration 5 and frequency 2 give 2 ticks of damageAmount, each after
					// a 2-second wait.
					other.GetComponent<Collider> ().enabled = false;
					StartCoroutine( Zehir_etkisi (other.GetComponent<PoisonSmokeAI> ().damageFrequency, (int)(other.GetComponent<PoisonSmokeAI> ().effect_duration / other.GetComponent<PoisonSmokeAI> ().damageFrequency), other.GetComponent<PoisonSmokeAI> ().damageAmount));

				}
			}
		}
	}






	/// <summary>
	/// Full hit path for the hero that owns this component: shield roll, the attacker's totem
	/// bonus, block check, death or Immortal revive, then reflection back to the attacker through
	/// damageEnemy. The tag decides which WarManagerAI value set is the defender. An object with
	/// neither tag, or a hit absorbed by the shield, only refreshes the UI.
	/// </summary>
	public void Damage(float gettingDamageAmount){

        //turtle spiritshield eğer spiritshield alındıysa,yüzde 10 ihtimalla dmgden korunuyor
        int kalkan_damage_reduced =0;
        if (isSpiritShieldOn)
        {
            // Random.Range with int bounds excludes the upper bound, so the roll is 0 to 99.
            // Values 0 through 10 block the whole hit, which is 11 of 100 outcomes. A blocked hit
            // skips damage, animation and reflection and only shows the shield message.
            kalkan_damage_reduced = Random.Range(0, 100);
            if (kalkan_damage_reduced <= 10)
            {
                if (tag == "Player1")
                {
                    GetComponent<PlayerSkillsAI>().StartSkillButtonShakeAnim("TurtleSpiritShield", "1");
                    GetComponent<PlayerSkillsAI>().SetSkillUIMessageForInGame(true, LanguageManager.Instance.TurtleSpiritShield);

                }
                else
                {
                    GetComponent<PlayerSkillsAI>().StartSkillButtonShakeAnim("TurtleSpiritShield", "2");
                    GetComponent<PlayerSkillsAI>().SetSkillUIMessageForInGame(false, LanguageManager.Instance.TurtleSpiritShield);
                }

            }
        }
        else
        {
            // Any value above 10 works here. It lets the side checks below pass when no shield is
            // active.
            kalkan_damage_reduced = 25;//harmless dmgden kaçınmak
        }




		if (tag == "Player1"&& kalkan_damage_reduced>10) {

            // The attacker's TotemMode raises incoming damage by 10%, so 50 becomes 55. That
            // raised value is also the base for reflection below.
            if (WarManagerAI.Instance.playerAI_Value.TotemMode)
            {
                gettingDamageAmount *= 1.1f;
            }

			// When this side is not damageable, the hit only shows the block message. The
			// reflection check below still runs, so a hero that cannot be damaged can still send
			// damage back.
			if (WarManagerAI.Instance.playerUser_Value.damageable) {
			RPCHeroAnimation ("Damage","","");
			// Health must stay strictly above zero, so a hit that would leave exactly 0 counts as
			// lethal. For example, 30 health and 30 damage go to the else branch.
			if (WarManagerAI.Instance.playerUser_Value.currentHealth - gettingDamageAmount > 0) {
				WarManagerAI.Instance.playerUser_Value.currentHealth -= gettingDamageAmount;
			} else {
                    // Immortal keeps the hero alive at 1 health and starts PlayerSkillsAI's
                    // MonkeyCheatingDeath coroutine instead of finishing the game.
                    if (WarManagerAI.Instance.playerUser_Value.Immortal)
                    {

                        GetComponent<PlayerSkillsAI>().SetSkillUIMessageForInGame(true, LanguageManager.Instance.MonkeyCheatingDeath);
                        SoundController("11");//CheatingDeath sound
                        RPCHeroAnimation("CheatingDeath", "1", "");
                        GetComponent<PlayerSkillsAI>().StartSkillButtonShakeAnim("MonkeyCheatingDeath", "1");
                        WarManagerAI.Instance.playerUser_Value.currentHealth = 1;
                        StartCoroutine(GetComponent<PlayerSkillsAI>().MonkeyCheatingDeath());

                    }
                        else
                        {
                            WarManagerAI.Instance.playerUser_Value.currentHealth = 0f;
                            GameManagerAI.Instance.GameFinished();
                        }
                   

			}
			}else{
				GetComponent<PlayerSkillsAI> ().SetSkillUIMessageForInGame (true, LanguageManager.Instance.OrtakBlock);
			}
            //reflection
			if (WarManagerAI.Instance.playerUser_Value.reflectionRate > 0 && WarManagerAI.Instance.playerAI_Value.damageable) {
				print ("Reflected to PU11 :" + WarManagerAI.Instance.playerUser_Value.reflectionRate.ToString ());

				damageEnemy (gettingDamageAmount * WarManagerAI.Instance.playerUser_Value.reflectionRate / 100);
                
                if (this.isGotchaOn)
                {
                    GetComponent<PlayerSkillsAI>().StartSkillButtonShakeAnim("MonkeyGotcha", "1");
                    GetComponent<PlayerSkillsAI>().SetSkillUIMessageForInGame(true, LanguageManager.Instance.MonkeyGotcha);
                }

                if (this.isGerTepmeOn)
                {
                    GetComponent<PlayerSkillsAI>().StartSkillButtonShakeAnim("TurtleGeriTepme", "1");
                }
                print("Reflected to PU22 :" + WarManagerAI.Instance.playerUser_Value.reflectionRate.ToString());
			}

		} else if (tag == "PlayerAI"&& kalkan_damage_reduced>10) {
            if (WarManagerAI.Instance.playerUser_Value.TotemMode)
            {
                gettingDamageAmount *= 1.1f;
            }

			if (WarManagerAI.Instance.playerAI_Value.damageable) {
			RPCHeroAnimation ("Damage","1","");
			if (WarManagerAI.Instance.playerAI_Value.currentHealth- gettingDamageAmount > 0) {
				WarManagerAI.Instance.playerAI_Value.currentHealth -= gettingDamageAmount;

					// Each hit that the AI survives makes sure the heal listener runs when health-based
					// skills are on. needtoHeal keeps that coroutine looping until Heal clears it.
					if (aIplayerManager.health_bazli_skill) {

						needtoHeal = true;
						StartCoroutine (ListenForHeal ());
					}

				}else{
                    // Mirrors the user side: Immortal revives the AI at 1 health and starts the
                    // same coroutine; otherwise health is set to 0 and the match ends.
                    if (WarManagerAI.Instance.playerAI_Value.Immortal)
                    {
                        GetComponent<PlayerSkillsAI>().SetSkillUIMessageForInGame(false, LanguageManager.Instance.MonkeyCheatingDeath);
                        RPCHeroAnimation ("CheatingDeath", "1","");

                        //dirilt
                        WarManagerAI.Instance.playerAI_Value.currentHealth = 1;
                        StartCoroutine(GetComponent<PlayerSkillsAI>().MonkeyCheatingDeath());
                        
                    }else
                    {
                        WarManagerAI.Instance.playerAI_Value.currentHealth = 0f;
                        GameManagerAI.Instance.GameFinished();
                    }

				}
			}else{
				GetComponent<PlayerSkillsAI> ().SetSkillUIMessageForInGame (false, LanguageManager.Instance.OrtakBlock);
			}
			// The AI's reflection mirrors the user's path, but only the gotcha button can shake
			// here.
			if (WarManagerAI.Instance.playerAI_Value.reflectionRate > 0 && WarManagerAI.Instance.playerUser_Value.damageable) {
				print ("Reflected to PAI111 :" + WarManagerAI.Instance.playerAI_Value.reflectionRate.ToString ());

				damageEnemy (gettingDamageAmount * WarManagerAI.Instance.playerAI_Value.reflectionRate / 100);

                if (this.isGotchaOn)
                {
                    GetComponent<PlayerSkillsAI>().StartSkillButtonShakeAnim("MonkeyGotcha", "2");
                    GetComponent<PlayerSkillsAI>().SetSkillUIMessageForInGame(false, LanguageManager.Instance.MonkeyGotcha);
                } 
                print("Reflected to PAI222 :" + WarManagerAI.Instance.playerAI_Value.reflectionRate.ToString());
			}
		}
			// Runs in every case, including blocked hits and hits absorbed by the shield.
			WarManagerAI.Instance.SetHealthUI();
	}

	/// <summary>
	/// //ZehirDamage
	/// </summary>
	/// <param name="gettingDamageAmount"></param>
	private void PureDamage(float gettingDamageAmount){
		// Applies damage with none of Damage's modifiers: no shield roll, no totem bonus, no
		// damageable check, no Immortal revive and no reflection. The "Kendisi" trigger and each
		// tick of the smoke coroutine use it. Only the Player1 branch plays the Damage animation.
		if (tag == "Player1") {
				RPCHeroAnimation ("Damage","1","");
			if (WarManagerAI.Instance.playerUser_Value.currentHealth - gettingDamageAmount > 0) {
				WarManagerAI.Instance.playerUser_Value.currentHealth -= gettingDamageAmount;


			} else {
					WarManagerAI.Instance.playerUser_Value.currentHealth = 0f;
					GameManagerAI.Instance.GameFinished();
			}


		} else if (tag == "PlayerAI") {
				print("ASAMAAAA 2");
			if (WarManagerAI.Instance.playerAI_Value.currentHealth - gettingDamageAmount > 0) {
					print("ASAMAAAA 3");
				WarManagerAI.Instance.playerAI_Value.currentHealth -= gettingDamageAmount;

				// As in Damage, each tick the AI survives re-arms its heal listener when
				// health-based skills are on. Repeated starts are absorbed by healListenerRunning.
				if (aIplayerManager.health_bazli_skill) {

					needtoHeal = true;
					StartCoroutine (ListenForHeal ());
				}


			}else{
					print("ASAMAAAA 4");
					WarManagerAI.Instance.playerAI_Value.currentHealth  = 0f;
					GameManagerAI.Instance.GameFinished();
				}


		}
			WarManagerAI.Instance.SetHealthUI();

	}

   



	/// <summary>
	/// Damages the enemy. GERITEPME OZELLIGI ICIN YAPILDI
	/// </summary>
	/// <param name="damageAmount">Damage amount.</param>
	public void damageEnemy(float damageAmount){
		// Writes directly to the opponent's health, using this hero's own TotemMode for the 10%
		// bonus. The comparison here is >= 0, so a hit that leaves exactly 0 keeps the match
		// running. Anything below 0 is clamped to 0 and finishes the game.
		if (tag == "Player1") {

            if (WarManagerAI.Instance.playerUser_Value.TotemMode)
            {
                damageAmount *= 1.1f;
            }

			// For example, an opponent at 12 health hit for 10 with the totem bonus takes 11 and
			// is left at 1.
			if (WarManagerAI.Instance.playerAI_Value.currentHealth - damageAmount >= 0) {
				WarManagerAI.Instance.playerAI_Value.currentHealth -= damageAmount;
			}else{
					WarManagerAI.Instance.playerAI_Value.currentHealth = 0f;
					GameManagerAI.Instance.GameFinished();

			}
		} else if (tag == "PlayerAI") {

            if (WarManagerAI.Instance.playerAI_Value.TotemMode)
            {
                damageAmount *= 1.1f;
            }


			if (WarManagerAI.Instance.playerUser_Value.currentHealth - damageAmount >= 0) {
				WarManagerAI.Instance.playerUser_Value.currentHealth -= damageAmount;
			}else{
					WarManagerAI.Instance.playerUser_Value.currentHealth = 0f;
					GameManagerAI.Instance.GameFinished();

			}

		}
			WarManagerAI.Instance.SetHealthUI();

	}




	/// <summary>
	/// The wait comes before each tick, so the first damage lands one frequency after contact. A
	/// tekrar of 0 or less deals nothing.
	/// </summary>
	public IEnumerator Zehir_etkisi(float frequency,int tekrar,float damage) {
		print ("TEKRAR : " +tekrar);
		for (int i = 0; i < tekrar; i++) {
			yield return new WaitForSeconds (frequency);
			print("DAAAMAAGE " +damage);
			PureDamage (damage);
			print ("KALAN CAN : " + WarManagerAI.Instance.playerAI_Value.currentHealth + " :: " + i); 
		}
	}

	/// <summary>
	/// Resolves the links only after two seconds. It then finds the opponent's AIHeroManager at a
	/// fixed child path chosen by the opponent's species name: Monkey child 0, Ostrich 0/0, Penguin
	/// 1/0, Turtle 2/0. A name matching none of these leaves EnemyManager unset.
	/// </summary>
	private IEnumerator Hero_ve_enemy_atamalari(){
		yield return new WaitForSeconds(2f);
		
		if (this.tag =="Player1") {

			if (GameManagerAI.Instance.AIPlayer.name.Contains ("Monkey")) {
				EnemyManager = GameManagerAI.Instance.AIPlayer.transform.GetChild (0).GetComponent<AIHeroManager> ();
			} else if (GameManagerAI.Instance.AIPlayer.name.Contains ("Ostrich")) {
				EnemyManager = GameManagerAI.Instance.AIPlayer.transform.GetChild (0).GetChild (0).GetComponent<AIHeroManager> ();
			} else if (GameManagerAI.Instance.AIPlayer.name.Contains ("Penguin")) {
				EnemyManager = GameManagerAI.Instance.AIPlayer.transform.GetChild (1).GetChild (0).GetComponent<AIHeroManager> ();
			} else if (GameManagerAI.Instance.AIPlayer.name.Contains ("Turtle")) {
				EnemyManager = GameManagerAI.Instance.AIPlayer.transform.GetChild (2).GetChild (0).GetComponent<AIHeroManager> ();
			}

			EnemyCannon = GameManagerAI.Instance.AICannon;
			HeroCannon = GameManagerAI.Instance.UserCannon;
			// In both branches aIplayerManager comes from this hero's own cannon.
			aIplayerManager = HeroCannon.transform.GetChild(2).GetComponent<AIPlayerManager>();
			// In both branches hero_sagda ends up read from the user's cannon: HeroCannon for
			// Player1 and EnemyCannon for PlayerAI.
			hero_sagda = HeroCannon.GetComponent<AITurretManager>().turretSagda;

		} else if (this.tag == "PlayerAI"){

			if (GameManagerAI.Instance.UserPlayer.name.Contains ("Monkey")) {
				EnemyManager = GameManagerAI.Instance.UserPlayer.transform.GetChild (0).GetComponent<AIHeroManager> ();
			} else if (GameManagerAI.Instance.UserPlayer.name.Contains ("Ostrich")) {
				EnemyManager = GameManagerAI.Instance.UserPlayer.transform.GetChild (0).GetChild (0).GetComponent<AIHeroManager> ();
			} else if (GameManagerAI.Instance.UserPlayer.name.Contains ("Penguin")) {
				EnemyManager = GameManagerAI.Instance.UserPlayer.transform.GetChild (1).GetChild (0).GetComponent<AIHeroManager> ();
			} else if (GameManagerAI.Instance.UserPlayer.name.Contains ("Turtle")) {
				EnemyManager = GameManagerAI.Instance.UserPlayer.transform.GetChild (2).GetChild (0).GetComponent<AIHeroManager> ();
			}
			EnemyCannon = GameManagerAI.Instance.UserCannon;
			HeroCannon = GameManagerAI.Instance.AICannon;
			aIplayerManager = HeroCannon.transform.GetChild(2).GetComponent<AIPlayerManager>();
			hero_sagda = EnemyCannon.GetComponent<AITurretManager>().turretSagda;
		}

		this.GetComponent<AIHeroManager>().enabled = true;
	}

	/// <summary>
	/// Adds health but never above playerHealth. For example, 90 of 100 healed by 25 becomes 100.
	/// Nothing changes when current health is already above the maximum.
	/// </summary>
	public void Heal(float healAmount){
		if (this.tag == "Player1"){
			if (WarManagerAI.Instance.playerUser_Value.currentHealth <= WarManagerAI.Instance.playerUser_Value.playerHealth) {
				if (WarManagerAI.Instance.playerUser_Value.currentHealth + healAmount <= WarManagerAI.Instance.playerUser_Value.playerHealth) {
					WarManagerAI.Instance.playerUser_Value.currentHealth += healAmount;
				}else{
					WarManagerAI.Instance.playerUser_Value.currentHealth = WarManagerAI.Instance.playerUser_Value.playerHealth;
				}
			}
		}else if (this.tag == "PlayerAI"){

			if (WarManagerAI.Instance.playerAI_Value.currentHealth <= WarManagerAI.Instance.playerAI_Value.playerHealth) {

				if (WarManagerAI.Instance.playerAI_Value.currentHealth + healAmount <= WarManagerAI.Instance.playerAI_Value.playerHealth) {
					WarManagerAI.Instance.playerAI_Value.currentHealth += healAmount;
				}else{
					WarManagerAI.Instance.playerAI_Value.currentHealth = WarManagerAI.Instance.playerAI_Value.playerHealth;
				}
					// For the AI, reaching the threshold clears needtoHeal. With 0.8 and 200
					// maximum health, that means 160 or more, and ListenForHeal ends after its
					// current wait.
					if (WarManagerAI.Instance.playerAI_Value.currentHealth >= WarManagerAI.Instance.playerAI_Value.playerHealth * needtoHealPercentage) {

						needtoHeal = false;
					}
				}

		}
			WarManagerAI.Instance.SetHealthUI();
	}


	/// <summary>
	/// Returns the length in seconds of the first cached clip whose name contains the request. It
	/// returns 0 for an empty name, the two penguin special cases, a missing Animator or no
	/// matching clip. The trigger is set only when the rules below accept it, but SelectFX runs for
	/// every matching clip, so an effect can play even when the animation is rejected.
	/// </summary>
	public float RPCHeroAnimation (string _animation, string _skillUsed,string _FXName) {

			if(string.IsNullOrEmpty(_animation))
				return 0;
		
			// PenguenKokmusBalik skips the Animator and gives its effect a fixed lifetime of "10"
			// seconds.
			if (_animation.Contains ("PenguenKokmusBalik")) {
				SelectFX (_animation, "10", _skillUsed, _FXName);
				return 0;

			}
			// Starts the shark coroutine and returns 0 at once, without waiting for the shark.
			if (_animation.Contains ("PenguenKopekbaligi")) {

				StartCoroutine (CreateSharkAnim ());
				return 0;	
			}
				

			if(!string.IsNullOrEmpty(_animation))
			{
				if (playerAnimator)
				{
					foreach (AnimationClip clip in animationClips)
					{
						if(clip.name.Contains(_animation))
						{

							// Speed is set again on every call: 2x for Damage, 1.5x for Reloading
							// and 1x for everything else.
							playerAnimator.speed = 1;
							if(_animation.Contains("Reloading"))
							{
						playerAnimator.speed = 1.5f;
							}

							if(_animation.Contains("Damage"))
							{
								playerAnimator.speed = 2f;
							}
							else if(_animation.Contains("Victory") || _animation.Contains("Death")){

								playerAnimator.speed = 1f;
							}


							// Names containing ShootingStart, Meditation, DivineProtection or
							// Stunned are accepted outright. ShootingExit and IdioticPrepareExit
							// are accepted after their matching start. Any other name is accepted
							// only when the last accepted animation, or the Animator's current
							// layer-0 state, is Idle.
							bool isSuitableForThisAnimation = false;

							if (_tempAnimationName.Contains ("ShootingStart") && _animation.Contains ("ShootingExit"))
							{
								isSuitableForThisAnimation = true;
							}else if(_animation.Contains("ShootingStart") || _animation.Contains("Meditation") || _animation.Contains("DivineProtection"))
							{
								isSuitableForThisAnimation = true;
							}else if(_tempAnimationName.Contains("Stunned") && _animation.Contains("StunnedExit"))
								{
									isSuitableForThisAnimation = true;
								}else if(_tempAnimationName.Contains("DivineProtection") && _animation.Contains("DivineProtectionExit"))
									{
										isSuitableForThisAnimation = true;
									}
							
							else if(_tempAnimationName.Contains("IdioticPrepare") && _animation.Contains("IdioticPrepareExit"))
							    {isSuitableForThisAnimation = true;}


							else if(_animation.Contains("Stunned"))
							{
								isSuitableForThisAnimation = true;
							}else if(_tempAnimationName.Contains("Idle") || playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
							{
								isSuitableForThisAnimation = true;
							}


							// Vetoes applied after acceptance: repeating the last animation unless
							// it is Reloading, Damage while the last accepted animation is
							// CheatingDeath, and a second ShootingExit. For example, last
							// "CheatingDeath" then "Damage" is rejected.
							if(_tempAnimationName == _animation && !_animation.Contains("Reloading"))
							{
								isSuitableForThisAnimation = false;
							}
							else if(_tempAnimationName.Contains("CheatingDeath") && _animation.Contains("Damage"))
							{
								isSuitableForThisAnimation = false;
							}else if(_tempAnimationName.Contains("ShootingExit") && _animation.Contains("ShootingExit"))
							{
								isSuitableForThisAnimation =false;							
							}


							if(isSuitableForThisAnimation)
							{
								// _tempAnimationName changes only for accepted triggers, so a
								// rejected request leaves the pairing state as it was.
								playerAnimator.SetTrigger(_animation);
								_tempAnimationName = _animation;
							}
							// The clip length is passed as text and parsed back in FXPlayAnim as
							// the base lifetime of the effect.
							SelectFX(_animation,clip.length.ToString(),_skillUsed,_FXName);


							return clip.length;
						}
					}
				}else
				return 0;
				
			}
		return 0;
	}

	/// <summary>
	/// Matches exact names only. Only the listed names start FXPlayAnim, and Damage does so only
	/// when _skillUsed is not empty. A name that matched a clip by substring, such as "Reloading",
	/// produces no effect here.
	/// </summary>
	private void SelectFX(string _animName,string _time,string _skillUsed,string _FXName)
	{
		switch(_animName)
		{
		case "Death":
			StartCoroutine(FXPlayAnim(_time,_FXName));
			break;
		
		case "Meditation":
			StartCoroutine(FXPlayAnim(_time,_FXName));
			break;

		case "Damage":
			if(!string.IsNullOrEmpty(_skillUsed))
				StartCoroutine(FXPlayAnim(_time,_FXName));

			break;

		case "DivineProtection":
			StartCoroutine(FXPlayAnim(_time,_FXName));
			break;
		case "PenguenKokmusBalik":
			StartCoroutine(FXPlayAnim(_time,_FXName));
			break;
		case "Stunned":
			StartCoroutine(FXPlayAnim(_time,_FXName));
			break;
		case "AvatarMode":
			StartCoroutine(FXPlayAnim(_time,_FXName));
			break;
			
		case "HitYourself":
			StartCoroutine(FXPlayAnim(_time,_FXName));
			break;

		case "CheatingDeath":
			StartCoroutine(FXPlayAnim(_time,_FXName));
			break;

		case "YummyBomb":
			StartCoroutine(FXPlayAnim(_time,_FXName));
			break;

		case "AnchientWisdom":
			StartCoroutine(FXPlayAnim(_time,_FXName));
			break;
		case "Idle":
			StartCoroutine(FXPlayAnim(_time,_FXName));
			break;
		}
	}


	/// <summary>
	/// Spawns the shark at a fixed world position with this hero's rotation. It waits the
	/// SharkStart clip length minus 0.3 s (1.7 s if no such clip exists), then plays sound 28 and
	/// destroys the shark.
	/// </summary>
	private IEnumerator CreateSharkAnim()
	{
		float wait_secon = 2f;

		GameObject tempShark = Instantiate (Resources.Load ("anim_Shark"), new Vector3 (0, -0.6f, -16.7f), transform.rotation) as GameObject;

		foreach (AnimationClip clip2 in tempShark.GetComponent<Animator> ().runtimeAnimatorController.animationClips) {
			if (clip2.name.Contains ("SharkStart")) {
				tempShark.GetComponent<Animator> ().SetTrigger ("SharkStart");
				wait_secon = clip2.length;
			}
		}

		yield return new WaitForSeconds (wait_secon-0.3f);
		SoundController ("28");

		Destroy (tempShark);

	}




	private IEnumerator OstrichKendiniTopaKoy()
	{
		// Hides the first child for 0.6 seconds, then shows it again.
		gameObject.transform.GetChild(0).gameObject.SetActive(false);
		yield return new WaitForSeconds(0.6f);
		gameObject.transform.GetChild(0).gameObject.SetActive(true);
	}



	/// <summary>
	/// Works in three stages. First it picks position and rotation offsets and an extra delay from
	/// the effect name. Then it spawns the prefab from Resources at a point that also depends on
	/// the name. Finally it shifts the effect and keeps it alive for the clip length plus the delay
	/// before destroying it.
	/// </summary>
	private IEnumerator FXPlayAnim(string  _time, string _FXName)
	{	
		float effectDelay = 0f;
		float effectXpos = 0f;
		float effectYpos = 0f;
		float effectZpos = 0f;
		float effectXrot = 0f;
		float effectYrot = 0f;
		float effectZrot = 0f;
		GameObject tempFX = null;

		if (_FXName.Contains ("anim_turtleMeditasyon_ShieldGreen")) {
			effectYpos = 5;
			effectDelay = 2f;
		} else if (_FXName.Contains ("anim_TurtleLittleTurtle_CartoonyPunchHeavy")) {
			effectXpos = 3;
			effectYpos = 5;
			effectZpos = -4;
		} else if (_FXName.Contains ("anim_TurtleGeriTepme_SimplePortalGreen")) {
			effectXpos = 5;
			effectYpos = 10;
			effectXrot = -5;
			effectZrot = -46;
			effectDelay = 10;
		} else if (_FXName.Contains ("anim_penguin_SwordSpinBlue")) {
			effectXrot = 180;
		} else if (_FXName.Contains ("anim_TurtleAvatarMode_CartoonyBodySlam") || _FXName.Contains ("anim_TurtleAvatarMode_Effect16")) {
			effectYpos = 1;
			effectDelay = 20;
		} else if (_FXName.Contains ("anim_PenguenSpecialOps_Effect5")) {
			effectDelay = 60;
		} else if (_FXName.Contains ("anim_MaymunGotcha_MagicSphereYellow") || _FXName.Contains ("anim_MonkeyCheatingDeath_MagicEnchantYellow") || _FXName.Contains ("anim_OrtakHeal_HealStream3")) {
			effectYpos = 5;
			if (_FXName.Contains ("anim_OrtakHeal_HealStream3")) {
				effectDelay = 4;
			}
		} else if (_FXName.Contains ("anim_PenguenKokmusBalik_MagicEnchantGreen") || _FXName.Contains ("anim_KusKendiniTopaKoy_FeatherExplosion")) {
			effectXpos = 5;
			effectYpos = 5;
		} else if (_FXName.Contains ("anim_block_ShieldBlue_SwordHitBlueCritical") || _FXName.Contains ("anim_block_ShieldBlue")) {
			effectYpos = 5;
			effectDelay = 10f;
		} else if (_FXName.Contains ("anim_HealStream2_yumpBomb")) {
			effectDelay = 5;
		} else if (_FXName.Contains ("anim_TurtleAnchientWisdom_BasicZoneGreen")) {
			effectYpos = 0.14f;
			effectDelay = 7f;
		} else if (_FXName.Contains ("STUNSONRASI")) {
			// STUNSONRASI waits one frame and spawns nothing; the wait on _time below still
			// applies.
			yield return null;


		}

		// These four effects spawn at the head rig point, and the frost missile gets 10 s of extra
		// lifetime.
		if (_FXName.Contains ("anim_penguin_SwordSpinBlue") || _FXName.Contains ("anim_stun_FrostMissileBlue") || _FXName.Contains ("anim_PenguenSnipe_StarExplosionBlue") || _FXName.Contains ("anim_OrtakBlind_StarExplosionOrange")) {
			
			if (_FXName.Contains ("anim_stun_FrostMissileBlue"))
				effectDelay = 10;

			tempFX = Instantiate (Resources.Load (_FXName), headRigPoint.position,headRigPoint.rotation) as GameObject;

		}
		else if (_FXName.Contains ("anim_PenguenFrozenFish_PowerOrbStormElemental")) {

			tempFX = Instantiate (Resources.Load (_FXName), new Vector3 (headRigPoint.position.x, headRigPoint.position.y + 3f, headRigPoint.position.z),headRigPoint.rotation) as GameObject;

		} else if (_FXName.Contains ("anim_TurtleAvatarMode_Effect16")) {
			
			// Effect16 and Effect5 are parented to this hero at zero local offset and follow its
			// mesh through PSMeshRendererUpdater. Their offsets are then applied in world space
			// below.
			tempFX = Instantiate (Resources.Load (_FXName)) as GameObject;
			tempFX.transform.parent = transform;
			tempFX.transform.localPosition = Vector3.zero;
			tempFX.transform.localRotation = new Quaternion();
			tempFX.GetComponent<PSMeshRendererUpdater> ().UpdateMeshEffect(gameObject);

		} else if (_FXName.Contains ("anim_PenguenSpecialOps_Effect5")) {
			Debug.Log ("anim_PenguenSpecialOps_Effect5anim_PenguenSpecialOps_Effect5anim_PenguenSpecialOps_Effect5anim_PenguenSpecialOps_Effect5anim_PenguenSpecialOps_Effect5anim_PenguenSpecialOps_Effect5");
			tempFX = Instantiate (Resources.Load (_FXName)) as GameObject;
			tempFX.transform.parent = transform;
			tempFX.transform.localPosition = Vector3.zero;
			tempFX.transform.localRotation = new Quaternion();
			PSMeshRendererUpdater renderUpdater = tempFX.GetComponent<PSMeshRendererUpdater> ();
			renderUpdater.UpdateMeshEffect (gameObject);
			renderUpdater.UpdateColor (276 / 432f);

		} else if (!string.IsNullOrEmpty(_FXName) && !_FXName.Contains ("STUNSONRASI")) {

			// Default spawn point: a Turtle uses its grandparent's transform, the same level where
			// Awake finds its Animator. Other heroes use this object's transform.
			if (gameObject.name.Contains ("Turtle")) {
				tempFX = Instantiate (Resources.Load (_FXName), transform.parent.transform.parent.transform.position, transform.parent.transform.parent.transform.rotation) as GameObject;
			} else {
				tempFX = Instantiate (Resources.Load (_FXName), transform.position, transform.rotation) as GameObject;
			}
		}

		if (tempFX) {
			// Offsets are mirrored by side: the X offset always moves the effect toward x = 0 and
			// the Z rotation changes sign. With effectXpos 5, an effect at x = -8 moves to -3 and
			// one at x = 8 moves to 3. Y and Z position offsets are not mirrored.
			if (tempFX.transform.position.x < 0) {

				Debug.Log ("AAAAAAAAAAAAAAAAAAAAAAAAAAAAtempFX.transform.position.y->" + tempFX.transform.position.y + " -> " + effectYpos);

				tempFX.transform.position = new Vector3 (tempFX.transform.position.x + effectXpos, tempFX.transform.position.y + effectYpos, tempFX.transform.position.z + effectZpos);
				tempFX.transform.rotation = Quaternion.Euler (tempFX.transform.eulerAngles.x + effectXrot, tempFX.transform.eulerAngles.y+effectYrot, tempFX.transform.eulerAngles.z + effectZrot);
			} else {

				tempFX.transform.position = new Vector3 (tempFX.transform.position.x - effectXpos, tempFX.transform.position.y + effectYpos, tempFX.transform.position.z + effectZpos);
				tempFX.transform.rotation = Quaternion.Euler (tempFX.transform.eulerAngles.x + effectXrot, tempFX.transform.eulerAngles.y+effectYrot, tempFX.transform.eulerAngles.z - effectZrot);
			}
		}
		if (!string.IsNullOrEmpty (_time)) {
			// Lifetime is the parsed clip length plus effectDelay. For example, a 1.2 s clip with
			// GeriTepme's delay of 10 stays 11.2 s. An empty _time skips the wait.
			yield return new WaitForSeconds (float.Parse (_time) + effectDelay);
		} 

		Destroy (tempFX);

	}


    /// <summary>
    /// Switches the AI between normal and fully reflecting. The first call makes it non-damageable
    /// with reflectionRate 100, so in Damage a blocked hit returns its full amount to the attacker.
    /// The next call restores damageable with rate 0.
    /// </summary>
    private void Debug_skill_switcher(string skill)
    {
        //monkey gotcha test
        gotcha = false;//her aktif edildiginde sifirlansin diye yaptım
        if (skill == "gotcha")
        {
            if (WarManagerAI.Instance.playerAI_Value.damageable)
            {
                WarManagerAI.Instance.playerAI_Value.damageable = false;
                WarManagerAI.Instance.playerAI_Value.reflectionRate = 100;
                print("AI damageable : " + WarManagerAI.Instance.playerAI_Value.damageable + " reflection : " + WarManagerAI.Instance.playerAI_Value.reflectionRate);
            }
            else
            {
                WarManagerAI.Instance.playerAI_Value.damageable = true;
                WarManagerAI.Instance.playerAI_Value.reflectionRate = 0f;
                print("AI damageable : " + WarManagerAI.Instance.playerAI_Value.damageable + " reflection : " + WarManagerAI.Instance.playerAI_Value.reflectionRate);
            }
        }
        //gotcha test end


    }

    private bool check_if_destroyed()
    {
        // Returns true while the object still exists, using Unity's bool conversion. It returns
        // false once the object is destroyed or if none is assigned.
        if (check_this_object_if_it_is_destroyed)
        {
            return true;
        }
        else { return false; }
    }



    private IEnumerator AISkillBaslatma(string skill)
    {
        print("AISkillBaslatma icindeyiz");
        // After a random 0.5 to 1.5 s delay, polls every 0.1 s until the game has started and the
        // skill is active. It then fires the skill once through SkillManager, starts its cooldown
        // coroutine and stops. If the skill never becomes active, polling goes on.
        yield return new WaitForSeconds(Random.Range(0.5f, 1.5f));

        while (true)
        {
            if (aIplayerManager.game_started)
            {
                if (GetComponent<PlayerInputAI>().skillsDictionary[skill].IsActive)
                {
                    GetComponent<PlayerSkillsAI>().SkillManager(skill, false);

                    print(" SKILL KULLANILMAYA CALISILIYOOOOOOOOOOOOOOOOOOOOOOOOOOOOOORRRRRRRRRRRRRr ");

                    StartCoroutine(aIplayerManager.cooldowner(GetComponent<PlayerInputAI>().skillsDictionary[skill]));
                    break;
                }
            }
            yield return new WaitForSeconds(0.1f);
        }
    }




    /// <summary>
    /// Each round waits 0.5 to 1.5 s. If the AI's skills have started, OrtakHeal is equipped and
    /// active, and health is at or below the threshold, it casts the heal through AISkillBaslatma
    /// and disables its button for the cooldown. The loop ends only after a round in which
    /// needtoHeal was already false at the while check.
    /// </summary>
    private IEnumerator ListenForHeal()
    {
        float heal_skill_cd = 0.01f;
        if (healListenerRunning) yield break;
        healListenerRunning = true;
        while (needtoHeal)
        {
            print("HEAL ATMALIIIII ");

            yield return new WaitForSeconds(Random.Range(0.5f, 1.5f));

            // Reads the AIPlayerManager fresh from HeroCannon's child 2, the same object the
            // assignment coroutine stored in aIplayerManager.
            if (HeroCannon.transform.GetChild(2).GetComponent<AIPlayerManager>().skill_started)
            {
                print("SKILL STARTEDLAMALIIIII ");

                if (GetComponent<PlayerInputAI>().skillsDictionary.ContainsKey("OrtakHeal"))
                {
                    print("ORTAK HEAL SECILIIIII " + WarManagerAI.Instance.playerAI_Value.currentHealth + " :: " + WarManagerAI.Instance.playerAI_Value.playerHealth * needtoHealPercentage + GetComponent<PlayerInputAI>().skillsDictionary["OrtakHeal"].IsActive + " :: " + !skill_is_used_for_once);
                    if (WarManagerAI.Instance.playerAI_Value.currentHealth <= WarManagerAI.Instance.playerAI_Value.playerHealth * needtoHealPercentage && GetComponent<PlayerInputAI>().skillsDictionary["OrtakHeal"].IsActive && !skill_is_used_for_once)
                    {

                        print("ORTAK HEAL CAGIRILDIGI KISIM " + WarManagerAI.Instance.playerAI_Value.playerHealth * 0.5f);

                        skill_is_used_for_once = true;
                        //skill kullanıliyor
                        StartCoroutine(AISkillBaslatma("OrtakHeal"));
                        heal_skill_cd = GetComponent<PlayerInputAI>().skillsDictionary["OrtakHeal"].coolDown;

                        // The button passed on is the child of AIskillContainer at the index
                        // stored for OrtakHeal in aISkillDict, together with the skill's cooldown.
                        StartCoroutine(HeroCannon.transform.GetChild(2).GetComponent<AIPlayerManager>().Button_active_deactive(HeroCannon.GetComponent<AITurretManager>().turretOwner.GetComponent<PlayerInputAI>().AIskillContainer.transform.GetChild(HeroCannon.GetComponent<AITurretManager>().turretOwner.GetComponent<PlayerInputAI>().aISkillDict["OrtakHeal"]).gameObject, GetComponent<PlayerInputAI>().skillsDictionary["OrtakHeal"].coolDown));
                        skill_is_used_for_once = false;
                    }
                }
            }
            // After a cast the loop waits cooldown + 1 s, so a cooldown of 8 means 9 s before the
            // next check. Without a cast it waits about 1.01 s, then the value is reset.
            yield return new WaitForSeconds(heal_skill_cd + 1f);
            heal_skill_cd = 0.01f;
        }
        healListenerRunning = false;
    }


    public void SoundController(string _soundIndex)
    {
        // The index arrives as text and is parsed with int.Parse, so a non-numeric string throws a
        // FormatException.
        SoundManager.Instance.PlaySkillSoundIndex(int.Parse(_soundIndex));
    }

    public void SkillInfoTextAnim(string _textMessage,string _whoIs)
    {
        StartCoroutine(SkillInfoTextAnimation(_textMessage,_whoIs));
    }


    /// <summary>
    /// Finds the UI text by name, so _whoIs "1" looks up "Skill1InfoAnimationText". It sets full
    /// alpha and the message, then runs the optional punch. The text then rises 40 × 5 = 200 units
    /// over about 0.8 s and fades in ten 0.1 alpha steps over about 0.2 s. Finally it returns to
    /// its start position, left transparent until the next call.
    /// </summary>
    public IEnumerator SkillInfoTextAnimation(string _textMessage,string _whoIs)
    {
        GameObject skillInfoText = null;
        skillInfoText = GameObject.Find("Skill"+_whoIs+"InfoAnimationText");


        Vector3 spawnVec = skillInfoText.transform.position;

        Color originalColor = skillInfoText.GetComponent<Text>().color;
        originalColor.a = 1;
        skillInfoText.GetComponent<Text>().color = originalColor;
        skillInfoText.GetComponent<Text>().text = _textMessage;

        if (skillInfoText.GetComponent<AnimationPunchForUI>())
        {
            skillInfoText.GetComponent<AnimationPunchForUI>().PunchStart();
            yield return new WaitForSeconds(skillInfoText.GetComponent<AnimationPunchForUI>().time);
        }
        //UI text animation bottom to up
        for (int i = 0; i < 40; i++)
        {
            // Only y accumulates; x and z stay at the captured start position.
            skillInfoText.transform.position = new Vector3(spawnVec.x, skillInfoText.transform.position.y + 5f, spawnVec.z);
            yield return new WaitForSeconds(0.02f);
        }



        for (int i = 0; i < 10; i++)
        {
            originalColor.a -= 0.1f;
            skillInfoText.GetComponent<Text>().color = originalColor;
            yield return new WaitForSeconds(0.02f);
        }
        skillInfoText.transform.position = spawnVec;

    }


    //ice wall bullet text anim


    public void SkillBulletInfoTextAnim(string _textMessage, string _whoIs)
    {
        StartCoroutine(SkillBulletInfoTextAnimation(_textMessage, _whoIs));
    }


    /// <summary>
    /// Bullet variant of the text animation. The child Image fades together with the text. The text
    /// turns red when the message contains "-", such as "-20", and white otherwise.
    /// </summary>
    public IEnumerator SkillBulletInfoTextAnimation(string _textMessage, string _whoIs)
    {
        GameObject skillInfoText = null;
        skillInfoText = GameObject.Find("Skill" + _whoIs + "BulletInfoAnimationText");


        Vector3 spawnVec = skillInfoText.transform.position;

        skillInfoText.GetComponent<Text>().color = Color.white;
        skillInfoText.transform.GetChild(0).GetComponent<Image>().color = Color.white;

        if (_textMessage.Contains("-"))
        {
            skillInfoText.GetComponent<Text>().color = Color.red;
        }

        Color originalColor = skillInfoText.GetComponent<Text>().color;
        originalColor.a = 1;

        skillInfoText.GetComponent<Text>().color = originalColor;
        Color tempImageAlphaColor = skillInfoText.transform.GetChild(0).GetComponent<Image>().color;
        tempImageAlphaColor.a = 1;
        skillInfoText.transform.GetChild(0).GetComponent<Image>().color = tempImageAlphaColor;


        skillInfoText.GetComponent<Text>().text = _textMessage;

        if (skillInfoText.GetComponent<AnimationPunchForUI>())
        {
            skillInfoText.GetComponent<AnimationPunchForUI>().PunchStart();
            yield return new WaitForSeconds(skillInfoText.GetComponent<AnimationPunchForUI>().time);
        }
        //UI text animation bottom to up
        for (int i = 0; i < 40; i++)
        {
            skillInfoText.transform.position = new Vector3(spawnVec.x, skillInfoText.transform.position.y + 5f, spawnVec.z);
            yield return new WaitForSeconds(0.02f);
        }



        for (int i = 0; i < 10; i++)
        {
            tempImageAlphaColor.a -= 0.1f;
            originalColor.a -= 0.1f;
            skillInfoText.GetComponent<Text>().color = originalColor;
            skillInfoText.transform.GetChild(0).GetComponent<Image>().color = tempImageAlphaColor;
            yield return new WaitForSeconds(0.02f);
        }
        // Only the position is restored; both colors stay faded until the next call sets full
        // alpha again.
        skillInfoText.transform.position = spawnVec;

    }


}
