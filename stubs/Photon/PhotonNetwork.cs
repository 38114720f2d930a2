// Stand-in for Photon PUN classic (1.8x/1.9x): PhotonNetwork — connection, matchmaking, rooms,
// RPCs, network instantiation and serialization — against the relay in Relay.cs. Received events
// are queued by the socket thread and handled on the main thread when UnityEngine.EngineLoop raises
// FrameStarted; PUN callbacks go to every MonoBehaviour that declares them (EngineLoop.SendToAll).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ExceptionServices;
using ExitGames.Client.Photon;
using PhotonStandIn;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using Object = UnityEngine.Object;

public static class PhotonNetwork
{
    /// <summary>View ids are owner actor number * MAX_VIEW_IDS + a per-owner number.</summary>
    public const int MAX_VIEW_IDS = 1000;

    enum State { Disconnected, Connecting, OnMaster, Joining, Joined, Leaving }

    /// <summary>
    /// Nothing in this stub reads these settings. PUN takes the app id, region and server address
    /// from them when connecting.
    /// </summary>
    public static ServerSettings PhotonServerSettings = new ServerSettings();
    /// <summary>True: after connecting (or leaving a room) OnJoinedLobby is raised; false: OnConnectedToMaster.</summary>
    public static bool autoJoinLobby = true;

    /// <summary>
    /// Serialization runs at a fixed ten sends per second. This stub has no sendRate or
    /// sendRateOnSerialize to change that rate, unlike PUN, where both can be set (defaults 20 and
    /// 10).
    /// </summary>
    const float SerializeInterval = 0.1f;
    static readonly ConcurrentQueue<object> inbox = new ConcurrentQueue<object>();
    static readonly SortedDictionary<int, PhotonPlayer> players = new SortedDictionary<int, PhotonPlayer>();
    static readonly Dictionary<int, PhotonView> views = new Dictionary<int, PhotonView>();
    static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
    static readonly Stopwatch localClock = Stopwatch.StartNew();
    static State state;
    static RelayConnection connection;
    static PhotonPlayer localPlayer = new PhotonPlayer(-1);
    static Room currentRoom;
    static int masterId, playersOnServer, lastSubId, lastSceneId;
    static double clockOffset;
    static float lastSerializeTime = float.NegativeInfinity;

    public static PhotonPlayer player { get { return localPlayer; } }
    public static Room room { get { return currentRoom; } }
    public static bool connected { get { return state >= State.OnMaster; } }
    /// <summary>Connected and not busy joining or leaving a room.</summary>
    public static bool connectedAndReady { get { return state == State.OnMaster || state == State.Joined; } }
    public static bool inRoom { get { return state == State.Joined; } }
    public static bool isMasterClient { get { return inRoom && masterId == localPlayer.ID; } }
    /// <summary>Clients connected to the relay.</summary>
    public static int countOfPlayers { get { return connected ? playersOnServer : 0; } }
    /// <summary>Seconds on the relay's clock (the same for every client of the relay).</summary>
    public static double time { get { return localClock.Elapsed.TotalSeconds + clockOffset; } }

    /// <summary>The players in the current room (this client included), by actor number.</summary>
    public static PhotonPlayer[] playerList
    {
        get { return currentRoom == null ? new PhotonPlayer[0] : new List<PhotonPlayer>(players.Values).ToArray(); }
    }

    internal static int MasterClientId { get { return masterId; } }

    // ---------------------------------------------------------------- connection and matchmaking

