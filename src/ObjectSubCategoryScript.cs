/*
 * Binds a subcategory button's click the way ObjectCategoryScript does, reading altKategorisiVarMi
 * from the sibling SubCategoryProperties instead. OpenTextureItems shows content items whose
 * enAltKategorisi equals this button's label and hides every category and subcategory item.
 * OpenSubCategories shows matching subcategory items, hides the other subcategory items, and hides
 * all category and content items. Both finish by zeroing the counter of the parent's
 * ResizeScrollRectContent and running ResizeIt.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectSubCategoryScript : MonoBehaviour
{
    GameObject[] contentItemsObject;

    GameObject[] subCategoryItemsObject;

    GameObject[] categoryItemsObject;

    Text objectNavigationText;

    void Awake()
    {
    }

	// Use this for initialization
	void Start ()
    {
        // Decided once in Start; the handlers fetch the arrays from SCRIPTS again on every click.
        if (!GetComponent<SubCategoryProperties>().altKategorisiVarMi)
        {
            GetComponent<Button>().onClick.AddListener(() => OpenTextureItems());
        }
        else
        {
            GetComponent<Button>().onClick.AddListener(() => OpenSubCategories());
        }
    }

    public void OpenTextureItems()
    {
        objectNavigationText = GameObject.Find("ObjectNavigationText").GetComponent<Text>();
        categoryItemsObject = GameObject.Find("SCRIPTS").GetComponent<CatalogActivationSystem>().categoryItemsObject;
        contentItemsObject = GameObject.Find("SCRIPTS").GetComponent<CatalogActivationSystem>().contentItemsObject;
        subCategoryItemsObject = GameObject.Find("SCRIPTS").GetComponent<CatalogActivationSystem>().subCategoryItemsObject;
        for (int i = 0; i < contentItemsObject.Length; i++)
        {
            // Exact match on the label; non-matching content items are not hidden here.
            if (contentItemsObject[i].GetComponent<ObjectProperties>().enAltKategorisi == GetComponentInChildren<Text>().text)
            {
                contentItemsObject[i].SetActive(true);
                // Written only on a match, so with none the navigation text keeps its earlier
                // value.
                objectNavigationText.text = contentItemsObject[i].GetComponent<ObjectProperties>().enAltKategorisi;
            }
        }
        for (int j = 0; j < categoryItemsObject.Length; j++)
        {
            categoryItemsObject[j].SetActive(false);
        }
        for (int k = 0; k < subCategoryItemsObject.Length; k++)
        {
            subCategoryItemsObject[k].SetActive(false);
        }

        // Zeroed before ResizeIt because ResizeIt adds each active child to this counter before
        // ordering the parent's active children first.
        transform.parent.GetComponent<ResizeScrollRectContent>().activeItemCountInContent = 0;
        transform.parent.GetComponent<ResizeScrollRectContent>().ResizeIt();
    }

    public void OpenSubCategories()
    {
        objectNavigationText = GameObject.Find("ObjectNavigationText").GetComponent<Text>();
        categoryItemsObject = GameObject.Find("SCRIPTS").GetComponent<CatalogActivationSystem>().categoryItemsObject;
        contentItemsObject = GameObject.Find("SCRIPTS").GetComponent<CatalogActivationSystem>().contentItemsObject;
        subCategoryItemsObject = GameObject.Find("SCRIPTS").GetComponent<CatalogActivationSystem>().subCategoryItemsObject;

        for (int i = 0; i < subCategoryItemsObject.Length; i++)
        {
            // Every subcategory item is set here, matches on and all others off, so only items
            // whose hangiKategoriyeAit equals the label stay visible.
            if (subCategoryItemsObject[i].GetComponent<SubCategoryProperties>().hangiKategoriyeAit == GetComponentInChildren<Text>().text)
            {
                subCategoryItemsObject[i].SetActive(true);
                objectNavigationText.text = subCategoryItemsObject[i].GetComponent<SubCategoryProperties>().hangiKategoriyeAit;
            }
            else
            {
                subCategoryItemsObject[i].SetActive(false);
            }
        }
        for (int j = 0; j < categoryItemsObject.Length; j++)
        {
            categoryItemsObject[j].SetActive(false);
        }
        for (int k = 0; k < contentItemsObject.Length; k++)
        {
            contentItemsObject[k].SetActive(false);
        }

        transform.parent.GetComponent<ResizeScrollRectContent>().activeItemCountInContent = 0;
        transform.parent.GetComponent<ResizeScrollRectContent>().ResizeIt();
    }
}
