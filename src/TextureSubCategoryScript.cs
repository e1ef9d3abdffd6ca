/*
 * Same navigation as the category buttons, one level down. Start reads altKategorisiVarMi from
 * this object's SubCategoryProperties and wires the Button to show either the texture items or the
 * further subcategories that belong to this subcategory's label. Each handler pulls the item
 * arrays from the CatalogActivationSystem on SCRIPTS when clicked. It then hides the other groups
 * and asks the parent's ResizeScrollRectContent to relayout.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TextureSubCategoryScript : MonoBehaviour {

	GameObject[] contentItemsTexture; 
	GameObject[] subCategoryItemsTexture; 
	GameObject[] categoryItemsTexture;
    Text textureNavigationText;

	// Use this for initialization
	void Start () {
       
		
		if(GetComponent<SubCategoryProperties>().altKategorisiVarMi == false)
		{
			GetComponent<Button>().onClick.AddListener(() => { OpenTextureItems(); });
		}else
		{
			GetComponent<Button>().onClick.AddListener(() => { OpenSubCategories(); });
		}
		
	}
	
	/// <summary>
	/// Only items whose enAltKategorisi equals the label and whose isActiveMine is true are turned
	/// on; the others keep their current state. The navigation label is set only on such a match,
	/// so it stays unchanged when nothing visible matches.
	/// </summary>
	public void OpenTextureItems()
	{
        textureNavigationText = GameObject.Find("TextureNavigationText").GetComponent<Text>();
		categoryItemsTexture = GameObject.Find ("SCRIPTS").GetComponent<CatalogActivationSystem> ().categoryItemsTexture; 
		contentItemsTexture = GameObject.Find ("SCRIPTS").GetComponent<CatalogActivationSystem> ().contentItemsTexture; 
		subCategoryItemsTexture = GameObject.Find ("SCRIPTS").GetComponent<CatalogActivationSystem> ().subCategoryItemsTexture; 

		for (int i = 0; i < contentItemsTexture.Length; i++) 
        {
           
			if(contentItemsTexture[i].GetComponent<TextureProperties>().enAltKategorisi == this.GetComponentInChildren<Text>().text && contentItemsTexture[i].GetComponent<TextureProperties>().isActiveMine)
			{
                contentItemsTexture[i].SetActive(true);
                textureNavigationText.text = contentItemsTexture[i].GetComponent<TextureProperties>().enAltKategorisi;
			}

        }
		
		for (int i = 0; i < categoryItemsTexture.Length; i++) 
		{
			
			categoryItemsTexture[i].SetActive(false);
		}
		
		for (int i = 0; i < subCategoryItemsTexture.Length; i++) 
		{
			
			subCategoryItemsTexture[i].SetActive(false);
		}
		// The count is zeroed and the relayout done only after all SetActive calls, so it works on
		// the final active states.
		transform.parent.GetComponent<ResizeScrollRectContent>().activeItemCountInContent = 0;
		transform.parent.GetComponent<ResizeScrollRectContent>().ResizeIt();
		
	}
	
	/// <summary>
	/// Each subcategory is switched on or off by whether hangiKategoriyeAit equals this label and
	/// isActiveMine is true; categories and texture items are all hidden afterwards.
	/// </summary>
	public void OpenSubCategories()
	{
        textureNavigationText = GameObject.Find("TextureNavigationText").GetComponent<Text>();
		categoryItemsTexture = GameObject.Find ("SCRIPTS").GetComponent<CatalogActivationSystem> ().categoryItemsTexture; 
		contentItemsTexture = GameObject.Find ("SCRIPTS").GetComponent<CatalogActivationSystem> ().contentItemsTexture; 
		subCategoryItemsTexture = GameObject.Find ("SCRIPTS").GetComponent<CatalogActivationSystem> ().subCategoryItemsTexture; 

		for (int i = 0; i < subCategoryItemsTexture.Length; i++) {

			if(subCategoryItemsTexture[i].GetComponent<SubCategoryProperties>().hangiKategoriyeAit == this.GetComponentInChildren<Text>().text && subCategoryItemsTexture[i].GetComponent<SubCategoryProperties>().isActiveMine)
			{
				subCategoryItemsTexture[i].SetActive(true);
			}else{
				subCategoryItemsTexture[i].SetActive(false);
			}

            // The label match alone, without isActiveMine, sets the navigation text, which ends up
            // equal to this object's own label.
            if (subCategoryItemsTexture[i].GetComponent<SubCategoryProperties>().hangiKategoriyeAit == this.GetComponentInChildren<Text>().text)
            {
                textureNavigationText.text = subCategoryItemsTexture[i].GetComponent<SubCategoryProperties>().hangiKategoriyeAit;
            }
		}
		
		for (int i = 0; i < categoryItemsTexture.Length; i++) 
		{
			
			categoryItemsTexture[i].SetActive(false);
		}
		
		for (int i = 0; i < contentItemsTexture.Length; i++) 
		{
			
			contentItemsTexture[i].SetActive(false);
		}
		transform.parent.GetComponent<ResizeScrollRectContent>().activeItemCountInContent = 0;
		transform.parent.GetComponent<ResizeScrollRectContent>().ResizeIt();
    }
}
