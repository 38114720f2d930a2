/*
 * Works as a cluster bomb. The full bomb, on its owner, splits into bolunme_sayisi network-spawned
 * bullet_superBomb_mini objects when it touches a player or "Engel", then removes itself. A mini
 * is recognised in Awake by "mini" in its name and gets a random velocity. After
 * bomb_trigger_delay, its owner replaces it with bullet_superBomb_smoke.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class superBomb_bullet_script : MonoBehaviour
{
    /// <summary>
    /// Both x and y speed of a mini are drawn from 5.5 to 15, so minis always move up and toward
    /// positive x.
    /// </summary>
    private float Random_min = 5.5f;
    private float Random_max = 15f;

    public float bomb_trigger_delay = 0.2f;

    /// <summary>
    /// False marks both a bomb that has already split and every mini, so minis never split on
    /// contact.
    /// </summary>
    private bool not_bombed = true;

    private PhotonView photonView;

    public int bolunme_sayisi = 4;
    private void Awake()
    {
        photonView = GetComponent<PhotonView>();
        if (name.Contains("mini")){
            GetComponent<superBomb_bullet_script>().not_bombed = false;
            gameObject.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(Random_min, Random_max), Random.Range(Random_min, Random_max), 0);
            StartCoroutine(Bombed());
        }
    }

    // Update is called once per frame
    void Update()
    {
       
    }
    void OnTriggerEnter(Collider other)
    {
        print((((other.tag == "Player1" || other.tag == "Player2" || other.name == "Engel") && not_bombed).ToString() + "  :  " + not_bombed));
        if (other.tag == "Player1" || other.tag == "Player2" || other.name == "Engel"){
            if (not_bombed && photonView.isMine)
            {
                not_bombed = false;

                print( not_bombed + "icerde");
                for (int i = 0; i < bolunme_sayisi; i++)
                {
                    PhotonNetwork.Instantiate("bullet_superBomb_mini", transform.position, Quaternion.Euler(transform.rotation.x,transform.rotation.y, transform.rotation.z), 0); 
                }
                PhotonNetwork.Destroy(gameObject); 
            }

        }
    }
    IEnumerator Bombed(){
        // Bombed is started only for minis, whose flag is already false, so this check passes for
        // them.
        if(!not_bombed)
        {
            print("batladik");
            yield return new WaitForSeconds(bomb_trigger_delay);
            // Only the owner spawns the smoke and destroys the mini, giving one smoke per mini.
            if (photonView.isMine)
            {
                PhotonNetwork.Instantiate("bullet_superBomb_smoke", transform.position, Quaternion.identity, 0);
                PhotonNetwork.Destroy(gameObject);
            }
        }    
    }
}
