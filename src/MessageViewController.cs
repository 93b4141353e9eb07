/*
 * Keeps received chat entries and gives each one a row built from the "Chat Entry" prefab loaded
 * from Resources, parented under content.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MessageViewController : MonoBehaviour
{
    public Transform content;
    private GameObject chatEntryPrefab;
    List<ChatEntry> messages = new List<ChatEntry>();

    void Start()
    {
        chatEntryPrefab = (GameObject)Resources.Load("Chat Entry");   
    }

    void Update()
    {
        
    }

    public void AddChat(ChatEntry c) {
        this.messages.Add(c);
        GameObject o = Instantiate(chatEntryPrefab, content);
        o.GetComponent<ChatViewController>().SetChatMessage(c);

        // Rebuilds this view's layout at once so the new row is sized in the same frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(transform as RectTransform); 
    }
}
