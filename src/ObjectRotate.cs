/*
 * Turns an object on mouse drag by horizontal mouse movement, picking which ancestor transform to
 * turn from the object's name and skipping the turn when a set ancestor is named
 * ItemsPlayerSpawnPoint.
 */
using UnityEngine;

public class ObjectRotate : MonoBehaviour
{
    private float rotSpeed = 200f;

    void OnMouseDrag()
    {
        // The constant is pi/180, so a Mouse X delta of 1 gives 1 × 200 × 0.01745 ≈ 3.49, which is
        // then applied negated.
        float num = Input.GetAxis("Mouse X") * this.rotSpeed * 0.0174532924f;
        // Each branch walks a fixed number of parents and needs every one of those ancestors to
        // exist.
        if (base.gameObject.name.Contains("Turtle"))
        {
            if (!base.transform.parent.transform.parent.transform.parent.gameObject.name.Contains("ItemsPlayerSpawnPoint"))
            {
                base.transform.parent.transform.parent.transform.Rotate(Vector3.up, -num);
                return;
            }
        }
        else if (base.gameObject.name.Contains("Monkey"))
        {
            if (!base.transform.parent.transform.parent.transform.gameObject.name.Contains("ItemsPlayerSpawnPoint"))
            {
                base.transform.parent.transform.Rotate(Vector3.up, -num);
                return;
            }
        }
        else if (!base.transform.parent.transform.parent.transform.parent.transform.parent.gameObject.name.Contains("ItemsPlayerSpawnPoint"))
        {
            base.transform.parent.transform.Rotate(Vector3.up, -num);
        }
    }
}
