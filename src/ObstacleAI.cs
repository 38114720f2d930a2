/*
 * Applies bullet damage to an obstacle, swaps its texture by remaining health, sinks the middle
 * obstacle and destroys broken obstacles, then starts a shake that Update plays out. Damage
 * arrives either directly through OnTriggerEnter or relayed from child triggers through
 * Ontriggerci. The relayed path uses a different sinking rule and also destroys the middle
 * obstacle at zero health. Both paths scale bulletDamage by Totem_effect, set from WarManagerAI's
 * totem flags and the bullet's owner.
 */
using UnityEngine;

public partial class ObstacleAI : MonoBehaviour
{
    Vector3 originPosition;
    [Header("Oyundaki Engelin Health Degeri -> Default: 100")]
    public float healthObstacle = 100;
    /// <summary>
    /// Set to healthObstacle in Awake and only lowered afterwards; it can drop below zero.
    /// </summary>
    public float current_healthObstacle;
    [Header("Bu Obje Kirilamaz ise True Yap -> Default: False")]
    public bool isIndestructibleObstacle;//Kirilamaycaksa True yap
    [Header("Ortaki Engelin Spritlari")]
    public Texture[] MiddleObstacleTexture;
    [Header("Kirilabilir Engelin Spritlari")]
    public Texture[] ObstacleTexture;
    public float mid_obs_oynatilacak_uzunluk = 26f;


    [SerializeField] GameObject[] odul;

    /// <summary>
    /// Blocks further OnTriggerEnter hits until OnTriggerExit runs or Update finds that otherr was
    /// destroyed.
    /// </summary>
    private bool triggerbussy;
    private Quaternion originRotation;
    public float shake_decay = 0.06f;
    public float shake_intensity = .9f;
    public float middleObstacleRate = 0.05f;
    /// <summary>
    /// Remaining shake amplitude: Update shakes while it is above zero and lowers it by shake_decay
    /// each frame.
    /// </summary>
    float temp_shake_intensity;
    GameObject otherr;
    float Totem_effect = 1;
    float temp_damage;

    private void Update()
    {
        if (triggerbussy)
        {
            if (!otherr)
            {
                triggerbussy = false;
            }
        }
        if (temp_shake_intensity > 0)
        {
            // Offsets are measured from the pose captured in Shake, so each frame's jitter
            // replaces the last one instead of adding to it.
            transform.position = originPosition + Random.insideUnitSphere * temp_shake_intensity;
            transform.rotation = new Quaternion(
            originRotation.x + Random.Range(-temp_shake_intensity, temp_shake_intensity) * 0.12f,
            originRotation.y + Random.Range(-temp_shake_intensity, temp_shake_intensity) * 0.12f,
            originRotation.z + Random.Range(-temp_shake_intensity, temp_shake_intensity) * 0.12f,
            originRotation.w + Random.Range(-temp_shake_intensity, temp_shake_intensity) * 0.12f);

            // With shake_intensity 0.9 and shake_decay 0.06 the shake lasts about 15 frames; the
            // middle obstacle's 0.12 lasts about 2.
            temp_shake_intensity -= shake_decay;
        }
    }

    private void Awake()
    {
        current_healthObstacle = healthObstacle;
    }




