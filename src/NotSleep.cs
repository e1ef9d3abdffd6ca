using UnityEngine;

public class NotSleep : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Turns off the screen timeout for as long as the app runs. Nothing here restores it.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
