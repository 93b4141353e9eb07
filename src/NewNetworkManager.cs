/*
 * Mirror NetworkManager subclass that starts on localhost, logs connection events and errors, and
 * names spawned players after their connection ID. On server start it creates or reuses the
 * networked GameStateInterface and registers the login and chat message handlers. Logins store the
 * sent User on the connection's Player, and chat entries go through GameStateInterface to that
 * Player's client RPC.
 */
using Mirror;
using UnityEngine;

public class NewNetworkManager : NetworkManager
{

    public GameStateInterface gameState; 

    public override void OnValidate() {
        base.OnValidate(); 
    }

    public override void Awake() {
        base.Awake();
        // This is set after base.Awake, so it overwrites any address configured in the Inspector.
        this.networkAddress = "localhost";
    }
    public override void Start() {
        base.Start(); 
    }

    public override void LateUpdate() {
        base.LateUpdate(); 
        // Logs a heartbeat every 100 frames, for example at frames 100, 200 and 300.
        if (Time.frameCount % 100 == 0) {
            Debug.Log($"NewNetworkManager is working, {(int)Time.fixedTime} seconds in, {Time.frameCount} frames"); 
        }
    }

    public override void OnDestroy() {
        base.OnDestroy();
    }

    public override void ConfigureHeadlessFrameRate() {
        base.ConfigureHeadlessFrameRate();
    }
    public override void OnApplicationQuit() {
        base.OnApplicationQuit();
    }
    public override void ServerChangeScene (string newSceneName) {
        base.ServerChangeScene(newSceneName);
    }
    /// <summary>
    /// These empty overrides, and the ones below, do not call the base implementation, so nothing
    /// runs for these events.
    /// </summary>
    public override void OnServerChangeScene (string newSceneName) {}
    public override void OnServerSceneChanged (string sceneName) {}
    public override void OnClientChangeScene(string newSceneName, SceneOperation sceneOperation, bool customHandling) {}
    public override void OnClientSceneChanged() {
        base.OnClientSceneChanged(); 
    }
    /// <summary>
    /// base.OnServerConnect is not called, so this log is all that runs on connect.
    /// </summary>
    public override void OnServerConnect(NetworkConnection conn) {
        Debug.Log(string.Format("New connection to server detected: ID={0}", conn.connectionId)); 
    } 
    public override void OnServerReady(NetworkConnection conn) {
        base.OnServerReady(conn); 
        Debug.Log(string.Format("Client called READY: ID={0}", conn.connectionId)); 
    }
    /// <summary>
    /// Uses the next start position when one exists, and otherwise the prefab's own transform. The
    /// connection ID in the name tells player objects apart in the hierarchy.
    /// </summary>
    public override void OnServerAddPlayer(NetworkConnection conn) {
        Transform startPos = GetStartPosition(); 
        GameObject player = startPos != null
        ? Instantiate(playerPrefab, startPos.position, startPos.rotation)
        : Instantiate(playerPrefab); 
        player.name = string.Format("{0} [connId={1}]", playerPrefab.name, conn.connectionId); 
        // After this, conn.identity resolves to this object in the message handlers below.
        NetworkServer.AddPlayerForConnection(conn, player);
        Debug.Log(string.Format("New player connected to Server: ID={0}", conn.connectionId)); 
    }

    public override void OnServerDisconnect(NetworkConnection conn) {
        Debug.Log(string.Format("Disconnecting player from Server: ID={0}", conn.connectionId));
        base.OnServerDisconnect(conn); 
        Debug.Log(string.Format("Player disconnected from Server: ID={0}", conn.connectionId));
    }
    public override void OnServerError(NetworkConnection conn, System.Exception exception) {
        Debug.Log(string.Format(
            "Transport exception detected: " + 
            "\n Connection details: ID={0} " + 
            "\n\n Exception details: " + 
            "\n message: {1}, " +
            "\n source: {2}, " +
            "\n data: {3}, " + "\n trace: {4}", 
            conn.connectionId, exception.Message, exception.Source, exception.Data, exception.StackTrace)); 
    }
    public override void OnClientConnect() {
        base.OnClientConnect(); 
    }
    public override void OnClientDisconnect() {
        base.OnClientDisconnect(); 
    }
    public override void OnClientNotReady() {}
    public override void OnClientError(System.Exception exception) {
        Debug.Log(exception); 
    }
    public override void OnStartHost() {}
    public override void OnStartServer() {
        CreateGameStateInterface(); 
        RegisterHandlers(); 
    }
    public override void OnStartClient() {}
    public override void OnStopHost() {}
    public override void OnStopServer() {}
    public override void OnStopClient() {}


    void CreateGameStateInterface() {
        // Reuses an already spawned instance instead of creating a second one.
        if (GameObject.Find("GameStateInterface(Clone)") != null) {
            Debug.Log("GameStateInterface already created."); 
            this.gameState = GameObject.Find("GameStateInterface(Clone)").GetComponent<GameStateInterface>(); 
        } else {
            GameObject obj = (GameObject)Resources.Load("GameStateInterface");
            this.gameState = GameObject.Instantiate(obj).GetComponent<GameStateInterface>(); 

            // Spawning creates the object on connected clients, which is how they get
            // GameStateInterface.instance.
            NetworkServer.Spawn(gameState.gameObject);

            Debug.Log($"Created New Game State Interface: {gameState}"); 
        }
    }

    void RegisterHandlers() {
        NetworkServer.RegisterHandler<Messager.UserLoginMessage>(OnUserLogin);
        NetworkServer.RegisterHandler<Messager.ChatEntryMessage>(OnChatEntry);
        Debug.Log("Registered Message Handlers on Server"); 
    }

    void OnUserLogin(NetworkConnection conn, Messager.UserLoginMessage message) {
        // Needs the connection to already own a player object, since conn.identity is what leads
        // to its Player.
        conn.identity.GetComponent<Player>().user = message.user;
    }

    void OnChatEntry(NetworkConnection conn, Messager.ChatEntryMessage message) {
        // Forwards the entry unchanged, with the sending connection's Player as the RPC target.
        gameState.AddChatEntry(message.chatEntry, conn.identity.GetComponent<Player>());
    }
}
