// Stand-in for Photon PUN classic: PhotonView, Photon.MonoBehaviour and Photon.PunBehaviour.
using System.Collections.Generic;
using UnityEngine;

namespace Photon
{
    /// <summary>PUN's MonoBehaviour (its photonView shortcut is not used here).</summary>
    public class MonoBehaviour : UnityEngine.MonoBehaviour { }

    /// <summary>PUN's base for callback receivers. The callbacks are sent by name to every
    /// MonoBehaviour (EngineLoop.SendToAll), so it declares none.</summary>
    public class PunBehaviour : MonoBehaviour { }
}

/// <summary>Identifies a networked object: view id (owner actor * 1000 + n; scene objects below 1000,
/// owned by the room and run by the master client), owner, RPCs and observed components.</summary>
public class PhotonView : Photon.MonoBehaviour
{
    /// <summary>Actor number of the owner; 0 for scene objects.</summary>
    public int ownerId;
    /// <summary>Backing field of viewID (public so that a clone copies it before its Awake).</summary>
    public int viewIdField;
    /// <summary>Components whose OnPhotonSerializeView runs ~10 times a second (owner writes, others read).</summary>
    public List<Component> ObservedComponents = new List<Component>();

    internal bool isRuntimeInstantiated;

    public int viewID { get { return viewIdField; } }

    /// <summary>True for the owner's copy; a scene object (or one whose owner left) is the master client's.</summary>
    public bool isMine
    {
        get
        {
            bool ownerActive = ownerId != 0 && PhotonNetwork.FindPlayer(ownerId) != null;
            return ownerId == PhotonNetwork.player.ID || (!ownerActive && PhotonNetwork.isMasterClient);
        }
    }

    public PhotonPlayer owner { get { return PhotonNetwork.FindPlayer(ownerId); } }

    /// <summary>Calls the [PunRPC] method of that name on this GameObject's components on the targets.
    /// All/AllBuffered run here at once; *Buffered ones are kept by the relay for players who join later.</summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        PhotonNetwork.RPC(this, methodName, target, parameters);
    }

    void Awake()
    {
        if (viewIdField != 0) PhotonNetwork.RegisterView(this);
    }

    void OnDestroy()
    {
        PhotonNetwork.UnregisterView(this);
    }

    public override string ToString()
    {
        return string.Format("View ({0}){1} on {2}{3}", ownerId, viewIdField, this != null ? gameObject.name : "<destroyed>", ownerId == 0 ? " (scene)" : "");
    }
}