    /// <summary>Connects to the relay on 127.0.0.1 (port: env var PHOTON_RELAY_PORT, default 5056),
    /// starting its process if none is listening. The answer comes on a later frame:
    /// OnConnectedToPhoton then OnJoinedLobby (autoJoinLobby) or OnConnectedToMaster; without internet
    /// OnFailedToConnectToPhoton then OnDisconnectedFromPhoton. Rooms are matched by gameVersion.</summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        Hook();
        if (state != State.Disconnected)
        {
            Debug.LogWarning("ConnectUsingSettings() failed. Can only connect while in state 'Disconnected'. Current state: " + state);
            return false;
        }
        state = State.Connecting;
        if (Application.internetReachability != NetworkReachability.NotReachable) connection = RelayConnection.Open(inbox);
        if (connection == null)
        {
            state = State.Disconnected;
            Later(() =>
            {
                Callback("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect);
                Callback("OnDisconnectedFromPhoton");
            });
            return true;
        }
        connection.Send(new object[] { "hello", gameVersion ?? "" });
        return true;
    }

    public static void Disconnect()
    {
        if (state == State.Disconnected) return;
        CloseConnection();
        bool wasInRoom = LeftRoomCleanup();
        Later(() =>
        {
            if (wasInRoom) Callback("OnLeftRoom");
            Callback("OnDisconnectedFromPhoton");
        });
    }

    /// <summary>Joins an open, visible room of this game version with a free seat
    /// (OnJoinedRoom), else OnPhotonRandomJoinFailed(object[] { short code, string message }).</summary>
    public static bool JoinRandomRoom()
    {
        // Only the parameterless form exists here. PUN's overloads that filter by expected custom
        // room properties or by maximum players are absent.
        if (!ReadyForMatchmaking("JoinRandomRoom")) return false;
        SendToRelay("joinRandom", localPlayer.CustomProperties);
        return true;
    }

