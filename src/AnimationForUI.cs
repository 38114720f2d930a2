/*
 * Shakes and pulses a UI object for a short burst after each Shake call. Start records the resting
 * scale and rotation, and Shake snapshots the current position and rotation and loads the
 * intensity. Update then jitters position and rotation around that snapshot while the intensity
 * decays. Once the intensity runs out, Update resets scale and rotation to the values from Start
 * on every frame.
 */
using UnityEngine;

public partial class AnimationForUI : MonoBehaviour
{
    Vector3 originScale, originPosition, originScaleTemp;
    public float shake_decay = 0.06f;
    public float shake_intensity = 0.9f;
    public float shake_intensity_localScale = 0.03f;
    public float shake_intensity_localScale_small = 0.06f;
    Quaternion originRotation;
    Quaternion originRotationTemp;

    /// <summary>
    /// Remaining shake strength. Update shakes only while it is above zero and lowers it by
    /// shake_decay each frame, so with the defaults of 0.9 and 0.06 a shake lasts about 15 frames.
    /// </summary>
    float temp_shake_intensity = 0;

    void Start()
    {
        originScale = gameObject.transform.localScale;
        originRotationTemp = transform.rotation;
    }

    void Update()
    {
        if (temp_shake_intensity > 0)
        {
            transform.position = originPosition + Random.insideUnitSphere * temp_shake_intensity;
            transform.rotation = new Quaternion(originRotation.x + Random.Range(-temp_shake_intensity, temp_shake_intensity) * .15f,
                                                originRotation.y + Random.Range(-temp_shake_intensity, temp_shake_intensity) * .15f,
                                                originRotation.z + Random.Range(-temp_shake_intensity, temp_shake_intensity) * .15f,
                                                originRotation.w + Random.Range(-temp_shake_intensity, temp_shake_intensity) * .15f);
            temp_shake_intensity -= shake_decay;

            // Scale grows by shake_intensity_localScale per frame until x reaches 2, then shrinks
            // by the small step. With the defaults and a starting scale of 1, it gains 0.03 for
            // about 15 frames and reaches about 1.45, so the shrink branch is not reached.
            if(gameObject.transform.localScale.x >= 2)
            {
                gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x - shake_intensity_localScale_small,
                                                              gameObject.transform.localScale.y - shake_intensity_localScale_small,
                                                              gameObject.transform.localScale.z - shake_intensity_localScale_small);

            }
            else
            {
                gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x + shake_intensity_localScale,
                                                              gameObject.transform.localScale.y + shake_intensity_localScale,
                                                              gameObject.transform.localScale.z + shake_intensity_localScale);

            }


        }
        else
        {
            gameObject.transform.localScale = originScale;
            transform.rotation = originRotationTemp;
            
        }
    }

    public void Shake()
    {
        originPosition = gameObject.transform.position;
        originRotation = transform.rotation;
        originScaleTemp = gameObject.transform.localScale;
        temp_shake_intensity = shake_intensity;
    }
}
