// Stand-in for Mirror: the server and the one client run in this process, as in host mode, with no transport.
// Commands and ClientRpcs are plain calls and SyncVars plain fields, as for the host's own client.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mirror
{
    public interface NetworkMessage { }

    public enum SceneOperation { Normal }

    public class SyncVarAttribute : Attribute { }

    public class CommandAttribute : Attribute { }

    public class ClientRpcAttribute : Attribute { }

    public class NetworkConnection
    {
        public int connectionId;
        public GameObject identity;
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isServer, isLocalPlayer;
    }

    public static class NetworkServer
    {
        public static bool active;
        internal static Dictionary<Type, Delegate> handlers = new Dictionary<Type, Delegate>();

        public static void RegisterHandler<T>(Action<NetworkConnection, T> handler) where T : struct, NetworkMessage {
            handlers[typeof(T)] = handler;
        }

        /// <summary>
        /// Only marks the object's behaviours as server-side; Mirror's Spawn also assigns a netId
        /// and sends the object to clients.
        /// </summary>
        public static void Spawn(GameObject obj) {
            foreach (NetworkBehaviour b in obj.GetComponents<NetworkBehaviour>()) {
                b.isServer = true;
            }
        }

        public static void AddPlayerForConnection(NetworkConnection conn, GameObject player) {
            conn.identity = player;
            foreach (NetworkBehaviour b in player.GetComponents<NetworkBehaviour>()) {
                b.isServer = true;
                b.isLocalPlayer = conn == NetworkClient.connection;
            }
        }
    }

    public static class NetworkClient
    {
        public static NetworkConnection connection;

        // Hands the message to the server's handler for its type, with the client's connection.
        public static void Send<T>(T message) where T : struct, NetworkMessage {
            if (NetworkServer.handlers.TryGetValue(typeof(T), out Delegate handler)) {
                ((Action<NetworkConnection, T>)handler)(connection, message);
            } else {
                Debug.Log($"No handler for {typeof(T)}: message dropped");
            }
        }
    }

    public class NetworkManager : MonoBehaviour
    {
        public string networkAddress = "localhost";
        public GameObject playerPrefab;

        public void StartServer() {
            NetworkServer.active = true;
            OnStartServer();
        }

        // Only the server in this process answers, at localhost; no socket is opened.
        public void StartClient() {
            if (NetworkServer.active && networkAddress == "localhost") {
                NetworkClient.connection = new NetworkConnection { connectionId = 1 };
                OnStartClient();
                OnServerConnect(NetworkClient.connection);
                OnClientConnect();
            } else {
                OnClientError(new Exception($"Could not connect: no server answers at {networkAddress}"));
                OnClientDisconnect();
            }
        }

        public void StopClient() {
            NetworkConnection conn = NetworkClient.connection;
            if (conn == null) {
                return;
            }
            NetworkClient.connection = null;
            OnServerDisconnect(conn);
            OnClientDisconnect();
            OnStopClient();
        }

        /// <summary>
        /// Always null in this stub; Mirror returns a registered start position, and null only when
        /// none is registered.
        /// </summary>
        public Transform GetStartPosition() {
            return null;
        }

        public virtual void OnValidate() { }
        public virtual void Awake() { }
        public virtual void Start() { }
        public virtual void LateUpdate() { }
        public virtual void OnDestroy() { }
        public virtual void ConfigureHeadlessFrameRate() { }
        public virtual void OnApplicationQuit() { StopClient(); }
        public virtual void ServerChangeScene(string newSceneName) { }
        public virtual void OnServerChangeScene(string newSceneName) { }
        public virtual void OnServerSceneChanged(string sceneName) { }
        public virtual void OnClientChangeScene(string newSceneName, SceneOperation sceneOperation, bool customHandling) { }
        public virtual void OnClientSceneChanged() { }
        public virtual void OnServerConnect(NetworkConnection conn) { }
        public virtual void OnServerReady(NetworkConnection conn) { }
        /// <summary>
        /// Empty in this stub, whereas Mirror's default instantiates playerPrefab and adds it for
        /// the connection.
        /// </summary>
        public virtual void OnServerAddPlayer(NetworkConnection conn) { }
        public virtual void OnServerDisconnect(NetworkConnection conn) { Destroy(conn.identity); }
        public virtual void OnServerError(NetworkConnection conn, Exception exception) { }
        /// <summary>
        /// Calls the server's ready and add-player hooks directly; Mirror's default instead makes
        /// the client ready and has it request a player.
        /// </summary>
        public virtual void OnClientConnect() {
            OnServerReady(NetworkClient.connection);
            OnServerAddPlayer(NetworkClient.connection);
        }
        public virtual void OnClientDisconnect() { }
        public virtual void OnClientNotReady() { }
        public virtual void OnClientError(Exception exception) { }
        public virtual void OnStartHost() { }
        public virtual void OnStartServer() { }
        public virtual void OnStartClient() { }
        public virtual void OnStopHost() { }
        public virtual void OnStopServer() { }
        public virtual void OnStopClient() { }
    }
}
