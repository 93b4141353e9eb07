/*
 * Chat input controller. Pressing Return with non-empty text sends that text to the server through
 * the local Player's command, then clears and refocuses the field. Entries that arrive back are
 * passed to the message view.
 */
using UnityEngine;
using TMPro;


public class HyperChatController : MonoBehaviour {
   
    public TMP_InputField inputField; 
    public MessageViewController messageViewController;

    public Player localPlayer; 

    void Start() {
        
    }

    void Update() {
        HandleInput(); 
    }

    public void Init(User u) {
        localPlayer.CmdSetUser(u); 
    }

    void SubmitChat() {
        localPlayer.CmdSendChatEntry(inputField.text); 
        inputField.text = ""; 
        inputField.Select();
        inputField.ActivateInputField(); 
    }

    public void AddChatEntry(ChatEntry c) {
        messageViewController.AddChat(c); 
    }

    void HandleInput() {
        if (Input.GetKeyDown(KeyCode.Return)) {      
            // Empty input is ignored, so blank messages are never sent.
            if (inputField.text.Length > 0) {
                SubmitChat(); 
            }
        }
    }

}
