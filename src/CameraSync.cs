/*
 * Each frame copies MonoCamera's local pose onto mainCamera, and hides MonoCamera once the touch
 * script reports a selected object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraSync : MonoBehaviour {

    public TouchControl touchControlScript;


    public GameObject mainCamera;
    public GameObject MonoCamera;



    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update ()
    {
        // Hiding leaves MonoCamera non-null, so the copy below still applies its last pose.
        if (touchControlScript.IsObjectSelected) 
            MonoCamera.SetActive(false);

        if (mainCamera != null && MonoCamera != null)
        {
            mainCamera.transform.rotation = Quaternion.Euler(MonoCamera.transform.localEulerAngles);

           
            mainCamera.transform.localPosition = MonoCamera.transform.localPosition;
        }
    }

}
