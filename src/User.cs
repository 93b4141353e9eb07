/*
 * Serializable chat user with a name, a random ID and a display color. Also holds a UTC check-in
 * timer that reports when more than secondsToCheckIn seconds have passed since creation or the
 * last Reset.
 */
using UnityEngine;

[System.Serializable]
public class User
{
    public string username = "";
    public string uniqueID; 
    public Color color; 

    public void AssignUniqueID() {
        // Integer Random.Range never returns int.MaxValue itself.
        uniqueID = Random.Range(int.MinValue, int.MaxValue).ToString();
        color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
    }
}

public class FixedTimeCheckIn {

    public System.DateTime lastCheckIn;
    public float secondsToCheckIn = 1f; 

    public FixedTimeCheckIn() {
        lastCheckIn = System.DateTime.UtcNow; 
    }

    public bool ShouldCheckIn() {
        return (System.DateTime.UtcNow - lastCheckIn).TotalSeconds > secondsToCheckIn; 
    }

    public void Reset() {
        lastCheckIn = System.DateTime.UtcNow; 
    }
}
