/*
 * Holds poison settings set by its spawner and destroys itself one second after Awake.
 */
using UnityEngine;

public class PoisonSmokeAI : MonoBehaviour
{
    public float effect_duration;
    public float damageFrequency;
    public float damageAmount;

    void Awake()
    {
        Destroy(this.gameObject, 1.0f);
    }


}
