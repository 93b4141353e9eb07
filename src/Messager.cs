/*
 * Defines the login and chat network messages and sends them from the client through Mirror's
 * NetworkClient. The server handlers registered in NewNetworkManager receive them.
 */
using UnityEngine;
using Mirror;

public class Messager : MonoBehaviour
{

    public struct UserLoginMessage : NetworkMessage {
        public User user; 
    }

    public struct ChatEntryMessage : NetworkMessage {
        public User user;
        /// <summary>
        /// On the server, OnChatEntry reads only chatEntry, not user.
        /// </summary>
        public ChatEntry chatEntry; 
    }

    public void SendUserLogin(User u) {
        UserLoginMessage message = new UserLoginMessage { user = u }; 
        NetworkClient.Send(message);  
        Debug.Log(string.Format("UserLogin sent: {0}", message)); 
    }

    public void SendChatEntry(User u, ChatEntry  c) {
        ChatEntryMessage message = new ChatEntryMessage { user = u, chatEntry = c };
        NetworkClient.Send(message);
        Debug.Log(string.Format("Chat Message sent: {0}", message));
    }


}
