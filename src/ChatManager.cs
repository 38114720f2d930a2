/*
 * Connects the player to Photon Chat once the PlayFab authenticator reports an ID, then services
 * the chat client every frame and reacts to its callbacks. Awake creates the single client with
 * this object as listener and publishes itself as Instance. Update waits for the login flag, reads
 * the display name from PlayerPrefs and calls Connect only once, guarded by isActive. The connect
 * callback subscribes to "global" and sets the user online, and the subscribe callback then posts
 * a greeting to each joined channel. Disconnect is sent both on destroy and on application quit.
 */
using ExitGames.Client.Photon.Chat;
using ExitGames.Client.Photon;
using UnityEngine;
using GorillaAPI;
using System;

public class ChatManager : MonoBehaviour, IChatClientListener
{
    /// <summary>
    /// Joined with the active scene build index to form the app version passed to Connect, e.g.
    /// Version 1 in scene 3 gives "1.3".
    /// </summary>
    public byte Version = 1;

    /// <summary>
    /// Set in Awake; if a second instance wakes it overwrites this reference.
    /// </summary>
    public static ChatManager Instance;
    public string UserName { get; set; }

    [Header("Hesabi Baglamak icin")]
    public PlayFabAuthenticator playFabAuthenticator;
    /// <summary>
    /// Latch that stops Update from calling Connect again on later frames once login is known.
    /// </summary>
    bool isActive = false;

    public ExitGames.Client.Photon.Chat.ChatClient chatClient;
    string roomChannelName;
    bool isConnectedChat = false;

    private void Awake()
    {
        Instance = this;
        // Keeps this object, and with it the chat connection, alive across scene loads.
        DontDestroyOnLoad(gameObject);
        chatClient = new ChatClient(this);
        // Lets Update, and so Service, keep running while the application is not focused.
        Application.runInBackground = true;
    }
    void Update()
    {
        if (chatClient == null)
        {
            return;
        }

        if (playFabAuthenticator.isHavePlayfabID && !isActive)
        {
            isActive = true;
            UserName = PlayerPrefs.GetString("DisplayName");
            Connect();
        }

        chatClient.Service(); // make sure to call this regularly! it limits effort internally, so calling often is ok!
    }

    public void OnDestroy()
    {
        if (chatClient != null)
        {
            chatClient.Disconnect();
        }
    }

    public void OnApplicationQuit()
    {
        if (chatClient != null)
        {
            chatClient.Disconnect();
        }
    }

    public void Connect()
    {
        // UserName must already be filled, which Update does just before calling this.
        this.chatClient.Connect(PhotonNetwork.PhotonServerSettings.ChatAppID, Version + "." + SceneManagerHelper.ActiveSceneBuildIndex, new AuthenticationValues(UserName));
        Debug.Log("*****Connecting as: " + UserName);
    }

    private void JoinRoomChannel()
    {
        // The channel name is "room" followed by the hash of the current Photon room name, so
        // PhotonNetwork.room must be non-null here.
        this.roomChannelName = "room" + PhotonNetwork.room.Name.GetHashCode();
        this.chatClient.Subscribe(new string[] { this.roomChannelName });
    }

    private void LeaveRoomChannel()
    {
        // Skips the unsubscribe when no room channel has been joined; the stored name is not
        // cleared afterwards.
        if (!string.IsNullOrEmpty(this.roomChannelName))
        {
            this.chatClient.Unsubscribe(new string[] { this.roomChannelName });
        }
    }

    public void SetOnlineStatus(int status, string message)
    {
        this.chatClient.SetOnlineStatus(status, message);    // You can set your online state (without a mesage).
    }

    private void SendMessage(string text, string channel, bool isPrivateMessage)
    {
        // Only the exact empty string is rejected; null and whitespace text reach the client.
        if (text == "")
            return;

        // When private, channel holds the target user rather than a channel name.
        if (isPrivateMessage)
        {
            this.chatClient.SendPrivateMessage(channel, text);
        }
        else
        {
            this.chatClient.PublishMessage(channel, text);
        }
    }


    public void ShowChannel(string channelName)
    {
        if (string.IsNullOrEmpty(channelName))
        {
            return;
        }

        ChatChannel channel = null;
        // Looks only among channels the client has already subscribed to; a miss is logged, a hit
        // does nothing further.
        bool found = this.chatClient.TryGetChannel(channelName, out channel);
        if (!found)
        {
            Debug.Log("ShowChannel failed to find channel: " + channelName);
            return;
        }
    }


    #region IChatClientListener

    public void DebugReturn(DebugLevel level, string message)
    {
        if (level == DebugLevel.ERROR)
        {
            Debug.LogError("CHATMANAGER ->" + message);
        }
        else if (level == DebugLevel.WARNING)
        {
            Debug.LogWarning(message);
        }
        else
        {
            Debug.Log(message);
        }
    }

    public void OnChatStateChange(ChatState state)
    {
        // use OnConnected() and OnDisconnected()
    }

    public void OnConnected()
    {
        Debug.Log("*****CHAT MANAGER -> OnConnected");

        isConnectedChat = true;

        // Subscribing leads to OnSubscribed, which publishes the greeting.
        this.chatClient.Subscribe(new string[] { "global" });
        this.chatClient.SetOnlineStatus(ChatUserStatus.Online); // You can set your online state (without a mesage).
    }

    public void OnDisconnected()
    {
        Debug.Log("****CHAT DISCONNECTED: " + chatClient.DisconnectedCause);
    }

    public void OnGetMessages(string channelName, string[] senders, object[] messages)
    {
        for (int i = 0; i < senders.Length; i++)
        {
        }
    }

    public void OnPrivateMessage(string sender, object message, string channelName)
    {
    }

    public void OnStatusUpdate(string user, int status, bool gotMessage, object message)
    {
    }

    public void OnSubscribed(string[] channels, bool[] results)
    {

        // The greeting goes to every channel in the list without checking its entry in results.
        foreach (string channel in channels)
        {
            this.chatClient.PublishMessage(channel, string.Format("says 'hi' from {0}", UserName)); // you don't HAVE to send a msg on join but you could.
        }
        Debug.Log(string.Format("OnSubscribed: {0}", string.Join(", ", channels)));
        // Indexes channels[0], so this callback expects at least one channel.
        this.ShowChannel(channels[0]);  // show the new channel and hide any other
    }

    public void OnUnsubscribed(string[] channels)
    {
    }

    #endregion
}
