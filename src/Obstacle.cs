/*
 * Tracks obstacle health, damage textures and a short hit shake. Bullet triggers carrying a
 * BulletManager pass the bullet's damage to TakeDamage as a string. Ordinary obstacles lose
 * health, switch to the damage texture at half health and are destroyed locally at or below zero.
 * An object whose name contains "MiddleObstacle" sinks along y instead, clamped at -14. Shake
 * stores the current pose as origin, and Update jitters around it with decaying intensity before
 * restoring it.
 */
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;
using UnityEngine;
using DG.Tweening;

public class Obstacle : MonoBehaviour
{
    private PhotonView photonView;

    [Header("Oyundaki Engelin Health Degeri -> Default: 100")]
    public float healthObstacle = 100; //Oyuna ilk basladiginda bunun degerini belirliyorum.

    /// <summary>
    /// Starts equal to healthObstacle in Awake and only decreases.
    /// </summary>
    public float currentHealthObstacle; //Mesela biri objenin canýný 100 den 75'e dusurdu 100 u saklýyorum geçici

    [Header("Bu Obje Kirilamaz ise True Yap -> Default: False")]
    public bool isIndestructibleObstacle;

    [Header("Kıirilabilir Engelin Spritlari -> 0: Standart Texture | 1: Damage Texture -> Map e gore Ayarlanmali")]
    public Texture2D[] ObstacleTexture;

    /// <summary>
    /// World units of y drop per damage point for a MiddleObstacle: 100 damage × 0.0005 = 0.05.
    /// </summary>
    public float middleObstacleRate = 0.0005f;
    
    Quaternion originRotation;
    /// <summary>
    /// Subtracted from the running intensity each frame; with the defaults 0.9 / 0.06 a normal
    /// shake lasts about 15 frames.
    /// </summary>
    public float shake_decay = 0.06f;
    public float shake_intensity = 0.9f;
    float temp_shake_intensity = 0;


    void Awake()
    {
        photonView = GetComponent<PhotonView>();

        currentHealthObstacle = healthObstacle;


        // Shows the standard texture at start when any textures are assigned.
        if (ObstacleTexture.Length > 0)
            GetComponent<Renderer>().material.mainTexture = ObstacleTexture[0];
    }

    void OnTriggerEnter(Collider other)
    {
        // Objects named with "Wall" or "map1" ignore every hit.
        if(this.gameObject.name.Contains("Wall") || (this.gameObject.name.Contains("map1"))){return;}
        // Needs a "bullet" collider that is not KusBouncingEgg and has a BulletManager, on a
        // destructible obstacle; the damage travels as a string and is parsed back in TakeDamage.
        if (other.name.Contains("bullet") && !isIndestructibleObstacle && !other.name.Contains("KusBouncingEgg") && other.gameObject.GetComponent<BulletManager>() != null && !string.IsNullOrEmpty(other.gameObject.GetComponent<BulletManager>().bulletDamage.ToString()))
        {
            // A MiddleObstacle is not shaken here because TakeDamage shakes it after moving it.
            if (!this.gameObject.name.Contains("MiddleObstacle"))
                Shake();
            TakeDamage(other.gameObject.GetComponent<BulletManager>().bulletDamage.ToString());

        }
    }

    [PunRPC]
    void TakeDamage(string damage) {
        currentHealthObstacle -= float.Parse(damage);
        Debug.Log("******OBSTACLE DAMAGE." + float.Parse(damage));

        // This path never destroys the object; ResetShake first puts it back at its resting pose
        // so the drop applies to that pose and not to a jittered one.
        if (this.gameObject.name.Contains("MiddleObstacle"))
        {
            ResetShake();
            if (this.gameObject.transform.position.y <= -14)
            {
                this.gameObject.transform.position = new Vector3(0, -14, 0);

            }
            else
            {
                // Example: y = -13.98 and damage 50 gives -13.98 - 0.025 = -14.005, which the next
                // check clamps to -14.
                this.gameObject.transform.position = new Vector3(0, this.gameObject.transform.position.y - float.Parse(damage)*middleObstacleRate, 0);
                if (this.gameObject.transform.position.y <= -14)
                {
                    this.gameObject.transform.position = new Vector3(0, -14, 0);
                }
            }
            Shake();
        }
        else if (currentHealthObstacle >= 0)
        {
            // With healthObstacle 100: above 50 keeps texture 0, 50 down to just above 0 uses
            // texture 1, exactly 0 destroys, and negative health goes to the final else.
            if (currentHealthObstacle > (healthObstacle / 2))
            {
                this.gameObject.GetComponent<Renderer>().material.mainTexture = ObstacleTexture[0];
            }
            else if (currentHealthObstacle <= (healthObstacle / 2) && currentHealthObstacle > 0)
            {
                // Needs at least two textures assigned.
                this.gameObject.GetComponent<Renderer>().material.mainTexture = ObstacleTexture[1];
            }
            else if (currentHealthObstacle <= 0)
                Destroy(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// Captured by Shake; Update and ResetShake return the object here.
    /// </summary>
    Vector3 originPosition;

    //shake

    // Update is called once per frame
    void Update()
    {
        // Shake runs only while the intensity is positive.
        if(temp_shake_intensity > 0){
            transform.position = originPosition + Random.insideUnitSphere * temp_shake_intensity;
            // The quaternion parts are offset directly, then normalized.
            transform.rotation = Quaternion.Normalize(new Quaternion(
                originRotation.x + Random.Range(-temp_shake_intensity,temp_shake_intensity) * .12f,
                originRotation.y + Random.Range(-temp_shake_intensity,temp_shake_intensity) * .12f,
                originRotation.z + Random.Range(-temp_shake_intensity,temp_shake_intensity) * .12f,
                originRotation.w + Random.Range(-temp_shake_intensity,temp_shake_intensity) * .12f));
            temp_shake_intensity -= shake_decay;
            // On the frame the intensity reaches zero the pose snaps back to the origin.
            if (temp_shake_intensity <= 0)
            {
                transform.position = originPosition;
                transform.rotation = originRotation;
            }
        }
    }

    private void ResetShake()
    {
        // Restores only while a shake runs, so a call with no shake never moves the object to an
        // origin that was never captured.
        if (temp_shake_intensity > 0)
        {
            transform.position = originPosition;
            transform.rotation = originRotation;
            temp_shake_intensity = 0;
        }
    }

    void Shake(){
        // Resetting before capturing means a hit during a shake records the resting pose, not a
        // displaced one.
        ResetShake();
        originPosition = transform.position;
        originRotation = transform.rotation;
        // A MiddleObstacle uses a fixed 0.12, which with the default decay lasts about two frames.
        temp_shake_intensity = this.gameObject.name.Contains("MiddleObstacle")? 0.12f : shake_intensity;
    }

    IEnumerator DestroyEffect()
    {
        PhotonNetwork.Destroy(this.gameObject);
        yield return new WaitForSeconds(1.5f);
    }
}
[System.Serializable]
public class ObstacleData
{
    public Vector3 transformPos, transformScale;
    public string obstacleName;
    public bool isIndestructibleObstacle;
}