    private void OnTriggerEnter(Collider other)
    {
        // otherr is recorded even while busy, so Update tracks the latest collider.
        otherr = other.gameObject;
        if (!triggerbussy)
        {
            triggerbussy = true;
            if (other.name.Contains("bullet"))
            {
                if (!isIndestructibleObstacle)
                {

                    if (other.gameObject.GetComponent<AIBulletManager>())
                    {
                        Totem_effect = 1;
                        // The user's totem flag is checked first; when it is on, the AI's flag is
                        // not consulted, so only Turret1 bullets get the boost.
                        if (WarManagerAI.Instance.playerUser_Value.TotemMode)
                        {
                            if (other.gameObject.GetComponent<AIBulletManager>().owner == "Turret1")
                            {
                                // Totem_effect is reset to 1 for each hit and raised to 1.1
                                // only for bullets of the side in totem mode.
                                Totem_effect = 1.1f;
                            }
                        }
                        else
                        {
                            if (WarManagerAI.Instance.playerAI_Value.TotemMode)
                            {
                                if (other.gameObject.GetComponent<AIBulletManager>().owner == "AITurret")
                                {
                                    Totem_effect = 1.1f;
                                }
                            }
                        }
                        // temp_damage stays 0 when a special bullet is not ready, which leaves
                        // health and the middle obstacle's position unchanged while the shake
                        // still runs.
                        temp_damage = 0;
                        // A death-shot bullet with exactly this name damages only once
                        // deathShot_sayac reaches 4, and a bouncing bullet only once
                        // bounce_counter reaches 3.
                        if (other.name == "bullet_PenguenDeathShot_AI(Clone)")
                        {
                            if (other.GetComponent<AIBulletManager>().deathShot_sayac >= 4)
                            {
                                temp_damage = other.gameObject.GetComponent<AIBulletManager>().bulletDamage * Totem_effect;
                                current_healthObstacle -= temp_damage;
                            }
                        }
                        else if (other.name.Contains("bouncing"))
                        {
                            if (other.GetComponent<AIBulletManager>().bounce_counter >= 3)
                            {
                                temp_damage = other.gameObject.GetComponent<AIBulletManager>().bulletDamage * Totem_effect;
                                current_healthObstacle -= temp_damage;
                            }
                        }
                        else
                        {
                            temp_damage = other.gameObject.GetComponent<AIBulletManager>().bulletDamage * Totem_effect;
                            current_healthObstacle -= temp_damage;
                        }

                        if (gameObject.name.Contains("MiddleObstacle"))
                        {
                            
                            if (gameObject.transform.position.y <= -14)
                            {
                                gameObject.transform.position = new Vector3(0, -14, 0);
                            }
                            else
                            {
                                // Sinks by damage times middleObstacleRate, clamped at y = -14,
                                // and resets X and Z to 0; e.g. 20 damage with the totem boost is
                                // 22, which lowers y by 1.1.
                                gameObject.transform.position = new Vector3(0, gameObject.transform.position.y - temp_damage * middleObstacleRate, 0);
                                if (gameObject.transform.position.y <= -14)
                                {
                                    gameObject.transform.position = new Vector3(0, -14, 0);
                                }
                            }
                        }

                        if (!gameObject.name.Contains("MiddleObstacle"))
                        {
                            // Texture 0 is used above half health and texture 1 from half down to
                            // just above zero; at zero or below, non-middle obstacles are
                            // destroyed, and this path never destroys the middle obstacle.
                            if (current_healthObstacle > healthObstacle / 2)
                            {
                                gameObject.GetComponent<Renderer>().material.mainTexture = ObstacleTexture[0];
                            }
                            else if (current_healthObstacle <= (healthObstacle / 2) && current_healthObstacle > 0)
                            {
                                gameObject.GetComponent<Renderer>().material.mainTexture = ObstacleTexture[1];
                            }
                        }

                        if (current_healthObstacle <= 0)
                        {
                            if (!gameObject.name.Contains("MiddleObstacle"))
                            {
                                Destroy(gameObject);
                            }

                        }

                    }
                    // Runs for any bullet-named collider on a destructible obstacle, even one
                    // without AIBulletManager.
                    Shake();
                }
            }
        }
    }



    private void OnTriggerExit(Collider other)
    {

        // Any exit clears the flag, even an exit from a collider other than the one that set it.
        triggerbussy = false;
    }

    /// <summary>
    /// Entry point for MidChildObstacleAI; it has no busy check of its own and relies on the
    /// child's guards.
    /// </summary>
    public void Ontriggerci(GameObject other)
    {

        if (other.name.Contains("bullet"))
        {
            if (!isIndestructibleObstacle)
            {

                if (other.gameObject.GetComponent<AIBulletManager>())
                {
                    Totem_effect = 1;
                    if (WarManagerAI.Instance.playerUser_Value.TotemMode)
                    {
                        if (other.gameObject.GetComponent<AIBulletManager>().owner == "Turret1")
                        {
                            Totem_effect = 1.1f;

                            print("Totem Effect 1 ---- : " + Totem_effect.ToString());
                        }
                    }
                    else if (WarManagerAI.Instance.playerAI_Value.TotemMode)
                    {
                        if (other.gameObject.GetComponent<AIBulletManager>().owner == "AITurret")
                        {
                            Totem_effect = 1.1f;
                            print("Totem Effect 2 ---- : " + Totem_effect.ToString());
                        }
                    }

                    current_healthObstacle -=  other.gameObject.GetComponent<AIBulletManager>().bulletDamage* Totem_effect;
                    print("Current health : " + current_healthObstacle.ToString() + " ::: " + other.gameObject.GetComponent<AIBulletManager>().bulletDamage.ToString());
                    if (gameObject.name.Contains("MiddleObstacle"))
                        gameObject.transform.position = new Vector3(0, -(mid_obs_oynatilacak_uzunluk - mid_obs_oynatilacak_uzunluk * current_healthObstacle / 100), 0);

                    if (current_healthObstacle <= 0)
                    {
                        // Unlike OnTriggerEnter, this path also destroys the middle obstacle.
                        Destroy(gameObject);
                    }

                    Shake();
                }
            }
        }
    }



    private void Shake()
    {
        // Captures the current pose as the shake's rest point, so a middle obstacle that was just
        // moved down shakes around its new position.
        originPosition = transform.position;
        originRotation = transform.rotation;
        temp_shake_intensity = (gameObject.name.Contains("MiddleObstacle")) ? 0.12f : shake_intensity;
    }
}
