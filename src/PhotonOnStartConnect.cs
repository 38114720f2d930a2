using UnityEngine;

/// <summary>
/// PhotonManager uzerinde: sahne acilinca Photon'a baglanir, rastgele bir odaya girer; acik oda
/// yoksa iki kisilik bir oda kurar. Rakip gelmezse AI'ya gecis GameManager.CheckGameStartForAI'da.
/// </summary>
public class PhotonOnStartConnect : MonoBehaviour
{
    public string Version = "1";
    public byte MaxPlayers = 2;

    void Start()
    {
        if (!PhotonNetwork.connected)
        {
            PhotonNetwork.ConnectUsingSettings(Version);
        }
        else if (PhotonNetwork.connectedAndReady && !PhotonNetwork.inRoom)
        {
            PhotonNetwork.JoinRandomRoom();
        }
    }

    public void OnConnectedToMaster()
    {
        //autoJoinLobby aciksa once lobiye girilir, oda OnJoinedLobby'de aranir
        if (!PhotonNetwork.autoJoinLobby)
        {
            Debug.Log("OnConnectedToMaster -> JoinRandomRoom");
            PhotonNetwork.JoinRandomRoom();
        }
    }

    public void OnJoinedLobby()
    {
        Debug.Log("OnJoinedLobby -> JoinRandomRoom");
        PhotonNetwork.JoinRandomRoom();
    }

    public void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    {
        Debug.Log("OnPhotonRandomJoinFailed -> CreateRoom (" + MaxPlayers + " players)");
        PhotonNetwork.CreateRoom(null, new RoomOptions() { MaxPlayers = MaxPlayers }, TypedLobby.Default);
    }
}
