/*
 * Renders one ChatEntry by tinting the image with the sender's color and showing the bolded,
 * escaped username followed by the message text.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class ChatViewController : MonoBehaviour
{
    public Image userImage;
    public TMP_Text text;
    private ChatEntry chat;

    public void SetChatMessage(ChatEntry c) {
        chat = c;
        userImage.color = chat.user.color;
        text.text = "<b>" + EscapeRichText(chat.user.username) + ":</b> " + EscapeRichText(chat.message); 


        LayoutRebuilder.ForceRebuildLayoutImmediate(transform as RectTransform); 
    }

    private static string EscapeRichText(string s) {
        if (string.IsNullOrEmpty(s)) {
            return s;
        }
        // Wrapping each '<' in noparse stops user text from being read as TextMeshPro rich-text
        // tags.
        return s.Replace("<", "<noparse><</noparse>");
    }
}
