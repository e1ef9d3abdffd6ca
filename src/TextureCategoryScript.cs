/*
 * Makes a category button in the texture catalog show either its texture items or its
 * subcategories, chosen once at Start from altKategorisiVarMi on the same object's
 * CategoryProperties. Both handlers fetch the three item arrays from the CatalogActivationSystem
 * on SCRIPTS at click time and match items against the label of this object's first child Text.
 * They then update TextureNavigationText, hide the other groups and have the parent's
 * ResizeScrollRectContent relayout.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TextureCategoryScript : MonoBehaviour {

    
	GameObject[] contentItemsTexture; 
	GameObject[] subCategoryItemsTexture; 
	GameObject[] categoryItemsTexture;

    Text textureNavigationText;
	// Use this for initialization
    void Awake()
    {

    }
	void Start () {
       
		

		if(GetComponent<CategoryProperties>().altKategorisiVarMi ==false)
		{
			GetComponent<Button>().onClick.AddListener(() => { OpenTextureItems(); });
		}else
		{
			GetComponent<Button>().onClick.AddListener(() => { OpenSubCategories(); });
		}
		
		
		
	    
	}
	
	/// <summary>
	/// Turns on only matching items whose isActiveMine is true and leaves non-matching items as
	/// they are; the navigation label is set on a name match alone, whatever isActiveMine says.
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
			}

            if(contentItemsTexture[i].GetComponent<TextureProperties>().enAltKategorisi == this.GetComponentInChildren<Text>().text)
            {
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
		// The relayout comes after every SetActive change in this method, so ResizeIt runs on the
		// final active states.
		transform.parent.GetComponent<ResizeScrollRectContent>().activeItemCountInContent = 0;
		transform.parent.GetComponent<ResizeScrollRectContent>().ResizeIt();
		
	}
	
	/// <summary>
	/// Unlike OpenTextureItems, every subcategory is set explicitly: on when it belongs to this
	/// category's label and isActiveMine is true, otherwise off.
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

            if(subCategoryItemsTexture[i].GetComponent<SubCategoryProperties>().hangiKategoriyeAit == this.GetComponentInChildren<Text>().text)
            {
                // The value written equals this category's own label, so the navigation text
                // becomes that label once any subcategory belongs to it.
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
		
	// Update is called once per frame
	void Update () {
	
	}
}
