/*
 * When the locally owned bomb touches Player1, Player2 or an object named "Engel", it
 * network-spawns bullet_poisonBomb_smoke at its position and network-destroys itself.
 */
using UnityEngine;

public class poisonBomb_bullet_script : MonoBehaviour
{
    private PhotonView photonView;

    private void Awake()
    {
        photonView = GetComponent<PhotonView>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (photonView.isMine && (other.tag == "Player1" || other.tag == "Player2" || other.name == "Engel"))
        {
            PhotonNetwork.Instantiate("bullet_poisonBomb_smoke", transform.position, Quaternion.identity, 0);
            PhotonNetwork.Destroy(gameObject);
        }
    }
}
