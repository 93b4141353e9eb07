/*
 * Title screen that connects as a client on start and enables submit only for a non-empty
 * username. On submit it builds a User with a random ID and color, hands it to the chat controller
 * and hides itself.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class TitleController : MonoBehaviour
{
    public User user;

    [Header("References")]
    public TMP_InputField usernameInput; 
    public Button submitButton; 
    public Mirror.NetworkManager network;
    public HyperChatController hyperChat;
    public TMP_Text usernameQuestion; 

    // Setup with references, and start connecting to server.
    void Start() {
        submitButton.interactable = false; 
        // NetworkSettings.Awake must already have run, so that the context's IP is set before
        // connecting.
        network.networkAddress = NetworkSettings.instance.ip;
        network.StartClient();
    }

    void Update() {
        
    }

    public void OnUpdateUsername(string username) {
        if (username.Length > 0) {
            submitButton.interactable = true; 
        } else {
            submitButton.interactable = false; 
        }
    }

    public void OnSubmitUsername() {
        usernameQuestion.text = "Welcome, " + usernameInput.text + ".";

        user = new User();
        user.AssignUniqueID();
        user.username = usernameInput.text;

        hyperChat.gameObject.SetActive(true);
        hyperChat.Init(user); 

        gameObject.SetActive(false); 
    }
}
