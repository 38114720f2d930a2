/*
 * Splits a bullet in flight. On the client whose hero fired it (the master for Player1, the other
 * client for Player2), the first touch splits it into two small bullets, or three when its name
 * contains "bullet_MonkeyTrippleShot". The split runs locally and goes to the other clients as a
 * buffered RPC, so each client spawns its own copies with plain Instantiate. Copies inherit
 * SpecialOpsOrShielModeActive and a velocity taken from the parent's. Then the running client's
 * own turret gets abletoFire and movable set, and the parent is destroyed.
 */
using System;
using GorillaAPI;
using UnityEngine;

public class ciftSarili_bullet_script : MonoBehaviour
{
    public PhotonView photonView;
    /// <summary>
    /// Fraction of the parent's x speed added to a copy: vx 20 gives 20.2 for the first, 20.1 for
    /// the second and 20.06 for the third copy.
    /// </summary>
    private float firstVelocity = 0.01f;

    //Mermi Velocity ayarlamalarý
    private float secondVelocity = 0.005f;
    private float thirdVelocity = 0.003f;

    [Header("Kucuk Bullet Parcacigi")]
    public GameObject ciftSarili_kucuk;

    /// <summary>
    /// Latch so a bullet splits at most once.
    /// </summary>
    private bool isActive;
    private PlayerManager playerManager;
    private string whichWayVelocity;

    private void Awake()
    {
        // Master resolves Player1, other clients Player2; the PhotonView lookup is the same in
        // both branches.
        if (PhotonNetwork.isMasterClient)
        {
            playerManager = GameObject.FindGameObjectWithTag("Player1").GetComponent<PlayerManager>();
            photonView = GetComponent<PhotonView>();
        }
        else
        {
            playerManager = GameObject.FindGameObjectWithTag("Player2").GetComponent<PlayerManager>();
            photonView = GetComponent<PhotonView>();
        }
    }

    private void FixedUpdate()
    {
        if (PhotonNetwork.isMasterClient &&
            gameObject.GetComponent<BulletManager>().myHeroFind.Contains("Player1"))
        {
            // Any touch anywhere on screen triggers the split.
            if (Input.touchCount > 0 && !isActive)
            {
                isActive = true;
                // Already inside the master-only branch, so this sets "1".
                if (PhotonNetwork.isMasterClient)
                    whichWayVelocity = "1";
                else
                    whichWayVelocity = "0";
                if (gameObject.name.Contains("bullet_MonkeyTrippleShot"))
                {
                    TrippleBullet(whichWayVelocity);
                    // Runs locally first, then OthersBuffered so the sender is not sent the RPC
                    // and does not split twice.
                    GetComponent<PhotonView>().RPC("TrippleBullet", PhotonTargets.OthersBuffered, whichWayVelocity);
                }
                else
                {
                    DoubleBullet(whichWayVelocity);
                    GetComponent<PhotonView>().RPC("DoubleBullet", PhotonTargets.OthersBuffered, whichWayVelocity);
                }
            }
        }
        else if (!PhotonNetwork.isMasterClient &&
                 gameObject.GetComponent<BulletManager>().myHeroFind
                     .Contains("Player2") &&
                 Input.touchCount > 0 && !isActive)
        {
            isActive = true;
            // Only reached on non-master clients, so this sets "0".
            if (PhotonNetwork.isMasterClient)
                whichWayVelocity = "1";
            else
                whichWayVelocity = "0";

            if (gameObject.name.Contains("bullet_MonkeyTrippleShot"))
            {
                TrippleBullet(whichWayVelocity);
                GetComponent<PhotonView>().RPC("TrippleBullet", PhotonTargets.OthersBuffered, whichWayVelocity);
            }
            else
            {
                DoubleBullet(whichWayVelocity);
                GetComponent<PhotonView>().RPC("DoubleBullet", PhotonTargets.OthersBuffered, whichWayVelocity);
            }
        }
    }


    //Player islemleri

