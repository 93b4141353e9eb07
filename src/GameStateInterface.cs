/*
 * Networked holder of the player list. Every instance sets the static instance in Start, but only
 * the server assigns a session ID and refreshes the synced players list each frame.
 */
using Mirror;

using UnityEngine;

using System.Collections.Generic;

using System.Linq;

public class GameStateInterface : NetworkBehaviour {

    public static GameStateInterface instance;  

    public string sessionID; 

    [SyncVar]
    public List<Player> players;

    void Start() {
        instance = this;

        if (!isServer) {
            return;
        }

        Debug.Log("Start: starting server.");
        sessionID = System.DateTime.Now.ToFileTimeUtc().ToString(); 
    }

    void Update() {
        if (isServer) {
            UpdatePlayerList(); 
        }
    }

    void UpdatePlayerList() {
        players = FindObjectsOfType<Player>().ToList<Player>(); 
    }

    public void AddChatEntry(ChatEntry c, Player p) {
        // Relays the entry as a client RPC through the given player's object.
        p.RpcAddChatEntry(c); 
    }

}
