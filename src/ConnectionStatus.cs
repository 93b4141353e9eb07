/*
 * Holds a countdown Timer based on Time.time, and a connecting bar that hides itself once the
 * networked state object appears.
 */
using UnityEngine;

public class Timer {

    float startTime;
    float numSeconds;

    public Timer(float _seconds) {
        startTime = Time.time; 
        numSeconds = _seconds; 
    }

    public float GetPercentComplete() {
        return (Time.time - startTime) / numSeconds; 
    }

    public bool IsFinished() {
        return (Time.time - startTime) > numSeconds;
    }


}

public class ConnectingBarController : MonoBehaviour
{
    Timer timer; 

    void Start() {
        
    }

    void Update() {
        // The name is what Unity gives an instantiated GameStateInterface prefab.
        if (GameObject.Find("GameStateInterface(Clone)") != null) {
            gameObject.SetActive(false);
        }
    }
}