    [PunRPC]
    public void DoubleBullet(string _whichPlayerFire)
    {
        // "0" flips the first two factors: with vx -20, -20 × -0.01 + -20 gives -19.8 instead of
        // -20.2.
        if (_whichPlayerFire == "0") //player2 ise
        {
            firstVelocity *= -1;
            secondVelocity *= -1;
        }

        // Resources.Load uses the prefab's name, so a prefab of that name must sit in a Resources
        // folder; copies spawn at the parent's x and x - 3.
        GameObject bira = Instantiate(Resources.Load(ciftSarili_kucuk.name),
            new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.Euler(0, 0, 0)) as
            GameObject;
        GameObject bira1 = Instantiate(Resources.Load(ciftSarili_kucuk.name),
            new Vector3(transform.position.x - 3, transform.position.y, transform.position.z), Quaternion.Euler(0, 0, 0)) as
            GameObject;
        bira.GetComponent<BulletManager>().SpecialOpsOrShielModeActive =
            gameObject.GetComponent<BulletManager>().SpecialOpsOrShielModeActive;
        bira1.GetComponent<BulletManager>().SpecialOpsOrShielModeActive =
            gameObject.GetComponent<BulletManager>().SpecialOpsOrShielModeActive;
        // Copies get the vertical speed lowered by 2 and 4 respectively.
        bira.GetComponent<Rigidbody>().velocity = new Vector3(
            GetComponent<Rigidbody>().velocity.x * firstVelocity + GetComponent<Rigidbody>().velocity.x,
            GetComponent<Rigidbody>().velocity.y - 2f, GetComponent<Rigidbody>().velocity.z);
        bira1.GetComponent<Rigidbody>().velocity = new Vector3(
            GetComponent<Rigidbody>().velocity.x * secondVelocity + GetComponent<Rigidbody>().velocity.x,
            GetComponent<Rigidbody>().velocity.y - 4f, GetComponent<Rigidbody>().velocity.z);

        // playerManager is the player resolved in Awake for the client running this method.
        playerManager.myTurret.GetComponent<TurretManager>().abletoFire = true;
        playerManager.myTurret.GetComponent<TurretManager>().movable = true;

        // Local Destroy, run on each client that executes the split.
        Destroy(gameObject);
    }

    [PunRPC]
    public void TrippleBullet(string _whichPlayerFire)
    {
        // thirdVelocity keeps its sign for either player.
        if (_whichPlayerFire == "0") //player2 ise
        {
            firstVelocity *= -1;
            secondVelocity *= -1;
        }

        GameObject wait1 = Instantiate(Resources.Load(ciftSarili_kucuk.name),
            new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.Euler(0, 0, 0)) as
            GameObject;
        GameObject wait2 = Instantiate(Resources.Load(ciftSarili_kucuk.name),
            new Vector3(transform.position.x - 3, transform.position.y, transform.position.z), Quaternion.Euler(0, 0, 0)) as
            GameObject;
        // The third copy spawns at x + 3 and gets its vertical speed lowered by 6.
        GameObject wait3 = Instantiate(Resources.Load(ciftSarili_kucuk.name),
            new Vector3(transform.position.x + 3, transform.position.y, transform.position.z), Quaternion.Euler(0, 0, 0)) as
            GameObject;

        wait1.GetComponent<BulletManager>().SpecialOpsOrShielModeActive =
            gameObject.GetComponent<BulletManager>().SpecialOpsOrShielModeActive;
        wait2.GetComponent<BulletManager>().SpecialOpsOrShielModeActive =
            gameObject.GetComponent<BulletManager>().SpecialOpsOrShielModeActive;
        wait3.GetComponent<BulletManager>().SpecialOpsOrShielModeActive =
            gameObject.GetComponent<BulletManager>().SpecialOpsOrShielModeActive;

        wait1.GetComponent<Rigidbody>().velocity = new Vector3(
            GetComponent<Rigidbody>().velocity.x * firstVelocity + GetComponent<Rigidbody>().velocity.x,
            GetComponent<Rigidbody>().velocity.y - 2f, GetComponent<Rigidbody>().velocity.z);
        wait2.GetComponent<Rigidbody>().velocity = new Vector3(
            GetComponent<Rigidbody>().velocity.x * secondVelocity + GetComponent<Rigidbody>().velocity.x,
            GetComponent<Rigidbody>().velocity.y - 4f, GetComponent<Rigidbody>().velocity.z);
        wait3.GetComponent<Rigidbody>().velocity = new Vector3(
            GetComponent<Rigidbody>().velocity.x * thirdVelocity + GetComponent<Rigidbody>().velocity.x,
            GetComponent<Rigidbody>().velocity.y - 6f, GetComponent<Rigidbody>().velocity.z);

        playerManager.myTurret.GetComponent<TurretManager>().abletoFire = true;
        playerManager.myTurret.GetComponent<TurretManager>().movable = true;

        Destroy(gameObject);
    }
}
