// Stand-in for Photon PUN and Photon Chat: the members this project calls, with the servers and
// every client in this process. PUN calls back at once, Chat on ChatClient.Service.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ExitGames.Client.Photon;
using Photon.Realtime;
using UnityEngine;

namespace ExitGames.Client.Photon
{
public class Hashtable : Dictionary<object, object> { }
public enum DebugLevel { OFF, ERROR }
public enum ConnectionProtocol { Udp, Tcp }
}

namespace Photon.Realtime
{
public class AppSettings
{
    public string AppIdChat, AppVersion, FixedRegion, Server;
    public int Port;
    public bool EnableProtocolFallback;
    public ConnectionProtocol Protocol;
    public DebugLevel NetworkLogging;
    public bool IsBestRegion => string.IsNullOrEmpty(FixedRegion);
    public bool IsDefaultNameServer => string.IsNullOrEmpty(Server);
}

public class Room
{
    public Hashtable CustomProperties { get; } = new();

    public bool SetCustomProperties(Hashtable propertiesToSet)
    {
        Hashtable changed = new();
        // A null value is stored here as is; Photon instead removes that key from the room's
        // properties.
        foreach (var property in propertiesToSet) CustomProperties[property.Key] = changed[property.Key] = property.Value;
        return Pun.PhotonNetwork.Dispatch(c => c.OnRoomPropertiesUpdate(changed));
    }
}
}

namespace Photon.Pun
{
public enum RpcTarget { All }
public class PunRPC : Attribute { }
public class ServerSettings { public AppSettings AppSettings = new(); }

public static class PhotonNetwork
{
    static readonly Dictionary<string, Room> rooms = new();
    public static ServerSettings PhotonServerSettings { get; } = new();
    public static Room CurrentRoom { get; private set; }
    public static bool ConnectUsingSettings() => Dispatch(c => c.OnConnectedToMaster());
    public static void LoadLevel(string levelName) => UnityEngine.SceneManagement.SceneManager.LoadScene(levelName);

    public static bool JoinOrCreateRoom(string roomName, object roomOptions, object typedLobby)
    {
        // roomOptions and typedLobby are ignored here; Photon applies them when it creates the
        // room.
        CurrentRoom = rooms.TryGetValue(roomName, out Room room) ? room : rooms[roomName] = new Room();
        return Dispatch(c => c.OnJoinedRoom());
    }

    internal static bool Dispatch(Action<MonoBehaviourPunCallbacks> callback)
    {
        foreach (var c in UnityEngine.Object.FindObjectsOfType<MonoBehaviourPunCallbacks>()) callback(c);
        return true;
    }
}

public class MonoBehaviourPunCallbacks : MonoBehaviour
{
    public PhotonView photonView => GetComponent<PhotonView>();
    public virtual void OnConnectedToMaster() { }
    public virtual void OnJoinedRoom() { }
    public virtual void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged) { }
}

// Every client is this one.
public class PhotonView : Component
{
    public void RPC(string methodName, RpcTarget target, params object[] parameters)
    {
        foreach (Component c in gameObject.components.ToList())
            c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == methodName && m.IsDefined(typeof(PunRPC)))?.Invoke(c, parameters);
    }
}
}

namespace Photon.Chat
{
public class ChatAppSettings : AppSettings { }

public interface IChatClientListener
{
    void OnConnected();
    void OnSubscribed(string[] channels, bool[] results);
    void OnGetMessages(string channelName, string[] senders, object[] messages);
}

public class ChatChannel
{
    internal string messages = "";
    public string ToStringMessages() => messages;
}

public class ChatClient
{
    static readonly List<ChatClient> clients = new();
    readonly Dictionary<string, ChatChannel> channels = new();
    readonly Queue<Action> incoming = new();
    readonly IChatClientListener listener;
    public string UserId;
    public ChatClient(IChatClientListener listener) { this.listener = listener; clients.Add(this); }
    public bool TryGetChannel(string channelName, out ChatChannel channel) => channels.TryGetValue(channelName, out channel);

    public void Service()
    {
        while (incoming.Count > 0) incoming.Dequeue()();
    }

    public bool ConnectUsingSettings(ChatAppSettings appSettings)
    {
        if (string.IsNullOrEmpty(appSettings.AppIdChat)) return false;
        incoming.Enqueue(listener.OnConnected);
        return true;
    }

    public bool Subscribe(string[] channels)
    {
        foreach (string name in channels) this.channels[name] = new();
        incoming.Enqueue(() => listener.OnSubscribed(channels, channels.Select(c => true).ToArray()));
        return true;
    }

    /// <summary>
    /// Sends without checking that this client is connected or subscribed; Photon Chat's client
    /// refuses to publish while not connected.
    /// </summary>
    public bool PublishMessage(string channelName, object message)
    {
        foreach (ChatClient c in clients.Where(c => c.channels.ContainsKey(channelName)))
            c.incoming.Enqueue(() =>
            {
                c.channels[channelName].messages += UserId + ": " + message + "\n";
                c.listener.OnGetMessages(channelName, new[] { UserId }, new[] { message });
            });
        return true;
    }
}
}
