// The start: builds in code what the scene and the Resources prefabs would hold, wired as the inspector would,
// starts the server in this process (standing in for the server machine), then runs frames on what is typed.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Program
{
    /// <summary>
    /// Set by Load and used by Type and the tests; a Type before Load fails inside its try and is
    /// only logged.
    /// </summary>
    public static TitleController title;

    public static void Main(string[] args) {
        // The first argument must name a NetworkContext member exactly or Enum.Parse throws; with
        // no arguments Dev is used.
        Load(args.Length > 0 ? Enum.Parse<NetworkContext>(args[0]) : NetworkContext.Dev);
        string line;
        // The loop ends at end of input; only then does Quit reach OnApplicationQuit.
        while ((line = Console.ReadLine()) != null) {
            Type(line);
        }
        Application.Quit();
    }

    public static void Load(NetworkContext context) {
        // Emptying the scene lets Load run again in one process, as the tests do; prefabs added
        // again replace earlier ones of the same name.
        GameObject.scene.Clear();
        Resources.Add(new GameObject("GameStateInterface", typeof(GameStateInterface)));
        ChatViewController chatEntry = Resources.Add(new GameObject("Chat Entry", typeof(Image), typeof(TMP_Text), typeof(ChatViewController))).GetComponent<ChatViewController>();
        // These fields point at the prefab's own components, and Instantiate remaps them so each
        // clone uses its own Image and TMP_Text.
        chatEntry.userImage = chatEntry.GetComponent<Image>();
        chatEntry.text = chatEntry.GetComponent<TMP_Text>();
        Resources.Add(new GameObject("Username Entry", typeof(TMP_Text)));

        NetworkSettings settings = new GameObject("NetworkSettings", typeof(NetworkSettings)).GetComponent<NetworkSettings>();
        settings.context = context;
        settings.ip = "localhost";
        NewNetworkManager network = new GameObject("NetworkManager", typeof(NewNetworkManager)).GetComponent<NewNetworkManager>();
        network.playerPrefab = Resources.Add(new GameObject("Player", typeof(Player), typeof(Messager)));

        HyperChatController hyperChat = new GameObject("App", typeof(HyperChatController), typeof(MessageViewController)).GetComponent<HyperChatController>();
        hyperChat.inputField = new GameObject("Chat Input", typeof(TMP_InputField)).GetComponent<TMP_InputField>();
        hyperChat.messageViewController = hyperChat.GetComponent<MessageViewController>();
        hyperChat.messageViewController.content = new GameObject("Messages").transform;
        UserListController userList = new GameObject("Members", typeof(UserListController), typeof(TMP_Text)).GetComponent<UserListController>();
        userList.userCounter = userList.GetComponent<TMP_Text>();
        userList.usernameListContainer = userList.transform;
        new GameObject("Connecting Bar", typeof(ConnectingBarController));

        title = new GameObject("Title", typeof(TitleController), typeof(TMP_InputField), typeof(Button), typeof(TMP_Text)).GetComponent<TitleController>();
        title.usernameInput = title.GetComponent<TMP_InputField>();
        title.submitButton = title.GetComponent<Button>();
        title.usernameQuestion = title.GetComponent<TMP_Text>();
        title.network = network;
        title.hyperChat = hyperChat;
        title.usernameQuestion.text = "What is your username?";

        // The server starts before any frame, so NetworkServer.active is already true when Frames
        // first calls Awake and Start.
        network.StartServer();
        Frames();
    }

    // While the title shows, a line is a username and a press of the submit button; then it is a chat line and Return.
    public static void Type(string line) {
        try {
            if (title.gameObject.activeInHierarchy) {
                title.usernameInput.text = line;
                title.OnUpdateUsername(line);
                // An empty line leaves the button not interactable, as the tests expect, so no
                // submit happens.
                if (title.submitButton.interactable) {
                    title.OnSubmitUsername();
                }
            } else {
                title.hyperChat.inputField.text = line;
                // Return counts as pressed for this one frame only; clearing it keeps later frames
                // from seeing it as pressed again.
                Input.keyDown = KeyCode.Return;
                Application.RunFrame();
                Input.keyDown = KeyCode.None;
            }
        } catch (Exception e) {
            Debug.Log(e);
        }
        Frames();
    }

    public static void Frames() {
        // Each frame adds 0.02 to Time.time, so 50 frames are one second of game time: from frame
        // 50 at 1.0 to frame 100 at 2.0.
        for (int i = 0; i < 50; i++) {
            Application.RunFrame();
        }
    }
}
