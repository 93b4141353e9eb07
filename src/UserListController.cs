/*
 * Each frame, once GameStateInterface.instance exists, reads the usernames from the synced players
 * and drops empty ones. It then resizes and refills a pool of text rows to match and shows the
 * count in a header.
 */
using System.Collections.Generic;
using UnityEngine;

using TMPro;

using System.Linq;

public class UserListController : MonoBehaviour
{
    [Header("Readouts")]
    public List<User> users;
    public List<string> usernames;

    [Header("Resources")]
    public TMP_Text userCounter;
    public Transform usernameListContainer;
    public List<TMP_Text> usernameList; 
    public GameObject usernamePrefab; 

    void Start()
    {
        usernamePrefab = (GameObject)Resources.Load("Username Entry");
    }

    void Update()
    {
        if (GameStateInterface.instance != null) {
            usernames = GameStateInterface.instance.players.Select(o => o.user.username).ToList();
            usernames.RemoveAll((o) => o == "");
            UpdateDisplay();
        }

    }

     void UpdateDisplay() {
        this.userCounter.text = $"MEMBERS ({usernames.Count})"; 

        // Grows or shrinks the pool so rows match names one to one. For example, 3 rows and 5
        // names adds two rows, while 5 rows and 2 names destroys the first three.
        while (usernameList.Count < usernames.Count) {
            var o = Instantiate(this.usernamePrefab, usernameListContainer);
            TMP_Text entry = o.GetComponent<TMP_Text>();
            // Rich text is off so usernames containing tags are shown literally.
            entry.richText = false;
            usernameList.Add(entry); 
        }

        while (usernameList.Count > usernames.Count) {
            Destroy(usernameList[0].gameObject); 
            usernameList.Remove(usernameList[0]); 
        }

        for (int i = 0; i < usernames.Count; i++) {
            usernameList[i].text = usernames[i]; 
        }
    }
}
