/*
 * Networked player for one connection. The local instance finds the chat UI on "App" and registers
 * itself there as localPlayer. It sends its User and its chat text to the server through commands,
 * and receives chat entries back through a client RPC that forwards them to the chat UI.
 */
using System; 
using UnityEngine;
using Mirror;

public class Player : NetworkBehaviour
{
    public HyperChatController hyperChat;

    [SyncVar]
    public User user;
    Messager messager;

    public bool inactive = false; 

    void Start() {

        if (!isLocalPlayer) {
            return; 
        }

        SetupMessager(); 
    }

    void Update() {
       if (this.hyperChat == null) {
            FindHyperChat(); 
       }
    }

    void FindHyperChat() {
       
        // Exceptions from a missing "App" object or component are swallowed, so the search just
        // repeats on the next frame.
        try {
            this.hyperChat = GameObject.Find("App").GetComponent<HyperChatController>();
            if (isLocalPlayer) {
                this.hyperChat.localPlayer = this; 
            }
        } catch (Exception) { }
    }

    void SetupMessager() {
        messager = GetComponent<Messager>();
    }

    public void LoginUser(User user) {
        if (messager == null) {
            SetupMessager(); 
        }

        messager.SendUserLogin(user); 
    }

    [Command]
    public void CmdSetUser(User u) {
        user = u;
    }

    [Command]
    public void CmdSendChatEntry(string s) {
        ChatEntry entry = new ChatEntry(s, this.user);
        GameStateInterface.instance.AddChatEntry(entry, this);
    }

    [ClientRpc]
    public void RpcAddChatEntry(ChatEntry c)
    {
        hyperChat.AddChatEntry(c);
    }

}
