/*
 * Drives one fired projectile. Awake mutes or unmutes its own audio and its impact effect's audio
 * from the stored sound setting, then starts a 0.1 s delayed coroutine that reads skill values and
 * WarManagerAI's per-side values into its damage fields. While owner is "Turret1", each physics
 * step applies a gravity force scaled by mass. Trigger contacts are then sorted by tag and by this
 * object's name: bounce counting, damage loss per object passed, or a short-delay destroy that
 * spawns projectileParticle. trigger_bussy is set on enter and cleared on exit, so only the first
 * enter between exits is handled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AIBulletManager : MonoBehaviour
{
	private float bulletMaxSpeed = 5000f;
	public float bulletDamage;
	public float effect_duration;
	public float damageFrequency;
	public float damageAmount;
	private PlayerInputAI playerInputAI;
	public string skill_name;
	private int trigger_counter;
	public string owner = "AI";
	private GameObject default_bullet;
	private float tiltSmooth = 0.5f;
	/// <summary>
	/// Stored base damage that Bouncing and DEATHSHOT bullets later copy or reduce into
	/// bulletDamage.
	/// </summary>
	public float bullet_temp_damage;
	/// <summary>
	/// Counts handled contacts of a Bouncing bullet. The second contact activates
	/// bullet_temp_damage, and the third contact with a non-player destroys it.
	/// </summary>
	public int bounce_counter;
	private bool trigger_bussy;
	public bool mid_obs_trigger_bussy;
	/// <summary>
	/// Weight of objects a DEATHSHOT bullet has passed through. Each unit subtracts one default
	/// bullet damage, and a count of 5 or more destroys the bullet.
	/// </summary>
	public int deathShot_sayac;
	[Header("Bullet in Patlama FX i")]
	public GameObject projectileParticle;

	Quaternion downRot;

	private void Awake()
	{

		if (PlayerPrefs.GetString("SoundSetting").Contains("0"))
		{
			if (GetComponent<AudioSource>())
			{
				GetComponent<AudioSource>().enabled = false;
			}

			if (projectileParticle && projectileParticle.GetComponent<AudioSource>())
			{
				projectileParticle.GetComponent<AudioSource>().enabled = false;
			}
		}
		else
		{
			if (GetComponent<AudioSource>())
			{
				GetComponent<AudioSource>().enabled = true;
			}

			if (projectileParticle && projectileParticle.GetComponent<AudioSource>())
			{
				projectileParticle.GetComponent<AudioSource>().enabled = true;
			}
		}


		// Because this waits 0.1 s, it uses the values of owner and skill_name that were assigned
		// after Instantiate rather than the initial ones.
		StartCoroutine(set_bullet_attiributes());

		// Target rotation for tilting kusunKendisi bullets, 90 degrees around X.
		downRot = Quaternion.Euler(90, 0, 0);
	}

	void FixedUpdate()
	{
		if (owner == "Turret1")
		{
			GetComponent<Rigidbody>().useGravity = false;

			//ORTAK DOUBLE SHOTta minileri olduğu ;lin tiltlemiyor
			if (gameObject.name.Contains("OrtakDoubleShot_mini_local"))
			{
				// AddForce in Force mode divides by mass, so gravity times mass squared times 4
				// accelerates the body at gravity times mass times 4. For example, a mass of 2
				// gives 8 g, with Rigidbody gravity off.
				GetComponent<Rigidbody>().AddForce(Physics.gravity * GetComponent<Rigidbody>().mass * GetComponent<Rigidbody>().mass * 4);
			}
			else if (name.Contains("kusunKendisi"))
			{
				// In FixedUpdate, Time.deltaTime equals the fixed step, so with a 0.02 s step each
				// Lerp closes 1% of the gap to downRot. This branch applies the Lerp twice.
				gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation, downRot, tiltSmooth * Time.deltaTime);
				GetComponent<Rigidbody>().AddForce(Physics.gravity * GetComponent<Rigidbody>().mass * GetComponent<Rigidbody>().mass);

				gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation, downRot, tiltSmooth * Time.deltaTime);
			}
			else
			{
				GetComponent<Rigidbody>().AddForce(Physics.gravity * GetComponent<Rigidbody>().mass * GetComponent<Rigidbody>().mass);
			}
		}
	}

	IEnumerator bekletici()
	{
		yield return new WaitForSeconds(10);
	}

	private void OnTriggerEnter(Collider other)
	{

		print("BULLET : degdi 1111 : " + other.name + " :: " + (other.name != "anim_TurtleGeriTepme_SimplePortalGreen(Clone)" ? "True" : "False"));

		// Ignores repeated enters until OnTriggerExit clears the flag.
		if (!trigger_bussy)
		{
			trigger_bussy = true;

			if (other.gameObject.tag == "Player1" || other.gameObject.tag == "PlayerAI" || other.gameObject.tag == "Obstacle" || other.gameObject.tag == "mid_min_obs"
				 || other.gameObject.tag == "MapObjects")
			{

				//ONLY BULLET


				if (name != "bullet_superBomb(Clone)" && name != "bullet_kusunKendisi_Local(Clone)")  //BU İKİSİ BAG
				{
					print("UUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUU");



					//DEATHSHOT // BOUNCING EGG
					if (name.Contains("Bouncing"))
					{
						if (other.tag == "Player1" || other.tag == "PlayerAI")
						{
							StartCoroutine(gecikmeliDestroy());
						}


						bounce_counter++;

						print("COUNTER : " + bounce_counter.ToString());


						// Before the second contact, bulletDamage keeps whatever value it already
						// had. The 5x value stored in bullet_temp_damage applies only from this
						// contact on.
						if (bounce_counter == 2)
						{
							bulletDamage = bullet_temp_damage;

							print("AYARLANAN BULLET DAMAGE : " + bulletDamage.ToString());
						}
						else if(bounce_counter == 3 && (other.tag != "Player1" && other.tag != "PlayerAI")) 
						{
							print("BOUNCE DESTROY !!! ");
							triggerci(other.gameObject);
							StartCoroutine(gecikmeliDestroy());
						}

					}
					else if (name.Contains("DEATHSHOT"))
					{
						if (other.gameObject.tag == "Obstacle" || other.gameObject.tag == "MapObjects" || other.gameObject.tag.Contains("Player"))
						{
							print("DEATHSHOT GIRDI 111111111");
							if (other.name.Contains("MiddleObstacle_Local"))
							{
								// A middle obstacle adds 3 but clamps the count at 4. For example,
								// 0 becomes 3 and 2 becomes 4, so only an ordinary Obstacle can
								// push the count to 5.
								if (deathShot_sayac + 3 <= 4)
								{
									deathShot_sayac += 3;
								}
								else
								{
									deathShot_sayac = 4;
								}

							}
							else if (other.tag == "Obstacle")
							{
								deathShot_sayac++;
							}


							print(" TANE OBJEDEN GECILDI : " + deathShot_sayac.ToString() + " other: " + other.name);

							if (owner == "Turret1")
							{
								// Example: with a default of 10, temp damage is 50, and after two
								// obstacles the damage is 50 - 2*10 = 30.
								bulletDamage = bullet_temp_damage - deathShot_sayac * WarManagerAI.Instance.playerUser_Value.default_bullet_damage;
								print(" SUANKI DAMAGEE : " + bulletDamage);
							}
							else if (owner == "AITurret")
							{
								bulletDamage = bullet_temp_damage - deathShot_sayac * WarManagerAI.Instance.playerAI_Value.default_bullet_damage;
							}



							//DEATHSHOT BAGLANTILI ******************
							if (other.gameObject.tag == "MapObjects" || other.gameObject.tag.Contains("Player"))
							{
								print(" JJJJJJJJJHHHHHHHHHHHHH 1111 " + bulletDamage.ToString());
								if (other.gameObject.tag.Contains("Player"))
								{
									print(" JJJJJJJJJHHHHHHHHHHHHH 222 " + bulletDamage.ToString());
								}

								triggerci(other.gameObject);
								StartCoroutine(gecikmeliDestroy());
							}

							if (deathShot_sayac >= 5)
							{
								print("DEath SHOT SAYAC DESTROY GIRDIIII ");
								triggerci(other.gameObject);
								StartCoroutine(gecikmeliDestroy());
							}
						}
					}


					//ODUL ICIN ATIIIIIIII ownerrrrrrrrrrrrrr *********************************************

					if (other.gameObject.name.Contains("Odul"))
					{
						// Marks the reward object with the side that hit it.
						other.GetComponent<AIOdul>().touched_by = owner;
					}

					// These bullet types handle their own destruction above, so they skip the
					// default destroy below.
					if (name.Contains("poisonBomb") || name.Contains("Bouncing") || name.Contains("DEATHSHOT"))
					{
						return;
					}

					if (name.Contains("OrtakDoubleShot") && !name.Contains("mini"))
					{
						// When the main double shot lands, the owner can fire and move again.
						GameObject.FindWithTag(owner).GetComponent<AITurretManager>().abletoFire = true;
						GameObject.FindWithTag(owner).GetComponent<AITurretManager>().movable = true;
					}

					StartCoroutine(gecikmeliDestroy());
					return;
				}



			}

			//Otherlar Bullet Degil

			if (name.Contains("Kendisi"))
			{
				// Reached by the two names excluded above and by contacts whose tag is not listed.
				// It needs playerInputAI, which is only set after the 0.1 s attribute coroutine
				// has run.
				if (other.tag == "PlayerAI")
				{
					playerInputAI.GetComponent<PlayerSkillsAI>().kus_kendini_topa_koy_temizleme();

					StartCoroutine(gecikmeliDestroy());
				}
			}
		}

	}

	private void OnTriggerExit(Collider other)
	{
		// Any exit reopens handling, including an exit from a different collider than the one that
		// set the flag.
		trigger_bussy = false;
	}




	/// <summary>
	/// Damage is the side's default times b_size, doubled in AvatarMode and doubled again on a
	/// critical hit. For example, a default of 10 and a size of 1.5 give 15, then 30, then 60.
	/// Random.Range(1, 100) with ints returns 1 to 99, so a rate of 20 crits on 19 of the 99
	/// values.
	/// </summary>
	public IEnumerator default_bullet_damage_set(float b_size)
	{
		yield return new WaitForSeconds(0.001f);

		if (owner == "Turret1")
		{
			bulletDamage = WarManagerAI.Instance.playerUser_Value.default_bullet_damage;
			bulletDamage *= b_size;

			//bullet damage 
			print("BULLET DAMAGE NEEEEEEEEEEEEEEEDIR : " + bulletDamage.ToString() + " :  " + WarManagerAI.Instance.playerUser_Value.default_bullet_damage.ToString());


			if (WarManagerAI.Instance.playerUser_Value.AvatarMode)
			{
				bulletDamage *= 2;
			}

			if ((int)WarManagerAI.Instance.playerUser_Value.criticalHitRate > 0 && Random.Range(1, 100) < (int)WarManagerAI.Instance.playerUser_Value.criticalHitRate)
			{
				bulletDamage *= 2;

				print("BULLET DAMAGE CRITLI !! " + bulletDamage.ToString());

				if (owner == "Turret1")
				{
					GameObject.FindWithTag("Player1").GetComponent<PlayerSkillsAI>().StartSkillButtonShakeAnim("OrtakCriticalHit", "1");
				}
				else
				{
					GameObject.FindWithTag("Player1").GetComponent<PlayerSkillsAI>().StartSkillButtonShakeAnim("OrtakCriticalHit", "2");
				}
			}

		}
		else
		{
			bulletDamage = WarManagerAI.Instance.playerAI_Value.default_bullet_damage;
			bulletDamage *= b_size;

			if (WarManagerAI.Instance.playerAI_Value.AvatarMode)
			{
				bulletDamage *= 2;
			}

			if ((int)WarManagerAI.Instance.playerAI_Value.criticalHitRate > 0 && Random.Range(1, 100) < (int)WarManagerAI.Instance.playerAI_Value.criticalHitRate)
			{
				bulletDamage *= 2;
			}
		}
	}

	IEnumerator debug_damage()
	{
		yield return new WaitForSeconds(0.2f);
		print("BULLET DAMAGE " + bulletDamage.ToString());
	}

	IEnumerator set_bullet_attiributes()
	{
		yield return new WaitForSeconds(0.1f);

		//skill atıcan player
		if (owner == "Turret1")
		{
			// For any other owner, playerInputAI stays unassigned.
			playerInputAI = GameObject.FindWithTag("Player1").GetComponent<PlayerInputAI>();
		}
		else if (owner == "AITurret")
		{
			playerInputAI = GameObject.FindWithTag("AITurret").GetComponent<PlayerInputAI>();
		}


		//MonkeyPoisonBomb 
		if (skill_name == "MonkeyPoisonBomb")
		{
			if (owner == "Turret1")
			{

				// Poison timing and damage come from the shooter's skill entry, but only for the
				// Turret1 owner.
				damageFrequency = playerInputAI.skillsDictionary[skill_name].damageFrequency;
				damageAmount = playerInputAI.skillsDictionary[skill_name].damageAmount;
				effect_duration = playerInputAI.skillsDictionary[skill_name].effectDuration;


			}
		}
		else if (skill_name == "KusKendiniTopaKoy")
		{
			bulletDamage = playerInputAI.skillsDictionary[skill_name].damageAmount;
		}
		else if (skill_name == "KusCiftYumurta" && !name.Contains("mini"))
		{
			// Fixed multiples of playerUser_Value's default damage are used whatever the owner is.
			bulletDamage = 6 * WarManagerAI.Instance.playerUser_Value.default_bullet_damage;

			print("IIIIIIIIIIIIIIIIIIIII :" + bulletDamage.ToString());
		}
		else if (skill_name == "OrtakDoubleShot" && !name.Contains("mini"))
		{
			bulletDamage = 3 * WarManagerAI.Instance.playerUser_Value.default_bullet_damage;

			print("IIIIIIIIIIIIIIIIIIIII :" + bulletDamage.ToString());
		}
		else if (skill_name == "MonkeyTrippleShot" && !name.Contains("mini"))
		{
			bulletDamage = 3 * WarManagerAI.Instance.playerUser_Value.default_bullet_damage;

			print("IIIIIIIIIIIIIIIIIIIII :" + bulletDamage.ToString());
		}

		//Bounce skill_name = KusBouncingEgg
		else if (skill_name.Contains("KusBouncingEgg"))
		{
			// Only stored here. The Bouncing branch of OnTriggerEnter copies it into bulletDamage
			// on the second contact.
			bullet_temp_damage = 5 * WarManagerAI.Instance.playerUser_Value.default_bullet_damage;



			//EN DEGUCEN ->>>> 2 VURUS ALIYOR 2. vuruşta aldigi hasarların tamamını siz verceksiniz sonrasında yok olucak


			print("SKILL TEMP DAMAGE SET : " + bullet_temp_damage.ToString());
		}

		//penguen deathshot
		else if (skill_name == "PenguenDeathShot")
		{
			// Five times the owner side's default damage. It is used both as the live damage and
			// as the base that DEATHSHOT reductions start from.
			bullet_temp_damage = skill_default_bullet_baglantili_damage_atama(5);
			bulletDamage = bullet_temp_damage;

			print("BULLET DAMAGE for deathshot :" + bullet_temp_damage.ToString());
		}
	}



	/// <summary>
	/// Returns the owner side's default bullet damage times kat_sayi, and 0 for any owner other
	/// than Turret1 or AITurret.
	/// </summary>
	float skill_default_bullet_baglantili_damage_atama(int kat_sayi)
	{

		if (owner == "Turret1")
		{
			print(" LLLLLLLLLLLLLLLLLLLLLL TEK DAMAGE : " + WarManagerAI.Instance.playerUser_Value.default_bullet_damage.ToString());

			return WarManagerAI.Instance.playerUser_Value.default_bullet_damage * kat_sayi;
		}
		else if (owner == "AITurret")
		{
			return WarManagerAI.Instance.playerAI_Value.default_bullet_damage * kat_sayi;
		}

		else
		{
			return 0;
		}


	}



	//Bulletlerin yok olma layci sadece floata atanan zamana gore belirlenir

	#region Gecikmeli Destroy  -> geciktiren bekletici yok!!! enumerator icindeki sure belirleyici !!!



	public IEnumerator gecikmeliDestroy()
	{
		// Several calls can be started in one contact. The first to finish destroys the object,
		// which stops the coroutines still running on it.
		yield return new WaitForSeconds(0.01f);
		patlama_efekt();
		Destroy(gameObject);
	}

	private void triggerci(GameObject other)
	{
		if (other.tag == "Player1")
		{

		}
		else if (other.tag == "PlayerAI")
		{
		}

	}


	void patlama_efekt()
	{
		// The effect spawns at the bullet's current pose and is scaled to 4.
		var inst = Instantiate(projectileParticle, transform.position, transform.rotation) as GameObject;

		inst.transform.localScale = new Vector3(4, 4, 4);
	}
	#endregion

}