    /// <summary>Creates and joins a room (OnCreatedRoom, OnJoinedRoom); a null name gets a unique one.
    /// A name already taken gives OnPhotonCreateRoomFailed.</summary>
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!ReadyForMatchmaking("CreateRoom")) return false;
        RoomOptions options = roomOptions ?? new RoomOptions();
        // Only MaxPlayers from the options reaches the relay. PUN sends the rest of the room
        // options with the create operation, but this stub ignores typedLobby and every other
        // RoomOptions member, such as custom room properties, lobby properties, visibility,
        // openness and player time to live.
        SendToRelay("create", roomName, (int)options.MaxPlayers, localPlayer.CustomProperties);
        return true;
    }

    /// <summary>Leaves the room: OnLeftRoom, then OnJoinedLobby/OnConnectedToMaster. The objects this
    /// client had from PhotonNetwork.Instantiate(SceneObject) are destroyed here; the others destroy
    /// the leaver's objects and, if it was the master client, switch the master.</summary>
    public static bool LeaveRoom(bool becomeInactive = true)
    {
        if (state != State.Joined)
        {
            Debug.LogWarning("PhotonNetwork.LeaveRoom() failed: not in a room. State: " + state);
            return false;
        }
        // becomeInactive is ignored here. In PUN it can keep the player inactive in the room when
        // the room has a player time to live.
        state = State.Leaving;
        SendToRelay("leave");
        return true;
    }

    static bool ReadyForMatchmaking(string what)
    {
        if (state == State.OnMaster)
        {
            state = State.Joining;
            return true;
        }
        Debug.LogError(what + " failed. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnJoinedLobby or OnConnectedToMaster. State: " + state);
        return false;
    }

    // ---------------------------------------------------------------- instantiation

    /// <summary>Instantiates the Resources prefab here and on the others (and on later joiners) with
    /// the same view ids, owned by this player.</summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        if (!inRoom)
        {
            Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room. Current state: " + state);
            return null;
        }
        // The interest group argument is ignored, and no instantiation data can be passed. PUN
        // stores both on the new object's views.
        return NetworkInstantiate(prefabName, position, rotation, localPlayer.ID);
    }

    /// <summary>Master client only: a networked object that belongs to the room (it stays when its
    /// creator leaves; the master client controls it).</summary>
    public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
    {
        if (!inRoom)
        {
            Debug.LogError("Failed to InstantiateSceneObject prefab: " + prefabName + ". Client should be in a room. Current state: " + state);
            return null;
        }
        if (!isMasterClient)
        {
            Debug.LogError("Failed to InstantiateSceneObject prefab: " + prefabName + ". Client is not the MasterClient in this room.");
            return null;
        }
        // group and data are dropped here. In PUN, data becomes photonView.instantiationData on
        // every client, and group sets the views' interest group.
        return NetworkInstantiate(prefabName, position, rotation, 0);
    }

    static GameObject NetworkInstantiate(string prefabName, Vector3 position, Quaternion rotation, int ownerId)
    {
        GameObject prefab = LoadPrefab(prefabName);
        if (prefab == null) return null;
        var ids = new int[prefab.GetComponentsInChildren<PhotonView>(true).Length];
        for (int i = 0; i < ids.Length; i++) ids[i] = AllocateViewId(ownerId);
        SendToRelay("instantiate", prefabName, position, rotation, ids, ownerId);
        return DoInstantiate(prefab, position, rotation, ids, ownerId);
    }

    static GameObject LoadPrefab(string prefabName)
    {
        var prefab = Resources.Load(prefabName) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("PhotonNetwork error: Could not Instantiate the prefab [" + prefabName + "]. Please verify you have this gameobject in a Resources folder.");
            return null;
        }
        if (prefab.GetComponentsInChildren<PhotonView>(true).Length == 0)
        {
            Debug.LogError("PhotonNetwork.Instantiate() can only instantiate objects with a PhotonView component. This prefab does not have one: " + prefabName);
            return null;
        }
        return prefab;
    }

    static int AllocateViewId(int ownerId)
    {
        for (int i = 1; i < MAX_VIEW_IDS; i++)
        {
            if (ownerId == 0)
            {
                int id = (lastSceneId + i) % MAX_VIEW_IDS;
                if (id != 0 && FindView(id) == null) { lastSceneId = id; return id; }
            }
            else
            {
                int sub = (lastSubId + i) % MAX_VIEW_IDS;
                int id = ownerId * MAX_VIEW_IDS + sub;
                if (sub != 0 && FindView(id) == null) { lastSubId = sub; return id; }
            }
        }
        throw new InvalidOperationException("AllocateViewID() failed. All view ids of owner " + ownerId + " are in use.");
    }

    /// <summary>The ids and owner are put on the prefab's views for the copy, so that the clone's
    /// Awake already sees them (isMine, owner), then taken off the prefab again.</summary>
    static GameObject DoInstantiate(GameObject prefab, Vector3 position, Quaternion rotation, int[] ids, int ownerId)
    {
        PhotonView[] prefabViews = prefab.GetComponentsInChildren<PhotonView>(true);
        for (int i = 0; i < prefabViews.Length && i < ids.Length; i++)
        {
            prefabViews[i].viewIdField = ids[i];
            prefabViews[i].ownerId = ownerId;
        }
        GameObject go;
        try { go = Object.Instantiate(prefab, position, rotation) as GameObject; }
        finally
        {
            foreach (PhotonView v in prefabViews) { v.viewIdField = 0; v.ownerId = 0; }
        }
        PhotonView[] goViews = go.GetComponentsInChildren<PhotonView>(true);
        for (int i = 0; i < goViews.Length && i < ids.Length; i++)
        {
            goViews[i].viewIdField = ids[i];
            goViews[i].ownerId = ownerId;
            goViews[i].isRuntimeInstantiated = true;
            RegisterView(goViews[i]);
        }
        return go;
    }

    /// <summary>Destroys a networked object here and on the others, and drops its buffered
    /// instantiation and RPCs. Only its owner (or the master client for room objects) may.</summary>
    public static void Destroy(GameObject targetGo)
    {
        if (targetGo == null)
        {
            Debug.LogError("Destroy(targetGo) failed, cause targetGo is null.");
            return;
        }
        PhotonView[] targetViews = targetGo.GetComponentsInChildren<PhotonView>(true);
        if (targetViews.Length == 0 || !targetViews[0].isRuntimeInstantiated)
        {
            Debug.LogError("Failed to 'network-remove' GameObject because it has no PhotonView or was not instantiated over the network: " + targetGo.name);
            return;
        }
        if (inRoom)
        {
            if (!targetViews[0].isMine)
            {
                Debug.LogError("Failed to 'network-remove' GameObject. Client is neither owner nor masterClient taking over for owner who left: " + targetViews[0]);
                return;
            }
            var ids = new int[targetViews.Length];
            for (int i = 0; i < ids.Length; i++) ids[i] = targetViews[i].viewID;
            SendToRelay("destroy", ids);
        }
        foreach (PhotonView v in targetViews) UnregisterView(v);
        Object.Destroy(targetGo);
    }

    // ---------------------------------------------------------------- views and RPCs

    internal static void RegisterView(PhotonView view)
    {
        if (view.viewID == 0) return;
        PhotonView old = FindView(view.viewID);
        if (old != null && !ReferenceEquals(old, view))
            Debug.LogError("PhotonView ID duplicate found: " + view.viewID + ". New: " + view + " old: " + old + ". Maybe one wasn't destroyed on scene load?!");
        views[view.viewID] = view;
    }

    internal static void UnregisterView(PhotonView view)
    {
        PhotonView current;
        if (views.TryGetValue(view.viewIdField, out current) && ReferenceEquals(current, view)) views.Remove(view.viewIdField);
    }

    static PhotonView FindView(int viewId)
    {
        PhotonView view;
        return views.TryGetValue(viewId, out view) && view != null ? view : null;
    }

    internal static PhotonPlayer FindPlayer(int id)
    {
        PhotonPlayer p;
        return currentRoom != null && players.TryGetValue(id, out p) ? p : null;
    }

    internal static void RPC(PhotonView view, string methodName, PhotonTargets target, object[] parameters)
    {
        if (!connected)
        {
            Debug.LogError("Cannot send messages when not connected. Either connect to Photon OR use offline mode! (RPC " + methodName + ")");
            return;
        }
        if (!inRoom)
        {
            Debug.LogWarning("RPCs can only be sent in rooms. Call of \"" + methodName + "\" gets executed locally only, if at all.");
            return;
        }
        if (view.viewID == 0)
        {
            Debug.LogError("Illegal view ID 0 for RPC " + methodName + " on " + view.gameObject.name + ". Use PhotonNetwork.Instantiate or set a scene view id.");
            return;
        }
        object[] args = parameters ?? new object[0];
        bool here = target == PhotonTargets.All || target == PhotonTargets.AllBuffered || (target == PhotonTargets.MasterClient && isMasterClient);
        bool buffered = target == PhotonTargets.AllBuffered || target == PhotonTargets.OthersBuffered;
        if (target != PhotonTargets.MasterClient || !isMasterClient)
            SendToRelay("rpc", view.viewID, methodName, args, target == PhotonTargets.MasterClient, buffered);
        if (here) ExecuteRpc(view, methodName, args, time, true);
    }

    /// <summary>Calls every [PunRPC] method of that name whose parameters fit, on all MonoBehaviours of
    /// the view's GameObject (a trailing PhotonMessageInfo parameter is filled in; an IEnumerator
    /// result is started as a coroutine).</summary>
    static void ExecuteRpc(PhotonView view, string methodName, object[] args, double timestamp, bool local)
    {
        bool found = false;
        foreach (MonoBehaviour component in view.GetComponents<MonoBehaviour>())
        {
            if (component == null) continue;
            foreach (MethodInfo method in Methods(component.GetType(), methodName, true))
            {
                ParameterInfo[] ps = method.GetParameters();
                object[] callArgs = args;
                if (ps.Length == args.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(PhotonMessageInfo))
                {
                    callArgs = new object[args.Length + 1];
                    args.CopyTo(callArgs, 0);
                    callArgs[args.Length] = new PhotonMessageInfo(timestamp);
                }
                if (!Fits(ps, callArgs)) continue;
                found = true;
                object result;
                try { result = method.Invoke(component, callArgs); }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    if (local) ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    Debug.LogError("Exception in RPC " + methodName + " on " + view + ": " + e.InnerException);
                    continue;
                }
                if (result is IEnumerator) component.StartCoroutine((IEnumerator)result);
            }
        }
        if (!found)
            Debug.LogError("PhotonView with ID " + view.viewID + " has no method \"" + methodName + "\" marked with the [PunRPC] property that takes " + args.Length + " argument(s).");
    }

    static bool Fits(ParameterInfo[] ps, object[] args)
    {
        if (ps.Length != args.Length) return false;
        for (int i = 0; i < ps.Length; i++)
        {
            Type type = ps[i].ParameterType;
            if (args[i] == null ? type.IsValueType && Nullable.GetUnderlyingType(type) == null : !type.IsInstanceOfType(args[i]))
                return false;
        }
        return true;
    }

    /// <summary>Instance methods of that name declared on the type or its bases (any visibility).</summary>
    static MethodInfo[] Methods(Type type, string name, bool rpcOnly)
    {
        string key = type.AssemblyQualifiedName + "|" + name + "|" + rpcOnly;
        MethodInfo[] found;
        if (methodCache.TryGetValue(key, out found)) return found;
        var list = new List<MethodInfo>();
        for (Type t = type; t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (m.Name == name && (!rpcOnly || m.IsDefined(typeof(PunRPC), true))
                    && !list.Exists(known => known.GetBaseDefinition() == m.GetBaseDefinition()))
                    list.Add(m);
        found = list.ToArray();
        methodCache[key] = found;
        return found;
    }

    static void CallSerializeView(Component observed, PhotonStream stream, PhotonMessageInfo info)
    {
        if (observed == null) return;
        foreach (MethodInfo method in Methods(observed.GetType(), "OnPhotonSerializeView", false))
        {
            if (method.GetParameters().Length != 2) continue;
            try { method.Invoke(observed, new object[] { stream, info }); }
            catch (TargetInvocationException e) { Debug.LogError("Exception in OnPhotonSerializeView of " + observed.GetType().Name + ": " + e.InnerException); }
            return;
        }
    }

    /// <summary>Every SerializeInterval seconds: the observed components of this client's active views
    /// write their state, which the others read.</summary>
    static void SerializeViews()
    {
        if (!inRoom || players.Count < 2) return;
        float now = Time.unscaledTime;
        // Each active view this client owns that has observed components is written on every tick,
        // whatever its synchronization setting. PUN skips views whose synchronization is Off, and
        // for unreliable-on-change it skips views whose data has not changed.
        if (now >= lastSerializeTime && now - lastSerializeTime < SerializeInterval) return;
        lastSerializeTime = now;
        foreach (PhotonView view in new List<PhotonView>(views.Values))
        {
            if (view == null || view.ObservedComponents == null
                || view.ObservedComponents.Count == 0 || !view.isMine || !view.gameObject.activeInHierarchy)
                continue;
            var stream = new PhotonStream(true, null);
            var info = new PhotonMessageInfo(time);
            foreach (Component observed in view.ObservedComponents) CallSerializeView(observed, stream, info);
            if (stream.Count > 0) SendToRelay("serialize", view.viewID, stream.ToArray());
        }
    }

    // ---------------------------------------------------------------- main-thread event handling

    internal static void Callback(string name, params object[] args)
    {
        EngineLoop.SendToAll(name, args);
    }

    internal static void SendToRelay(params object[] message)
    {
        if (connection != null) connection.Send(message);
    }

    static void Later(Action action)
    {
        inbox.Enqueue(action);
    }

    static void Hook()
    {
        EngineLoop.FrameStarted -= OnFrame;
        EngineLoop.FrameStarted += OnFrame;
        EngineLoop.Resetting -= OnReset;
        EngineLoop.Resetting += OnReset;
    }

    static void OnFrame()
    {
        if (connection != null && Application.internetReachability == NetworkReachability.NotReachable)
            Drop(DisconnectCause.DisconnectByClientTimeout);
        for (int n = inbox.Count; n > 0; n--)
        {
            object item;
            if (!inbox.TryDequeue(out item)) break;
            try
            {
                var action = item as Action;
                var message = item as RelayConnection.Message;
                var closed = item as RelayConnection.Closed;
                if (action != null) action();
                else if (message != null && message.From == connection) Handle(message.Body);
                else if (closed != null && closed.From == connection) Drop(DisconnectCause.InternalReceiveException);
            }
            catch (Exception e)
            {
                Debug.LogError("Photon: " + e);
            }
        }
        try { SerializeViews(); }
        catch (Exception e) { Debug.LogError("Photon: OnPhotonSerializeView: " + e); }
    }

    static void OnReset()
    {
        CloseConnection();
        object ignored;
        while (inbox.TryDequeue(out ignored)) { }
        currentRoom = null;
        players.Clear();
        views.Clear();
        masterId = playersOnServer = lastSubId = lastSceneId = 0;
        localPlayer = new PhotonPlayer(-1);
        autoJoinLobby = true;
        lastSerializeTime = float.NegativeInfinity;
    }

    static void CloseConnection()
    {
        if (connection != null) connection.Close();
        connection = null;
        state = State.Disconnected;
    }

    /// <summary>The connection ended without Disconnect(): internet gone, or the relay's process ended.</summary>
    static void Drop(DisconnectCause cause)
    {
        bool wasConnecting = state == State.Connecting;
        CloseConnection();
        if (wasConnecting)
        {
            Callback("OnFailedToConnectToPhoton", cause);
        }
        else
        {
            Callback("OnConnectionFail", cause);
            if (LeftRoomCleanup()) Callback("OnLeftRoom");
        }
        Callback("OnDisconnectedFromPhoton");
    }

    /// <summary>Forgets the room and destroys the objects PhotonNetwork instantiated. True if there was a room.</summary>
    static bool LeftRoomCleanup()
    {
        bool wasInRoom = currentRoom != null;
        currentRoom = null;
        players.Clear();
        masterId = 0;
        localPlayer.ID = -1;
        lastSubId = 0;
        foreach (PhotonView view in new List<PhotonView>(views.Values))
        {
            if (view == null || !view.isRuntimeInstantiated) continue;
            UnregisterView(view);
            Object.Destroy(view.gameObject);
        }
        return wasInRoom;
    }

    static void ToLobby()
    {
        state = State.OnMaster;
        Callback(autoJoinLobby ? "OnJoinedLobby" : "OnConnectedToMaster");
    }

    static void Handle(object[] m)
    {
        switch ((string)m[0])
        {
            case "welcome":
                clockOffset = (double)m[1] - localClock.Elapsed.TotalSeconds;
                state = State.OnMaster;
                Callback("OnConnectedToPhoton");
                ToLobby();
                return;
            case "stats":
                playersOnServer = (int)m[1];
                return;
            case "joinFailed":
            {
                state = State.OnMaster;
                string kind = (string)m[1];
                Callback(kind == "random" ? "OnPhotonRandomJoinFailed" : "OnPhotonCreateRoomFailed", (object)new object[] { m[2], m[3] });
                return;
            }
            case "joined":
            {
                // joined created name open visible roomProps myId masterId players
                state = State.Joined;
                localPlayer.ID = (int)m[6];
                masterId = (int)m[7];
                currentRoom = new Room((string)m[2], (bool)m[3], (bool)m[4], (Hashtable)m[5]);
                players.Clear();
                foreach (object[] p in (object[])m[8])
                    players[(int)p[0]] = (int)p[0] == localPlayer.ID ? localPlayer : NewPlayer(p[0], p[1]);
                lastSubId = 0;
                if ((bool)m[1]) Callback("OnCreatedRoom");
                Callback("OnJoinedRoom");
                return;
            }
            case "left":
                if (state != State.Leaving) return;
                if (LeftRoomCleanup()) Callback("OnLeftRoom");
                ToLobby();
                return;
        }
        if (currentRoom == null) return;
        switch ((string)m[0])
        {
            case "playerJoined":
            {
                PhotonPlayer p = NewPlayer(m[1], m[2]);
                players[p.ID] = p;
                Callback("OnPhotonPlayerConnected", p);
                break;
            }
            case "playerLeft":
            {
                int id = (int)m[1], newMaster = (int)m[2];
                PhotonPlayer p = FindPlayer(id);
                bool switched = newMaster != masterId;
                masterId = newMaster;
                foreach (PhotonView view in new List<PhotonView>(views.Values))
                {
                    // This stub always destroys a leaving player's runtime-instantiated objects on
                    // the remaining clients. In PUN, that cleanup depends on the room's
                    // cleanup-cache-on-leave option, which is true by default.
                    if (view == null || !view.isRuntimeInstantiated || view.ownerId != id) continue;
                    UnregisterView(view);
                    Object.Destroy(view.gameObject);
                }
                players.Remove(id);
                if (p != null) Callback("OnPhotonPlayerDisconnected", p);
                if (switched) Callback("OnMasterClientSwitched", FindPlayer(newMaster));
                break;
            }
            case "roomFlags":
                currentRoom.SetFlags((bool)m[1], (bool)m[2]);
                break;
            case "roomProps":
            {
                var props = (Hashtable)m[1];
                Merge(currentRoom.CustomProperties, props);
                Callback("OnPhotonCustomRoomPropertiesChanged", props);
                break;
            }
            case "playerProps":
            {
                PhotonPlayer p = FindPlayer((int)m[1]);
                var props = (Hashtable)m[2];
                if (p == null) break;
                Merge(p.CustomProperties, props);
                Callback("OnPhotonPlayerPropertiesChanged", (object)new object[] { p, props });
                break;
            }
            case "rpc":
            {
                // rpc viewId method args timestamp
                PhotonView view = FindView((int)m[1]);
                if (view == null) Debug.LogWarning("Received RPC \"" + m[2] + "\" for viewID " + m[1] + " but this PhotonView does not exist!");
                else ExecuteRpc(view, (string)m[2], (object[])m[3], (double)m[4], false);
                break;
            }
            case "instantiate":
            {
                // instantiate prefab position rotation viewIds ownerId
                var ids = (int[])m[4];
                if (ids.Length > 0 && FindView(ids[0]) != null) break;
                GameObject prefab = LoadPrefab((string)m[1]);
                if (prefab != null) DoInstantiate(prefab, (Vector3)m[2], (Quaternion)m[3], ids, (int)m[5]);
                break;
            }
            case "destroy":
                foreach (int id in (int[])m[1])
                {
                    PhotonView view = FindView(id);
                    if (view == null) continue;
                    UnregisterView(view);
                    Object.Destroy(view.gameObject);
                }
                break;
            case "serialize":
            {
                // serialize viewId values timestamp
                PhotonView view = FindView((int)m[1]);
                if (view == null || view.ObservedComponents == null) break;
                var stream = new PhotonStream(false, (object[])m[2]);
                var info = new PhotonMessageInfo((double)m[3]);
                foreach (Component observed in view.ObservedComponents) CallSerializeView(observed, stream, info);
                break;
            }
        }
    }

    static PhotonPlayer NewPlayer(object id, object props)
    {
        var p = new PhotonPlayer((int)id);
        p.CustomProperties = (Hashtable)props ?? new Hashtable();
        return p;
    }

    // ---------------------------------------------------------------- properties helpers

    internal static Hashtable StringKeysOnly(Hashtable source)
    {
        var result = new Hashtable();
        foreach (var pair in source) if (pair.Key is string) result[pair.Key] = pair.Value;
        return result;
    }

    /// <summary>Sets each changed key; a null value deletes it.</summary>
    internal static void Merge(Hashtable target, Hashtable changes)
    {
        foreach (var pair in changes)
        {
            if (pair.Value == null) target.Remove(pair.Key);
            else target[pair.Key] = pair.Value;
        }
    }
}
