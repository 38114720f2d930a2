// Stand-in for Photon PUN classic: PhotonView, Photon.MonoBehaviour and Photon.PunBehaviour.
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;

namespace Photon
{
    /// <summary>PUN's MonoBehaviour with a photonView shortcut.</summary>
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }

    /// <summary>A MonoBehaviour with every PUN callback the stand-in raises, as empty virtuals.</summary>
    public class PunBehaviour : MonoBehaviour
    {
        public virtual void OnConnectedToPhoton() { }
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedLobby() { }
        public virtual void OnFailedToConnectToPhoton(DisconnectCause cause) { }
        public virtual void OnConnectionFail(DisconnectCause cause) { }
        public virtual void OnDisconnectedFromPhoton() { }
        public virtual void OnPhotonRandomJoinFailed(object[] codeAndMsg) { }
        public virtual void OnPhotonCreateRoomFailed(object[] codeAndMsg) { }
        public virtual void OnPhotonJoinRoomFailed(object[] codeAndMsg) { }
        public virtual void OnCreatedRoom() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnLeftRoom() { }
        public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }
        public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) { }
        public virtual void OnMasterClientSwitched(PhotonPlayer newMasterClient) { }
        public virtual void OnPhotonCustomRoomPropertiesChanged(Hashtable propertiesThatChanged) { }
        public virtual void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps) { }
    }
}

/// <summary>Identifies a networked object: view id (owner actor * 1000 + n; scene objects below 1000,
/// owned by the room and run by the master client), owner, RPCs and observed components.</summary>
public class PhotonView : Photon.MonoBehaviour
{
    /// <summary>Actor number of the owner; 0 for scene objects.</summary>
    public int ownerId;
    /// <summary>Backing field of viewID (public so that a clone copies it before its Awake).</summary>
    public int viewIdField;
    public ViewSynchronization synchronization = ViewSynchronization.UnreliableOnChange;
    /// <summary>Components whose OnPhotonSerializeView runs ~10 times a second (owner writes, others read).</summary>
    public List<Component> ObservedComponents = new List<Component>();

    internal bool isRuntimeInstantiated;
    internal object[] instantiationData;
    bool didAwake;

    public int viewID
    {
        get { return viewIdField; }
        set
        {
            if (didAwake && viewIdField != 0) PhotonNetwork.UnregisterView(this);
            ownerId = value / PhotonNetwork.MAX_VIEW_IDS;
            viewIdField = value;
            if (didAwake && value != 0) PhotonNetwork.RegisterView(this);
        }
    }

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
        didAwake = true;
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
