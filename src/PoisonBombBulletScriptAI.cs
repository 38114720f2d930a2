/*
 * Handles the impact of an AI poison bomb projectile. On its first trigger contact with a player,
 * obstacle or map tag, it spawns a poison smoke carrying the damage settings from the
 * AIBulletManager on the same object. It then starts a coroutine that places the impact effects
 * and destroys the projectile, and starts the owning player's cooldown for the MonkeyPoisonBomb
 * skill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoisonBombBulletScriptAI : MonoBehaviour {

    public GameObject smoke;
    bool triggerbussy = false;
    public GameObject superEvilDeath;
    public GameObject fireFieldGreen;
    private GameObject _superEvilDeath;
    private GameObject _fireFieldGreen;

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!triggerbussy)
        {
            // The flag is raised before the tag test, so only the first contact, whatever its tag,
            // is handled, and later contacts are ignored.
            triggerbussy = true;

            if (other.tag == "Player1" || other.tag == "PlayerAI" || other.tag == "Obstacle" || other.tag=="mid_min_obs" || other.tag=="MapObjects")
            {
                GameObject _smoke = Instantiate(smoke, this.transform.position, Quaternion.identity);

                _smoke.GetComponent<PoisonSmokeAI>().effect_duration = GetComponent<AIBulletManager>().effect_duration;
                _smoke.GetComponent<PoisonSmokeAI>().damageFrequency = GetComponent<AIBulletManager>().damageFrequency;
                _smoke.GetComponent<PoisonSmokeAI>().damageAmount = GetComponent<AIBulletManager>().damageAmount;
                print("SMOKE ATANAN DEGERLER "+_smoke.GetComponent<PoisonSmokeAI>().effect_duration.ToString() +" :: "+ _smoke.GetComponent<PoisonSmokeAI>().damageFrequency +" :: "+ _smoke.GetComponent<PoisonSmokeAI>().damageAmount.ToString());
                StartCoroutine(duman_Animasyonlari_ve_Destroy(other.gameObject));

                 // Finds the owner in two steps: the bullet's owner string is a tag naming a
                 // turret, and that turret's AITurretManager points at the player object whose
                 // skills and cooldown values are used.
                 GameObject _owner = GameObject.FindWithTag(GetComponent<AIBulletManager>().owner).GetComponent<AITurretManager>().turretOwner;
                StartCoroutine(_owner.GetComponent<PlayerSkillsAI>().Button_active_deactive("MonkeyPoisonBomb", _owner.GetComponent<PlayerInputAI>().skillsDictionary["MonkeyPoisonBomb"].coolDown));
            }
        }
    }

    IEnumerator duman_Animasyonlari_ve_Destroy(GameObject other)
    {
        // Obstacle hits get only the death effect. Tags containing Player, which covers Player1
        // and PlayerAI, also get the green field at y 0. The remaining tags get the field 0.03
        // seconds after the death effect.
        if (other.tag == "Obstacle") 
        {
            _superEvilDeath = Instantiate(superEvilDeath, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -3f), Quaternion.Euler(0, 0, 0));
        }
        else if (other.tag.Contains("Player"))
        {
            _superEvilDeath = Instantiate(superEvilDeath, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -3f), Quaternion.Euler(0, 0, 0));
            _fireFieldGreen = Instantiate(fireFieldGreen, new Vector3(gameObject.transform.position.x, 0, -3f), Quaternion.Euler(0, 0, 0));
        }
        else
        {
            _superEvilDeath = Instantiate(superEvilDeath, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -3f), Quaternion.Euler(0, 0, 0));
            yield return new WaitForSeconds(0.03f);
            _fireFieldGreen = Instantiate(fireFieldGreen, new Vector3(gameObject.transform.position.x, 0, -3f), Quaternion.Euler(0, 0, 0));
        }
        Destroy(_superEvilDeath, 10.0f);
        Destroy(_fireFieldGreen, 10.0f); 
        Destroy(gameObject);
    }

}
