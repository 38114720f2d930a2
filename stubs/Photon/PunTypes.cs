// Stand-in for Photon PUN classic (1.8x/1.9x): the small global types — PhotonPlayer, Room,
// RoomOptions, TypedLobby, PhotonTargets, PunRPC, PhotonStream, PhotonMessageInfo,
// AuthenticationValues, ServerSettings, SceneManagerHelper and DisconnectCause.
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

/// <summary>A player: the local one (PhotonNetwork.player) or another one in the room.</summary>
public class PhotonPlayer
{
    internal PhotonPlayer(int id)
    {
        ID = id;
        CustomProperties = new Hashtable();
    }

    /// <summary>The actor number in the room (1, 2, …); -1 outside a room.</summary>
    public int ID { get; internal set; }

    public bool IsMasterClient
    {
        get { return PhotonNetwork.room != null && PhotonNetwork.MasterClientId == ID; }
    }

    public Hashtable CustomProperties { get; internal set; }

    /// <summary>Merges the values into this player's properties (null deletes a key) and syncs them
    /// to the room; OnPhotonPlayerPropertiesChanged is raised here at once and on the others when
    /// they receive it.</summary>
    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        if (propertiesToSet == null) return;
        Hashtable props = PhotonNetwork.StringKeysOnly(propertiesToSet);
        PhotonNetwork.Merge(CustomProperties, props);
        if (PhotonNetwork.inRoom && PhotonNetwork.FindPlayer(ID) == this) PhotonNetwork.SendToRelay("playerProps", ID, props);
        PhotonNetwork.Callback("OnPhotonPlayerPropertiesChanged", (object)new object[] { this, props });
    }

    public override string ToString()
    {
        return string.Format("#{0:00}{1}", ID, IsMasterClient ? "(master)" : "");
    }
}

/// <summary>The room this client is in (PhotonNetwork.room).</summary>
public class Room
{
    bool isOpen, isVisible;

    internal Room(string name, bool open, bool visible, Hashtable props)
    {
        Name = name;
        isOpen = open;
        isVisible = visible;
        CustomProperties = props ?? new Hashtable();
    }

    public string Name { get; private set; }
    public int PlayerCount { get { return PhotonNetwork.playerList.Length; } }
    public Hashtable CustomProperties { get; private set; }

    /// <summary>A closed room can't be joined.</summary>
    public bool open
    {
        get { return isOpen; }
        set { if (isOpen == value) return; isOpen = value; SendFlags(); }
    }

    /// <summary>An invisible room isn't found by JoinRandomRoom.</summary>
    public bool visible
    {
        get { return isVisible; }
        set { if (isVisible == value) return; isVisible = value; SendFlags(); }
    }

    internal void SetFlags(bool open, bool visible) { isOpen = open; isVisible = visible; }

    void SendFlags()
    {
        if (PhotonNetwork.room == this) PhotonNetwork.SendToRelay("roomFlags", isOpen, isVisible);
    }

    /// <summary>Merges the values into the room's properties (null deletes a key) and syncs them;
    /// OnPhotonCustomRoomPropertiesChanged is raised here at once and on the others when they
    /// receive it.</summary>
    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        if (propertiesToSet == null) return;
        Hashtable props = PhotonNetwork.StringKeysOnly(propertiesToSet);
        PhotonNetwork.Merge(CustomProperties, props);
        if (PhotonNetwork.room == this) PhotonNetwork.SendToRelay("roomProps", props);
        PhotonNetwork.Callback("OnPhotonCustomRoomPropertiesChanged", props);
    }
}

public class RoomOptions
{
    /// <summary>0 means no limit.</summary>
    public byte MaxPlayers;
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}

public enum PhotonTargets { All = 0, MasterClient = 2, AllBuffered = 3, OthersBuffered = 4 }

public enum DisconnectCause
{
    /// <summary>The relay could not be reached (no internet, or nothing listening).</summary>
    ExceptionOnConnect = 1023,
    /// <summary>The internet went away while connected.</summary>
    DisconnectByClientTimeout = 1040,
    /// <summary>The relay closed the connection (its process ended).</summary>
    InternalReceiveException = 1039,
}

/// <summary>Marks a method that PhotonView.RPC may call by name.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

/// <summary>The values one observed component writes (owner) or reads (others) in OnPhotonSerializeView.</summary>
public class PhotonStream
{
    readonly bool writing;
    readonly List<object> data;
    int readIndex;

    internal PhotonStream(bool write, object[] incoming)
    {
        writing = write;
        data = incoming == null ? new List<object>() : new List<object>(incoming);
    }

    public bool isWriting { get { return writing; } }
    internal int Count { get { return data.Count; } }
    internal object[] ToArray() { return data.ToArray(); }

    public void SendNext(object obj)
    {
        if (!writing) { UnityEngine.Debug.LogError("Error: you cannot write/send to a stream that is in read mode!"); return; }
        data.Add(obj);
    }

    public object ReceiveNext()
    {
        if (writing) { UnityEngine.Debug.LogError("Error: you cannot read this stream that you are writing!"); return null; }
        return readIndex < data.Count ? data[readIndex++] : null;
    }
}

/// <summary>When an RPC or serialization was sent (relay time, PhotonNetwork.time).</summary>
public struct PhotonMessageInfo
{
    readonly double time;

    internal PhotonMessageInfo(double timestamp)
    {
        time = timestamp;
    }

    public double timestamp { get { return time; } }
}

public class AuthenticationValues
{
    public AuthenticationValues(string userId) { UserId = userId; }
    public string UserId { get; set; }
}

/// <summary>The PhotonServerSettings asset.</summary>
public class ServerSettings
{
    /// <summary>The Photon Chat app id (any value is accepted by the stand-in chat service).</summary>
    public string ChatAppID = "";
}

public static class SceneManagerHelper
{
    public static string ActiveSceneName { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }
    public static int ActiveSceneBuildIndex { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex; } }
}
