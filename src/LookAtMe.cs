using UnityEngine;

public class LookAtMe : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame so the object keeps facing the main camera. Needs a camera tagged
        // MainCamera.
        gameObject.transform.LookAt(Camera.main.transform.position);
    }
}
