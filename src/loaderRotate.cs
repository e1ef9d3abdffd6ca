/*
 * Turns the object -5 degrees about its local z axis each frame, so its speed follows the frame
 * rate.
 */
using UnityEngine;

public class loaderRotate : MonoBehaviour
{

    void Start()
    {

    }


    void Update()
    {
        this.transform.Rotate(Vector3.forward * -5);
    }
}
