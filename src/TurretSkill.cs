/*
 * Fires a turret's projectile on this client and across a Photon room. FireTheBullet takes the
 * local player's data (player1 on the master client, player2 otherwise). From it, it sets the
 * avatar flag, the base damage, a possible doubled critical hit and a special-ops flag. It then
 * calls Fire on this client and, when this view is owned and the room has at least two players,
 * sends the same arguments to the others as a buffered RPC. Fire spawns the effect prefab at
 * namlu, scales and launches it, and hands the flags and damage to its BulletManager, with every
 * value passed as a string.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Linq;
using UnityEngine.UI;
using Photon;

public class TurretSkill : UnityEngine.MonoBehaviour
{

    public UnityEngine.GameObject namlu;

    [Header("Bullet Custom")]
    private float _tempPlayer1Health;
    private float _tempPlayer2Health;
    public float reflectionRate;

    private PlayerManager player1Manager;
    private PlayerManager player2Manager;
    /// <summary>
    /// Overwritten by every TurretSkill in its Awake, so with several turrets it refers to
    /// whichever woke last.
    /// </summary>
    public static TurretSkill Instance;
    private TurretManager turretManager;

    void Awake()
    {
        Instance = this;
        // FireTheBullet reads and resets bullet_size_counter and Fire reads bullet_size_rate on
        // this component, so the turret object must also carry a TurretManager.
        turretManager = GetComponent<TurretManager>();
    }

    /// <summary>
    /// Each caller spawns the shot locally; only the owner of this PhotonView goes on to broadcast
    /// it and reset the size counter, so a call on a non-owner shows the shot on that client alone.
    /// </summary>
    public void FireTheBullet(string _bulletName, float bullet_force, float bullet_size, string fxName,string UnstoppableBulletActive)
    {
        string _avaterMode = null;
        string _criticalModeActive = "0";
        string _specialOpsOrShielModeActive = "0";
        string _bulletDamage = null;
        // The master client shoots for player1 and the other client for player2; the two branches
        // differ only in that player and in the id sent with the critical-hit RPC.
        if (PhotonNetwork.isMasterClient)
        {
            if (GameManager.Instance.player1.AvatarMode)
            {
                _avaterMode = "1";
            }
            else
            {
                _avaterMode = "0";
            }
            _bulletDamage = GameManager.Instance.player1.default_bullet_damage.ToString();
            //User Critical Mode
            if (turretManager.myHero.GetComponent<PlayerSkills>().OrtakCriticalHitFLAG
                && !fxName.Contains("KusBouncingEgg")
                && !fxName.Contains("bullet_kusunKendisi")
                && !fxName.Contains("bullet_ciftSarili_ostrich"))
            {
                // The int overload of Random.Range excludes its upper bound, so this yields 1 to
                // 99; with OrtakCriticalHitCHANCE 20, rolls 1 to 20 pass, which is 20 of 99
                // outcomes.
                int rndCritical = UnityEngine.Random.Range(1, 100);
                if (0 < rndCritical && rndCritical <= (int)turretManager.myHero.gameObject.GetComponent<PlayerSkills>().OrtakCriticalHitCHANCE)
                {
                    _criticalModeActive = "1";
                    // A critical hit doubles the base damage, e.g. 10 becomes "20".
                    _bulletDamage = (float.Parse(_bulletDamage) * 2).ToString();
                    // Buffered to all clients so players who join later also replay the button
                    // shake; the last argument is "1" from the player1 branch and "2" from the
                    // player2 branch.
                    turretManager.myHero.photonView.GetComponent<PhotonView>().RPC(
                    "StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, new object[]{
                    "OrtakCriticalHit",
                    "1"
            });
                }
            }
        }
        else
        {
            if (GameManager.Instance.player2.AvatarMode)
            {
                _avaterMode = "1";
            }
            else
            {
                _avaterMode = "0";
            }
            _bulletDamage = GameManager.Instance.player2.default_bullet_damage.ToString();
            //User Critical Mode
            if (turretManager.myHero.GetComponent<PlayerSkills>().OrtakCriticalHitFLAG
                && !fxName.Contains("KusBouncingEgg")
                && !fxName.Contains("bullet_kusunKendisi")
                && !fxName.Contains("bullet_ciftSarili_ostrich"))
            {
                int rndCritical = UnityEngine.Random.Range(1, 100);
                if (0 < rndCritical && rndCritical <= (int)turretManager.myHero.gameObject.GetComponent<PlayerSkills>().OrtakCriticalHitCHANCE)
                {
                    _criticalModeActive = "1";
                    _bulletDamage = (float.Parse(_bulletDamage) * 2).ToString();
                    turretManager.myHero.photonView.GetComponent<PhotonView>().RPC(
                    "StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, new object[]{
                    "OrtakCriticalHit",
                    "2"
            });
                }
            }
        }

        //Bunlar tek adımda topun 2 kez atılmasını sağlıyor
        if (fxName.Contains("_DEATHSHOT")    
            || fxName.Contains("_OrtakDoubleShot")
            || fxName.Contains("bullet_MonkeyTrippleShot")
            || fxName.Contains("bullet_ciftSarili")
            || fxName.Contains("KusBouncingEgg")
            || fxName.Contains("KusBouncingEgg"))
        {
            // Only fx names in the list above can carry the special-ops flag, and only when the
            // local side's player has specialOpsActive set.
            if (PhotonNetwork.isMasterClient && GameManager.Instance.player1.specialOpsActive)
            {
                _specialOpsOrShielModeActive = "1";
            }
            else if (!PhotonNetwork.isMasterClient && GameManager.Instance.player2.specialOpsActive)
            {
                _specialOpsOrShielModeActive = "1";
            }
        }

        //Local Olarak çağrılır
        Fire(
            _bulletName, 
            bullet_force.ToString(CultureInfo.InvariantCulture),
            bullet_size.ToString(CultureInfo.InvariantCulture),
            fxName,
            UnstoppableBulletActive,
            float.Parse(_bulletDamage).ToString(CultureInfo.InvariantCulture),
            _avaterMode,
            turretManager.bullet_size_counter.ToString(),
            _criticalModeActive,
            _specialOpsOrShielModeActive);

        //Bu cannon bizim değilse, alttaki kodları yazma
        if (!GetComponent<PhotonView>().isMine) { return; }

        //Eğer ikinci oyuncu varsa, Fire fonksiyonunu networkte calistir.
        if (PhotonNetwork.room.PlayerCount >= 2)
        {
            // Numbers are formatted with InvariantCulture because Fire parses them with
            // InvariantCulture, so a client in a comma-decimal locale still reads 1.5 as 1.5.
            // OthersBuffered skips this client, which already fired above, and replays the shot
            // for late joiners.
            GetComponent<PhotonView>().RPC("Fire", PhotonTargets.OthersBuffered,
                _bulletName,
                bullet_force.ToString(CultureInfo.InvariantCulture),
                bullet_size.ToString(CultureInfo.InvariantCulture),
                fxName,
                UnstoppableBulletActive,
                float.Parse(_bulletDamage).ToString(CultureInfo.InvariantCulture),
                _avaterMode,
                turretManager.bullet_size_counter.ToString(),
                _criticalModeActive,
                _specialOpsOrShielModeActive);
        }
        

        //eğer atılan bu mermilerden birisi ise ortalama cephesindeki değeri sıfırla
        if (_bulletName.Contains("bullet_FireballMissileBlue_penguin_DEATHSHOT")
            || _bulletName.Contains("bullet_ciftSarili_ostrich")
            || _bulletName.Contains("bullet_FireballMissilePink_ostrich_KusBouncingEgg")
            || _bulletName.Contains("bullet_MonkeyTrippleShot")
            || _bulletName.Contains("_OrtakDoubleShot"))
        {
            // Runs after both Fire calls, so those shots still carry the counter value taken
            // before the reset.
            turretManager.bullet_size_counter = 0;
        }
    }


    /// <summary>
    /// Runs as the RPC on remote clients and is also called directly by FireTheBullet; the prefab
    /// is loaded from Resources by fxName, while _bullet only chooses between the two launch
    /// branches.
    /// </summary>
    [PunRPC]
    public void Fire(
        string _bullet,
        string bullet_force,
        string bullet_size_for_Rpc,
        string fxName,
        string UnstoppableBulletActive,
        string _bulletDamage,
        string _avatarMode,
        string _bulletCount,
        string _criticalModeActive,
        string _specialOpsOrShielModeActive)
    {
        float _bullet_size = float.Parse(bullet_size_for_Rpc, System.Globalization.CultureInfo.InvariantCulture);
        float _bulletForce = float.Parse(bullet_force, System.Globalization.CultureInfo.InvariantCulture);
        float bulletDamage = float.Parse(_bulletDamage, System.Globalization.CultureInfo.InvariantCulture);

        // The prefab is instantiated at the namlu transform with its rotation, so
        // transform.forward below points along that transform.
        var tempFirePos = Instantiate(Resources.Load(fxName),namlu.transform.position, namlu.transform.rotation) as GameObject;
        Debug.Log("***************tempBullet:"+ tempFirePos.name);
        // Names containing "bullet" get full setup, and their prefab must have a Rigidbody and a
        // BulletManager; other names only get a plain velocity, with no scaling or damage.
        if (_bullet.Contains("bullet"))
        {
            tempFirePos.transform.localScale = new Vector3(_bullet_size , _bullet_size , _bullet_size );
            // Mass grows with size: with _bullet_size 2 and bullet_size_rate 1, the factor is (2.5
            // + 2 / 1 / 2) * 0.75 = 2.625 times the prefab mass.
            tempFirePos.GetComponent<Rigidbody>().mass *= ((float)2.5 + _bullet_size / turretManager.bullet_size_rate/ 2)*0.75f;
            // Bullets launch at 1.2 times bullet_force along their forward axis; the else branch
            // uses bullet_force unscaled.
            tempFirePos.GetComponent<Rigidbody>().velocity = tempFirePos.transform.forward * _bulletForce * (float)1.2;
            tempFirePos.GetComponent<BulletManager>().UnstoppableBulletActive = UnstoppableBulletActive;


            tempFirePos.GetComponent<BulletManager>().CriticalModeActive = _criticalModeActive;

            tempFirePos.GetComponent<BulletManager>().SpecialOpsOrShielModeActive = _specialOpsOrShielModeActive;
            // The damage setup runs as a coroutine owned by this TurretSkill, so it stops if this
            // turret's object is disabled or destroyed; _bulletCount is the size counter sent by
            // FireTheBullet.
            StartCoroutine(
                tempFirePos.GetComponent<BulletManager>().defaul_bullet_damage_set(
                    int.Parse(_bulletCount), 
                    bulletDamage, 
                    _avatarMode));
        }
        else
        {
            tempFirePos.GetComponent<Rigidbody>().velocity = tempFirePos.transform.forward * _bulletForce;
        }

    }
}
