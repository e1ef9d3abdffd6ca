/*
 * Carries one catalog texture's data and drives what happens when its tile is used. Start marks
 * the item active and wires the child Button to OpenTextureDetailPanel. When a kumas texture is
 * set, Start also shows it on the tile and adds two pointer-down handlers: one starts the
 * download, the other asks GUIScript for a preview. OpenTextureDetailPanel fills the shared detail
 * panel and also triggers the download. DownloadAndCache loads the asset bundle at MaterialAddress
 * and takes its Material and texture into material and kumas. It then applies the material through
 * GUIScript.ClickTexture and hides the loading panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class TextureProperties : MonoBehaviour {

    public bool isActiveMine;
	public string enAltKategorisi;
	public Material material;
	public Texture2D kumas;
	public string markaAdi;
	public string serisi;
	public string dokuAdi;
	public string kodu;
	public string rengi;
	public string turu;
	public string aciklamasi;
    public string urunSayfaURL;
	public float defaultTilingDegeri;
	public bool useTilingToggle;
    public string MaterialAddress; // The URL of the assetbundle
    public GameObject CachedMaterial;

	// Use this for initialization
	void Start () {
        isActiveMine = true;

		if(GetComponentInChildren<Button>() != null)
		{
			GetComponentInChildren<Button>().onClick.AddListener(() => { OpenTextureDetailPanel(); });
		}
		
		if(kumas != null)
		{
			
            EventTrigger trigger = this.GetComponentInChildren<EventTrigger>();
            EventTrigger.Entry entry = new EventTrigger.Entry();
            
            entry.eventID = EventTriggerType.PointerDown;
            entry.callback.AddListener( ( eventData ) => { CheckTextureIsDownloaded(); } );

            trigger.delegates.Add( entry );

            EventTrigger.Entry entry2 = new EventTrigger.Entry();
            
            entry2.eventID = EventTriggerType.PointerDown;
            entry2.callback.AddListener( ( eventData2 ) => { GameObject.Find("SCRIPTS").GetComponent<GUIScript>().TexturePreview(this.gameObject); } );

            trigger.delegates.Add( entry2 );
			this.GetComponentInChildren<RawImage>().texture = kumas;
		}
	}
	
	public void OpenTextureDetailPanel()
	{
		
		// The first call only enables the Animator; later calls set its Open flag when it is
		// false.
		if(GameObject.Find ("TextureDetailPanel").GetComponent<Animator>().enabled == false)
			
		{
			
			GameObject.Find ("TextureDetailPanel").GetComponent<Animator>().enabled = true;
			
		}else{
			
			if(GameObject.Find ("TextureDetailPanel").GetComponent<Animator>().GetBool("Open") == false) {
				
				GameObject.Find ("TextureDetailPanel").GetComponent<Animator>().SetBool("Open" ,true);
			}
		}


		
		// Keeps the texture's aspect ratio at the image's current width: a 1024 by 512 texture in
		// a 256 wide image gives oran 4 and a height of 128. Dividing the int width by the float
		// sizeDelta.x is float division.
		float oran = kumas.width / GameObject.Find ("TextureImage").GetComponent<RectTransform> ().sizeDelta.x ;
		GameObject.Find ("TextureImage").GetComponent<RectTransform> ().sizeDelta = new Vector2 (GameObject.Find ("TextureImage").GetComponent<RectTransform> ().sizeDelta.x, kumas.height / oran);
		
		GameObject.Find ("TextureImage").GetComponent<RawImage> ().texture = kumas;
        GameObject.Find("SeriText").GetComponent<Text>().text = serisi;
        GameObject.Find("DokuAdiText").GetComponent<Text>().text = dokuAdi;
        GameObject.Find("KoduText").GetComponent<Text>().text = kodu;
        GameObject.Find("RengiText").GetComponent<Text>().text = rengi;
        GameObject.Find("TuruText").GetComponent<Text>().text = turu;
        GameObject.Find("AciklamaText").GetComponent<Text>().text = aciklamasi;
        GameObject.Find("BrandNameText").GetComponent<Text>().text = markaAdi;

        GameObject.Find("SCRIPTS").GetComponent<GUIScript>().openedInfoTextureGO = this.gameObject;
        

        GameObject.Find("UseTilingToggle").GetComponent<Toggle>().isOn = useTilingToggle;


        if (urunSayfaURL != string.Empty)
        {
            // Clearing listeners first keeps repeated openings from stacking several GoToURL
            // calls; with an empty URL the button is left with no listener.
            GameObject.Find("LinkToURL").GetComponentInChildren<Button>().onClick.RemoveAllListeners();
            GameObject.Find("LinkToURL").GetComponentInChildren<Button>().onClick.AddListener(() => { GoToURL(); });
        }
        else
        {
            GameObject.Find("LinkToURL").GetComponentInChildren<Button>().onClick.RemoveAllListeners();
        }
        CheckTextureIsDownloaded();
	}
	
    public void GoToURL()
    {
        Application.OpenURL(urunSayfaURL);
    }
	
	
	void CheckTextureIsDownloaded()
	{
        // The loading panel is shown here and hidden again on each path through DownloadAndCache.
        GameObject.Find("SCRIPTS").GetComponent<GUIScript>().LoadingPanel.SetActive(true);
        this.DownloadTexture();
	}
    
    public void DownloadTexture() 
    {
       
        Debug.Log("Download started:" + this.kodu);
        // Start a download of the given URL
        StartCoroutine(DownloadAndCache());
    }

    IEnumerator DownloadAndCache ()
    {
        // Version 1 is passed, so a cached bundle for MaterialAddress is reused instead of fetched
        // again while that version number stays the same.
        using(WWW www = WWW.LoadFromCacheOrDownload(MaterialAddress, 1))
        {

            
            // Wait for download to complete
            while(!www.isDone)
            {
                yield return null;
            }
            yield return www;

            if(www.error != null)
            {
                GameObject.Find("SCRIPTS").GetComponent<GUIScript>().LoadingPanel.SetActive(false);
                // An error containing already applies the current material field, takes kumas from
                // it and then goes on to the bundle code below. Any other error shows
                // NoInternetConnection for 3 seconds and ends the coroutine.
                if (www.error.Contains("already"))
                {
                    GameObject.Find("SCRIPTS").GetComponent<GUIScript>().LoadingPanel.SetActive(false);
                    GameObject.Find("SCRIPTS").GetComponent<GUIScript>().ClickTexture(material);
                    this.kumas = material.mainTexture as Texture2D;
                }
                else
                {
                    GameObject.Find("SCRIPTS").GetComponent<GUIScript>().LoadingPanel.SetActive(false);
                    GameObject.Find("SCRIPTS").GetComponent<GUIScript>().NoInternetConnection.SetActive(true);
                    yield return new WaitForSeconds(3f);
                    GameObject.Find("SCRIPTS").GetComponent<GUIScript>().NoInternetConnection.SetActive(false);
                    Debug.Log(www.error);
                    yield break;
                }
                

               

            }
			AssetBundle bundle = www.assetBundle;
			if(bundle != null)
			{
				// When the bundle holds several materials, the loop leaves the last one in
				// material and kumas.
				AssetBundleRequest bundles = bundle.LoadAllAssetsAsync<Material>();
				for (int i = 0; i < bundles.allAssets.Length; i++) 
				{
			 
					this.material = bundles.allAssets[i] as Material;
					this.kumas = material.mainTexture as Texture2D;
				}
			}
            
        }

		// Runs after the using block has disposed the WWW object; on the already path,
		// ClickTexture is called a second time here.
		GameObject.Find("SCRIPTS").GetComponent<GUIScript>().ClickTexture(material);
		GameObject.Find("SCRIPTS").GetComponent<GUIScript>().LoadingPanel.SetActive(false);
    }
}
