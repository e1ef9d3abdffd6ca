using UnityEngine;

/// <summary>
/// Selects placed furniture by tapping. A tap on an object tagged SceneObject, or on a part under
/// one, selects that object; a tap on nothing selectable clears the selection. While this component
/// is disabled (during a fabric or colour drag) taps select nothing.
/// </summary>
public class TouchControl : MonoBehaviour
{
    public bool IsObjectSelected;
    public GameObject selectedObject;

    void Update()
    {
        if (!Input.GetMouseButtonDown(0))
            return;

        GameObject picked = null;
        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity))
        {
            // The nearest SceneObject above the hit part is the placed piece.
            for (Transform part = hit.collider.transform; part != null && picked == null; part = part.parent)
            {
                if (part.tag == "SceneObject")
                    picked = part.gameObject;
            }
        }
        selectedObject = picked;
        IsObjectSelected = picked != null;
    }
}
