/*
 * Makes an AI bullet's child trigger apply a one-time penalty to a hero. A coroutine started in
 * Awake waits 0.1 seconds, then reads the parent AIBulletManager's owner to pick the
 * AIHeroManager: the object tagged Player1 for "Turret1", otherwise the one tagged PlayerAI. The
 * first contact with a collider not tagged PlayerAI or AITurret then deals 5 damage to that hero,
 * calls kus_kendini_topa_koy_temizleme on the owner's PlayerSkillsAI and starts the parent's
 * gecikmeliDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KusKendiniTopaKoy_bullet_script_AI : MonoBehaviour {

    public float vuramadiginda_kendi_yiyecegi_yuzde;
    AIHeroManager playerManager;
    bool bir_kere_vurdu;

    private void Awake()
    {
        StartCoroutine(playerManagerAssign());
    }

    IEnumerator playerManagerAssign()
    {
        yield return new WaitForSeconds(0.1f);
        print(transform.parent.gameObject.GetComponent<AIBulletManager>().owner);
        if (transform.parent.gameObject.GetComponent<AIBulletManager>().owner == "Turret1")
        {
            print("111111111111111111111111");
            playerManager = GameObject.FindWithTag("Player1").GetComponent<AIHeroManager>();
        }
        else
        {
            print("222222222222222222222222");
            playerManager = GameObject.FindWithTag("PlayerAI").GetComponent<AIHeroManager>();
        }
    }

 

    private void OnTriggerEnter(Collider other)
    {

        // Contacts in the first 0.1 seconds are ignored because playerManager is still null, and
        // bir_kere_vurdu stops every contact after the first.
        if(other.tag!="PlayerAI" && other.tag != "AITurret" && !bir_kere_vurdu && playerManager != null)
        {
            bir_kere_vurdu = true;
            playerManager.Damage(5);
            // The owner string doubles as the tag used to find the turret whose turretOwner
            // carries the PlayerSkillsAI being called.
            GameObject.FindWithTag(transform.parent.GetComponent<AIBulletManager>().owner).GetComponent<AITurretManager>().turretOwner.GetComponent<PlayerSkillsAI>().kus_kendini_topa_koy_temizleme();
            StartCoroutine(transform.parent.GetComponent<AIBulletManager>().gecikmeliDestroy());
        }
    }

}
