/*
 * Relays bullet contacts on a child trigger to the parent's ObstacleAI.Ontriggerci. This object's
 * triggerbussy flag and the bullet's mid_obs_trigger_bussy flag together block repeats, so a
 * bullet touching several children counts once until it exits; OnTriggerExit clears both flags.
 */
using UnityEngine;

public class MidChildObstacleAI : MonoBehaviour {

    public bool triggerbussy;

    private void Awake()
    {
        triggerbussy = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        print("JJJJJKKKASDKASDKASDK  " + other.name+ " ::: " + other.GetComponent<AIBulletManager>().mid_obs_trigger_bussy + " :: " + triggerbussy + " :: " + this.name);
        if (!triggerbussy && other.name.Contains("bullet"))
        {
            
            triggerbussy = true;
            if (!other.GetComponent<AIBulletManager>().mid_obs_trigger_bussy)
            {
                other.GetComponent<AIBulletManager>().mid_obs_trigger_bussy = true;
                print("11111111111111111111111111111111");
                transform.parent.gameObject.GetComponent<ObstacleAI>().Ontriggerci(other.gameObject);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        triggerbussy = false;
        other.GetComponent<AIBulletManager>().mid_obs_trigger_bussy = false;
    }



}
