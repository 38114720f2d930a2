// Stand-in for KriptoFX mesh effects (PSMeshRendererUpdater): a plain stand-in without rendering —
// UpdateMeshEffect attaches the effect to the given mesh object (parents itself under it, at its
// origin); UpdateColor changes nothing that is seen here.
using UnityEngine;

public class PSMeshRendererUpdater : MonoBehaviour
{
    public void UpdateMeshEffect(GameObject meshObject)
    {
        if (meshObject == null) return;
        if (transform.parent != meshObject.transform)
        {
            transform.SetParent(meshObject.transform);
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
        }
    }

    public void UpdateColor(float hue) { }
}
