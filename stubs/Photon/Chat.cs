// Stand-in for Photon Chat (ExitGames.Client.Photon.Chat, the client shipped with PUN classic): a
// chat service inside this process. Users and channels are kept per app id and app version; every
// answer and message reaches a ChatClient's listener during one of its later Service() calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ExitGames.Client.Photon.Chat
{
    public interface IChatClientListener
    {
        void DebugReturn(DebugLevel level, string message);
        void OnDisconnected();
        void OnConnected();
        void OnChatStateChange(ChatState state);
        void OnGetMessages(string channelName, string[] senders, object[] messages);
        void OnPrivateMessage(string sender, object message, string channelName);
        void OnSubscribed(string[] channels, bool[] results);
        void OnUnsubscribed(string[] channels);
    }

    /// <summary>
    /// Photon Chat's ChatState also has name-server and authentication states, such as
    /// ConnectingToNameServer and Authenticating, that a client passes through before
    /// ConnectingToFrontEnd. This stub has none of them, so Connect() goes straight to
    /// ConnectingToFrontEnd.
    /// </summary>
    public enum ChatState { Uninitialized, ConnectingToFrontEnd, ConnectedToFrontEnd, Disconnecting, Disconnected }

    /// <summary>
    /// Photon Chat's ChatDisconnectCause lists many more causes, such as server timeouts and
    /// authentication failures. This stub only ever sets these three.
    /// </summary>
    public enum ChatDisconnectCause
    {
        None,
        /// <summary>No internet when connecting.</summary>
        ExceptionOnConnect,
        /// <summary>The internet went away while connected.</summary>
        TimeoutDisconnect,
    }

    public static class ChatUserStatus
    {
        /// <summary>
        /// Photon Chat also defines Offline, Invisible, Away, DND, LFG and Playing. This stub
        /// defines only Online.
        /// </summary>
        public const int Online = 2;
    }

    /// <summary>A channel's messages as this client received them (read only for the game).</summary>
    public class ChatChannel
    {
        /// <summary>
        /// Photon Chat's ChatChannel also keeps the channel's Name, a Senders list parallel to
        /// Messages, and a MessageLimit that trims old entries. This stub keeps only the message
        /// list, and that list grows without limit.
        /// </summary>
        public readonly List<object> Messages = new List<object>();
    }

    public class ChatClient
    {
        readonly IChatClientListener listener;
        readonly Queue<Action> pending = new Queue<Action>();
        readonly Dictionary<string, ChatChannel> publicChannels = new Dictionary<string, ChatChannel>();
        readonly Dictionary<string, ChatChannel> privateChannels = new Dictionary<string, ChatChannel>();
        internal string UserId, Scope;

        public ChatClient(IChatClientListener listener)
        {
            this.listener = listener;
            ChatService.Hook();
        }

        public ChatState State { get; private set; }
        public ChatDisconnectCause DisconnectedCause { get; private set; }
        public bool CanChat { get { return State == ChatState.ConnectedToFrontEnd; } }

        /// <summary>Starts connecting; OnConnected follows in a later Service() (OnDisconnected when
        /// there is no internet). Without a UserId the service gives one.</summary>
        public bool Connect(string appId, string appVersion, AuthenticationValues authValues)
        {
            if (State == ChatState.ConnectingToFrontEnd || State == ChatState.ConnectedToFrontEnd)
            {
                listener.DebugReturn(DebugLevel.WARNING, "Connect() called while already connected or connecting.");
                return false;
            }
            UserId = authValues != null && !string.IsNullOrEmpty(authValues.UserId) ? authValues.UserId : Guid.NewGuid().ToString();
            Scope = appId + "/" + appVersion;
            DisconnectedCause = ChatDisconnectCause.None;
            pending.Clear();
            State = ChatState.ConnectingToFrontEnd;
            pending.Enqueue(() =>
            {
                if (State != ChatState.ConnectingToFrontEnd) return;
                listener.OnChatStateChange(State);
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    Lost(ChatDisconnectCause.ExceptionOnConnect);
                    return;
                }
                ChatService.Add(this);
                SetState(ChatState.ConnectedToFrontEnd);
                listener.OnConnected();
            });
            return true;
        }

        /// <summary>Delivers what arrived since the last call (answers, messages, state changes).</summary>
        public void Service()
        {
            if (CanChat && Application.internetReachability == NetworkReachability.NotReachable)
                Lost(ChatDisconnectCause.TimeoutDisconnect);
            for (int n = pending.Count; n > 0 && pending.Count > 0; n--) pending.Dequeue()();
        }

        public void Disconnect()
        {
            if (State == ChatState.Uninitialized || State == ChatState.Disconnected || State == ChatState.Disconnecting) return;
            ChatService.Remove(this);
            pending.Clear();
            DisconnectedCause = ChatDisconnectCause.None;
            State = ChatState.Disconnecting;
            pending.Enqueue(() =>
            {
                SetState(ChatState.Disconnected);
                listener.OnDisconnected();
            });
        }

        /// <summary>OnSubscribed on a later Service(); the channel's earlier messages are not sent.</summary>
        public bool Subscribe(string[] channels)
        {
            if (!CanChat) return Error("Subscribe called while not connected to front end server.");
            if (channels == null || channels.Length == 0) return Error("Subscribe can't be called for empty or null channels-list.");
            var names = (string[])channels.Clone();
            pending.Enqueue(() =>
            {
                if (!CanChat) return;
                var results = new bool[names.Length];
                for (int i = 0; i < names.Length; i++)
                {
                    ChatService.Subscribe(this, names[i]);
                    if (!publicChannels.ContainsKey(names[i])) publicChannels[names[i]] = new ChatChannel();
                    results[i] = true;
                }
                listener.OnSubscribed(names, results);
            });
            return true;
        }

        public bool Unsubscribe(string[] channels)
        {
            if (!CanChat) return Error("Unsubscribe called while not connected to front end server.");
            if (channels == null || channels.Length == 0) return Error("Unsubscribe can't be called for empty or null channels-list.");
            var names = (string[])channels.Clone();
            pending.Enqueue(() =>
            {
                if (!CanChat) return;
                foreach (string name in names)
                {
                    ChatService.Unsubscribe(this, name);
                    publicChannels.Remove(name);
                }
                listener.OnUnsubscribed(names);
            });
            return true;
        }

        /// <summary>Sends to every subscriber of the channel (this client too): OnGetMessages on their
        /// next Service(). The channel must be subscribed.</summary>
        public bool PublishMessage(string channelName, object message)
        {
            if (!CanChat) return Error("PublishMessage called while not connected to front end server.");
            if (string.IsNullOrEmpty(channelName) || message == null) return Error("PublishMessage parameters must be non-null and not empty.");
            if (!ChatService.Publish(this, channelName, message))
                pending.Enqueue(() => listener.DebugReturn(DebugLevel.ERROR, "PublishMessage failed: not subscribed to channel " + channelName));
            return true;
        }

        /// <summary>Sends to the user (if online in this app) and a copy to this client:
        /// OnPrivateMessage(sender, message, "thisUser:otherUser") on their next Service().</summary>
        public bool SendPrivateMessage(string target, object message)
        {
            if (!CanChat) return Error("SendPrivateMessage called while not connected to front end server.");
            if (string.IsNullOrEmpty(target) || message == null) return Error("SendPrivateMessage parameters must be non-null and not empty.");
            ChatService.SendPrivate(this, target, message);
            return true;
        }

        /// <summary>Sets this user's status (ChatUserStatus) and message. Only users who added this one as
        /// a friend would be told; the game adds no friends, so the stand-in keeps neither.</summary>
        public bool SetOnlineStatus(int status, object message = null)
        {
            if (!CanChat) return Error("SetOnlineStatus called while not connected to front end server.");
            return true;
        }

        public bool TryGetChannel(string channelName, out ChatChannel channel)
        {
            return publicChannels.TryGetValue(channelName, out channel) || privateChannels.TryGetValue(channelName, out channel);
        }

        bool Error(string message)
        {
            listener.DebugReturn(DebugLevel.ERROR, message);
            return false;
        }

        void SetState(ChatState state)
        {
            State = state;
            listener.OnChatStateChange(state);
        }

        void Lost(ChatDisconnectCause cause)
        {
            ChatService.Remove(this);
            pending.Clear();
            DisconnectedCause = cause;
            SetState(ChatState.Disconnected);
            listener.OnDisconnected();
        }

        internal void Deliver(Action action) { pending.Enqueue(action); }

        internal void Receive(string channelName, string[] senders, object[] messages)
        {
            ChatChannel channel;
            if (!publicChannels.TryGetValue(channelName, out channel)) return;
            channel.Messages.AddRange(messages);
            listener.OnGetMessages(channelName, senders, messages);
        }

        internal void ReceivePrivate(string sender, object message, string channelName)
        {
            ChatChannel channel;
            if (!privateChannels.TryGetValue(channelName, out channel)) privateChannels[channelName] = channel = new ChatChannel();
            channel.Messages.Add(message);
            listener.OnPrivateMessage(sender, message, channelName);
        }

        /// <summary>EngineLoop.Reset: the service is gone; no callbacks.</summary>
        internal void Forget()
        {
            pending.Clear();
            State = ChatState.Disconnected;
        }
    }

    /// <summary>The chat server of this process: online clients and channel subscribers.</summary>
    internal static class ChatService
    {
        static readonly List<ChatClient> online = new List<ChatClient>();
        static readonly Dictionary<string, List<ChatClient>> subscribers = new Dictionary<string, List<ChatClient>>();

        public static void Hook()
        {
            EngineLoop.Resetting -= Reset;
            EngineLoop.Resetting += Reset;
        }

        static void Reset()
        {
            foreach (ChatClient c in online) c.Forget();
            online.Clear();
            subscribers.Clear();
        }

        static string Key(string scope, string channel) { return scope + "#" + channel; }

        public static void Add(ChatClient c) { if (!online.Contains(c)) online.Add(c); }

        public static void Remove(ChatClient c)
        {
            online.Remove(c);
            foreach (List<ChatClient> list in subscribers.Values) list.Remove(c);
        }

        public static void Subscribe(ChatClient c, string channel)
        {
            List<ChatClient> list;
            if (!subscribers.TryGetValue(Key(c.Scope, channel), out list)) subscribers[Key(c.Scope, channel)] = list = new List<ChatClient>();
            if (!list.Contains(c)) list.Add(c);
        }

        public static void Unsubscribe(ChatClient c, string channel)
        {
            List<ChatClient> list;
            if (subscribers.TryGetValue(Key(c.Scope, channel), out list)) list.Remove(c);
        }

        public static bool Publish(ChatClient from, string channel, object message)
        {
            List<ChatClient> list;
            if (!subscribers.TryGetValue(Key(from.Scope, channel), out list) || !list.Contains(from)) return false;
            string sender = from.UserId;
            foreach (ChatClient c in list.ToArray())
            {
                ChatClient to = c;
                to.Deliver(() => to.Receive(channel, new[] { sender }, new[] { message }));
            }
            return true;
        }

        public static void SendPrivate(ChatClient from, string target, object message)
        {
            string sender = from.UserId;
            from.Deliver(() => from.ReceivePrivate(sender, message, sender + ":" + target));
            foreach (ChatClient c in online.ToArray())
            {
                if (c == from || c.Scope != from.Scope || c.UserId != target) continue;
                ChatClient to = c;
                to.Deliver(() => to.ReceivePrivate(sender, message, target + ":" + sender));
            }
        }
    }
}
