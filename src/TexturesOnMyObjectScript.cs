/*
 * Lists the catalog textures used on the selected scene object in a details panel. Start wires
 * InfoTexturesInObjectButton either to ShowSelectedObjectTextures or to the offer screen,
 * depending on whether TouchControl on SceneObjects has an object selected at that moment.
 * ShowSelectedObjectTextures checks the selection again. It then builds one detail entry for each
 * catalog item whose kumas name matches a renderer's main texture name. Finally it fills the
 * selected object's own fields from its ObjectProperties and refreshes the mail template.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TexturesOnMyObjectScript : MonoBehaviour {

    /// <summary>
    /// Every detail entry created is added here; Awake gives it a fresh empty list.
    /// </summary>
    public List<GameObject> textureObjects ;
    public GameObject textureDetailItem;
    
    /// <summary>
    /// Scratch flag for the duplicate check, reset to false after each renderer and at the end of
    /// ShowSelectedObjectTextures.
    /// </summary>
    bool zatenVar ;

    void Awake()
    {
        textureObjects = new List<GameObject>();
    }
    
    
   
    
    /// <summary>
    /// The choice is fixed when Start runs; a later change of selection does not rewire the button.
    /// </summary>
    void Start()
    {
        

        if(GameObject.Find("SceneObjects").GetComponent<TouchControl>().IsObjectSelected)
        {
            GameObject.Find("InfoTexturesInObjectButton").GetComponent<Button>().onClick.AddListener(() => { ShowSelectedObjectTextures(); });
        }
        else
        {
            GameObject.Find("InfoTexturesInObjectButton").GetComponent<Button>().onClick.AddListener(() => { GameObject.Find("SCRIPTS").GetComponent<OfferSystem>().ShowOffer(); });
        }
    }

// Update is called once per frame
	void Update () {
	
	}
    
    public void ShowSelectedObjectTextures()
    {
        // Covers the case where the button was wired while an object was selected but nothing is
        // selected now.
        if(!GameObject.Find("SceneObjects").GetComponent<TouchControl>().IsObjectSelected)
        {
            GameObject.Find("SCRIPTS").GetComponent<OfferSystem>().ShowOffer();
            return;
        }
        
        GameObject.Find("SCRIPTS").GetComponent<GUIScript>().OpenObjectsTexturesPanel();

        Debug.Log(zatenVar);

        Renderer[] objeRenderlari = GameObject.Find("SceneObjects").GetComponent<TouchControl>().selectedObject.GetComponentsInChildren<Renderer>();
        GameObject[] kumaslar = GameObject.Find("SCRIPTS").GetComponent<CatalogActivationSystem>().contentItemsTexture;

        // Renderers sharing a main texture name are listed once: the inner loop marks a renderer
        // when any later one has the same name, so only the last of them is matched. Example:
        // textures A, B, A on renderers 0, 1, 2 skip renderer 0 and process 1 and 2.
        for (int rendererIndex = 0; rendererIndex < objeRenderlari.Length; rendererIndex++)
        {
            for (int otherIndex = rendererIndex; otherIndex < objeRenderlari.Length; otherIndex++)
            {
               
                // The inner loop starts at rendererIndex, so its first step compares a renderer
                // with itself and the index check skips that. Renderers without a main texture
                // never count as duplicates.
                if ((rendererIndex != otherIndex) && ( objeRenderlari[rendererIndex].material.mainTexture != null ) && ( objeRenderlari[otherIndex].material.mainTexture != null ) && 
                    (objeRenderlari[rendererIndex].material.mainTexture.name == objeRenderlari[otherIndex].material.mainTexture.name) )
                {
                    zatenVar = true;
                }
                
          
            }
            if (zatenVar == false)
            {
	            // Matching is by texture name, so every catalog item whose kumas carries that name
	            // adds its own entry.
	            for(int i = 0 ; i < kumaslar.Length;i++)
				{
					if((objeRenderlari[rendererIndex].material.mainTexture != null) && 
						(kumaslar[i].GetComponent<TextureProperties>().kumas.name == objeRenderlari[rendererIndex].material.mainTexture.name ))
					{
                        GameObject detailItem = Instantiate(textureDetailItem);
                        // Passing false keeps the prefab's local layout values instead of
                        // preserving its world position under the new parent.
                        detailItem.transform.SetParent(GameObject.Find("SelectedObjectTexturesContent").transform,false);

                        detailItem.transform.FindChild("TexturePreviewRawImg").GetComponent<RawImage>().texture = kumaslar[i].GetComponent<TextureProperties>().kumas;

                        detailItem.transform.FindChild("TextrDetailSeriText").GetComponent<Text>().text = kumaslar[i].GetComponent<TextureProperties>().serisi;
                        detailItem.transform.FindChild("TextrDetailDokuAdiText").GetComponent<Text>().text = kumaslar[i].GetComponent<TextureProperties>().dokuAdi;
                        detailItem.transform.FindChild("TextrDetailMarkaText").GetComponent<Text>().text = kumaslar[i].GetComponent<TextureProperties>().markaAdi;
                        detailItem.transform.FindChild("TextrDetailKoduText").GetComponent<Text>().text = kumaslar[i].GetComponent<TextureProperties>().kodu;
                        detailItem.transform.FindChild("TextrDetailRenkText").GetComponent<Text>().text = kumaslar[i].GetComponent<TextureProperties>().rengi;
                        detailItem.transform.FindChild("TextrDetailTurText").GetComponent<Text>().text = kumaslar[i].GetComponent<TextureProperties>().turu;
                        detailItem.transform.FindChild("TextrDetailAciklamaText").GetComponent<Text>().text = kumaslar[i].GetComponent<TextureProperties>().aciklamasi;
                        detailItem.GetComponent<TextureDetailItemURL>().TextureURL = kumaslar[i].GetComponent<TextureProperties>().urunSayfaURL;
                        
                            
                        textureObjects.Add(detailItem);
                        GameObject.Find("SelectedObjectTexturesContent").GetComponent<ResizeScrollRectContentDetail>().ResizeIt();
					}
				}
            }
            zatenVar = false;
        }
        zatenVar = false;
		// These fields come from the selected object's ObjectProperties, independent of the
		// matched textures.
		GameObject.Find("ObjPreviewRawImg").GetComponent<RawImage>().texture = GameObject.Find("SceneObjects").GetComponent<TouchControl>().selectedObject.GetComponent<ObjectProperties>().onizlemesi;
		
        GameObject.Find("ObjDetailModelText").GetComponent<Text>().text = GameObject.Find("SceneObjects").GetComponent<TouchControl>().selectedObject.GetComponent<ObjectProperties>().model;
        GameObject.Find("ObjDetailUrunAdiText").GetComponent<Text>().text = GameObject.Find("SceneObjects").GetComponent<TouchControl>().selectedObject.GetComponent<ObjectProperties>().objeninIsmi;
        GameObject.Find("ObjDetailMarkaText").GetComponent<Text>().text = GameObject.Find("SceneObjects").GetComponent<TouchControl>().selectedObject.GetComponent<ObjectProperties>().markaAdi;
        GameObject.Find("ObjDetailKoduText").GetComponent<Text>().text = GameObject.Find("SceneObjects").GetComponent<TouchControl>().selectedObject.GetComponent<ObjectProperties>().kodu;
        GameObject.Find("ObjDetailRenkText").GetComponent<Text>().text = GameObject.Find("SceneObjects").GetComponent<TouchControl>().selectedObject.GetComponent<ObjectProperties>().rengi;
        GameObject.Find("ObjDetailTurText").GetComponent<Text>().text = GameObject.Find("SceneObjects").GetComponent<TouchControl>().selectedObject.GetComponent<ObjectProperties>().turu;
        GameObject.Find("ObjDetailAciklamaText").GetComponent<Text>().text = GameObject.Find("SceneObjects").GetComponent<TouchControl>().selectedObject.GetComponent<ObjectProperties>().aciklamasi;
        GameObject.Find("SCRIPTS").GetComponent<myEmailTemplateString>().CalculateMailTemp();

        // The panel is opened at the start and again here after all entries and fields are filled.
        GameObject.Find("SCRIPTS").GetComponent<GUIScript>().OpenObjectsTexturesPanel();
    }
}
