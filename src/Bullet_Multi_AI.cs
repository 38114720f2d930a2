/*
 * Spawns several copies of a bullet once the player touches the screen, then removes the original.
 * Awake locks the turret tagged Turret1 so it cannot fire or move. On the first physics step with
 * a touch, multiplier spawns the copies and the turret is unlocked. The copies take the original's
 * velocity, owner and, depending on the skill name, its damage.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bullet_Multi_AI : MonoBehaviour
{
    public GameObject bullet_sub;
    public SkillValue skillValueInfo;
    /// <summary>
    /// The copies in spawn order; multiplier indexes this with the loop counter, which lines up
    /// because the list starts empty and multiplier runs once per bullet.
    /// </summary>
    List<GameObject> sub_bullet_list = new List<GameObject>();
    List<float> eklenenHizListesi = new List<float> { .01f, .005f, .003f };
    bool multiplied = false;
    GameObject playersTurret;
    List<float> direction_list;

    void Awake()
    {
        // X offsets for copies 0, 1 and 2: centred, 3 units left and 3 units right.
        direction_list = new List<float> { 0, -3, 3 };
        playersTurret = GameObject.FindWithTag("Turret1");
        playersTurret.GetComponent<AITurretManager>().abletoFire = false;
        playersTurret.GetComponent<AITurretManager>().movable = false;
    }
   private void FixedUpdate()
    {
        if ((Input.touchCount > 0) && !multiplied)
        {
            // The flag is set first, so later steps with a finger still down do not split the
            // bullet again.
            multiplied = true;
            multiplier();
            playersTurret.GetComponent<AITurretManager>().abletoFire = true;
            playersTurret.GetComponent<AITurretManager>().movable = true;
        }
    }

    public void multiplier ()
    {
        print("MULTIPLELAAAAN");

        string ilkMermiOwner= GetComponent<AIBulletManager>().owner;
        print("***********************   "+ skillValueInfo.multi_adeti);

        for (int i = 0; i < skillValueInfo.multi_adeti; i++)
        {
            print("KAC KERE KAC KAC");

            sub_bullet_list.Add(Instantiate(bullet_sub, new Vector3(transform.position.x + direction_list[i], transform.position.y, transform.position.z), transform.rotation));

            Debug.Log("massssssssss->" + sub_bullet_list[sub_bullet_list.Count - 1].GetComponent<Rigidbody>().mass);

            // Each copy takes the parent's current velocity, so the spread keeps its heading and
            // speed.
            sub_bullet_list[i].GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity;

            if (skillValueInfo.SkillName == "MonkeyTrippleShot")
            {
                sub_bullet_list[i].GetComponent<AIBulletManager>().bulletDamage =
                                              GetComponent<AIBulletManager>().bulletDamage;
            }
            else if (skillValueInfo.SkillName == "OrtakDoubleShot")
            {

                sub_bullet_list[i].GetComponent<AIBulletManager>().bulletDamage =
                    GetComponent<AIBulletManager>().bulletDamage;

            }
            else if (skillValueInfo.SkillName == "KusCiftYumurta") // KUSÇIFTYUMURTA
            {

                // Damage is split across the copies: a parent dealing 30 with multi_adeti 3 gives
                // each copy 30 / 3 = 10. Skill names that match no branch keep the prefab's
                // damage.
                sub_bullet_list[i].GetComponent<AIBulletManager>().bulletDamage =
                     GetComponent<AIBulletManager>().bulletDamage / skillValueInfo.multi_adeti;
            }


            sub_bullet_list[i].GetComponent<AIBulletManager>().owner = ilkMermiOwner;
        }

        // Unity defers the destroy to the end of the frame, so FixedUpdate still unlocks the
        // turret after this returns.
        Destroy(this.gameObject);
    }
}
