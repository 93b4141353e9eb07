/*
 * Holds one chat message's text together with the User who sent it.
 */
using UnityEngine;

public class ChatEntry 
{
    
    public User user;
    public string message = "";

    public ChatEntry() { }
    public ChatEntry(string message, User user) {
        this.message = message;
        this.user = user;
    }

}
