// Stand-in for the FingerGestures plug-in's TBOrbit camera orbit: the members the scripts set.
// Each frame it keeps its object IdealDistance from target, looking at it; there is no touch input
// here, so the sensitivities and the pinch and pan switches are only held.
using UnityEngine;

public class TBOrbit : MonoBehaviour
{
    public Transform target;
    public float IdealDistance = 10;
    public float yawSensitivity = 80;
    public float pitchSensitivity = 80;
    public bool allowPinchZoom = true;
    public bool allowPanning = true;

    void LateUpdate()
    {
        if (target == null)
            return;
        transform.position = target.position - transform.forward * IdealDistance;
        transform.LookAt(target);
    }
}
