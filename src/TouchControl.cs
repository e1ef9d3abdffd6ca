using UnityEngine;

/// <summary>
/// Selects placed furniture by tapping. A tap on an object tagged SceneObject, or on a part under
/// one, selects that object; a tap on nothing selectable clears the selection. While this component
/// is disabled (during a fabric or colour drag) taps select nothing. Each selection or clearing
/// returns the catalogues to their top categories and marks the fabrics the selection may show.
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

        GameObject.Find("SCRIPTS").GetComponent<GUIScript>().SetRightPanelToDefaults();
        MarkObjectFabrics();
    }

    /// <summary>
    /// With the selected object's fabric filter on, only the fabrics named in its objeyeAitKumaslar
    /// and their subcategories get isActiveMine; with the filter off or nothing selected, all do.
    /// Fabric items are matched by name without "(Clone)", as the drop rules match them.
    /// </summary>
    void MarkObjectFabrics()
    {
        CatalogActivationSystem catalog = GameObject.Find("SCRIPTS").GetComponent<CatalogActivationSystem>();
        ObjectProperties selectedProperties = selectedObject != null ? selectedObject.GetComponent<ObjectProperties>() : null;
        bool filter = selectedProperties != null && selectedProperties.objeyeAitKumaslarFiltresi;

        for (int i = 0; i < catalog.subCategoryItemsTexture.Length; i++)
        {
            catalog.subCategoryItemsTexture[i].GetComponent<SubCategoryProperties>().isActiveMine = !filter;
        }
        for (int i = 0; i < catalog.contentItemsTexture.Length; i++)
        {
            TextureProperties fabric = catalog.contentItemsTexture[i].GetComponent<TextureProperties>();
            fabric.isActiveMine = !filter || System.Array.IndexOf(selectedProperties.objeyeAitKumaslar, fabric.name.Replace("(Clone)", string.Empty)) >= 0;
            if (!filter || !fabric.isActiveMine)
                continue;
            for (int j = 0; j < catalog.subCategoryItemsTexture.Length; j++)
            {
                if (catalog.subCategoryItemsTexture[j].GetComponent<SubCategoryProperties>().AltKategorininIsmi == fabric.enAltKategorisi)
                    catalog.subCategoryItemsTexture[j].GetComponent<SubCategoryProperties>().isActiveMine = true;
            }
        }
    }
}
