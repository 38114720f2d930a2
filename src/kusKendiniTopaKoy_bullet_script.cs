/*
 * Runs as a child trigger of a bird bullet on the owning client. When the trigger touches anything
 * but the opposing player or turret, it calls damageEnemy on the local player's PlayerDamage with
 * a percentage of the parent bullet's damage and network-destroys the parent.
 */
using UnityEngine;

public class kusKendiniTopaKoy_bullet_script : MonoBehaviour
{
    /// <summary>
    /// A percentage: bulletDamage 40 with a value of 25 passes 40 × 0.25 = 10.
    /// </summary>
    public float
        vuramadiginda_kendi_yiyecegi_yuzde; // Kuþ çok atarsa ya birþeye çarpomaz ya vurmaz o zaman kendi yediði can

    private PlayerDamage playerDamage;
    private PhotonView photonView;

    private void Awake()
    {
        // The PhotonView comes from the parent, so this script must sit on a child of the
        // networked bullet.
        photonView = transform.parent.gameObject.GetComponent<PhotonView>();
        if (PhotonNetwork.isMasterClient)
            playerDamage = GameObject.FindWithTag("Player1").GetComponent<PlayerDamage>();
        else
            playerDamage = GameObject.FindWithTag("Player2").GetComponent<PlayerDamage>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (photonView.isMine)
        {
            if (PhotonNetwork.isMasterClient)
            {
                // On the master, touching Player2 or Turret2 does nothing here and every other tag
                // triggers; the else branch mirrors this for Player1 and Turret1.
                if (other.tag != "Player2" && other.tag != "Turret2")
                {
                    playerDamage.damageEnemy(transform.parent.GetComponent<BulletManager>().bulletDamage *
                                             (vuramadiginda_kendi_yiyecegi_yuzde / 100));
                    PhotonNetwork.Destroy(transform.parent.gameObject);
                }
            }
            else
            {
                if (other.tag != "Player1" && other.tag != "Turret1")
                {
                    playerDamage.damageEnemy(transform.parent.GetComponent<BulletManager>().bulletDamage *
                                             (vuramadiginda_kendi_yiyecegi_yuzde / 100));
                    PhotonNetwork.Destroy(transform.parent.gameObject);
                }
            }
        }
    }
}
