// Stand-in for KriptoFX mesh effects (PSMeshRendererUpdater): a plain stand-in without rendering —
// UpdateMeshEffect attaches the effect to the given mesh object (parents itself under it, at its
// origin); UpdateColor keeps the effect's hue.
using UnityEngine;

public class PSMeshRendererUpdater : MonoBehaviour
{
    /// <summary>The mesh object the effect is attached to.</summary>
    public GameObject MeshObject;

    /// <summary>The effect's hue, 0..1.</summary>
    public float Hue;

    public void UpdateMeshEffect(GameObject meshObject)
    {
        MeshObject = meshObject;
        if (meshObject == null) return;
        if (transform.parent != meshObject.transform)
        {
            transform.SetParent(meshObject.transform);
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
        }
    }

    public void UpdateColor(float hue)
    {
        Hue = hue;
    }
}
