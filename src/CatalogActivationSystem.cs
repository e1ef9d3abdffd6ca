using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

/// <summary>
/// katalogAktiveEdildiMi in PlayerPrefs holds the mode: 0 before any download (also the GetInt
/// default for a missing key), 1 after a standard download and 2 after a catalog download.
/// katalogdaGuncellemeVar is 1 or 2 when that mode's server manifest differs from the stored one,
/// and 0 otherwise.
/// </summary>
public class CatalogActivationSystem : MonoBehaviour {

    /// <summary>
    /// Panels for the flow: first panel, then the optional catalog entry panel, then confirmation,
    /// then progress and completion; the two text objects are the network and catalog-number error
    /// notices.
    /// </summary>
    public GameObject firstStartPanel, AreYouSureToDownloadPanel, progressPanel, progressCompletedPanel, catalogEntryPanel ,checkInternetText, chectCatalogText;
    public InputField catalogNumberInput;
    public Text currentPackageText, totalPackageText, downloadSizeText;

    public Slider percentageSlider;
    public Text percentageText;
    /// <summary>
    /// textureContentGO, objectContentGO and sceneContentGO are the parents that bundle prefabs are
    /// instantiated under, chosen by tag; turnOffControlsPanelGO is shown together with the first
    /// panel.
    /// </summary>
    public GameObject textureContentGO, objectContentGO, sceneContentGO, turnOffControlsPanelGO, firstPanelCloseButtonGO, guncellemeVarTextCatalogGO, guncellemeVarTextStandartGO;

    /// <summary>
    /// Manifest entries shared between the size coroutines, which fill it, and the download and
    /// cache coroutines, which split each entry on '-': e.g. "walls-4-12" gives bundle
    /// walls.unity3d, cache version 4 and size 12.
    /// </summary>
    private string[] toDownloadFiles;
 

    /// <summary>
    /// totalDownloadSize is the running sum of the size fields, zeroed by the panel and click
    /// handlers before a new sum; localFileSizeTotal is subtracted from it for the shown size and
    /// is only ever set to 0 here.
    /// </summary>
    private int totalDownloadSize, localFileSizeTotal;
    /// <summary>
    /// True when the last selection was the standard set; DownloadIzin reads it to pick which
    /// download coroutine to start.
    /// </summary>
    private bool selectionModeIsStandartParam;

    /// <summary>
    /// Tab buttons that the cache coroutines disable while content is being rebuilt and enable
    /// again at their end.
    /// </summary>
    public Button objectsButton, scenesButton, texturesButton;
    /// <summary>
    /// These arrays are refilled by tag searches at the end of each download or cache coroutine.
    /// </summary>
    public GameObject[] subCategoryItemsTexture, categoryItemsTexture, contentItemsTexture;
    public Text texturesNavigationText;
    public GameObject[] contentItemsObject, subCategoryItemsObject, categoryItemsObject;
    public Text objectNavigationText;
    public GameObject[] sceneItems;

    /// <summary>
    /// Runs as a coroutine. It first waits for vip.txt: only the exact texts "0" to "3" set
    /// whichVIP and its PlayerPref, and any other text leaves both unchanged.
    /// </summary>
    IEnumerator Start()
    {
        using (WWW www = new WWW(Assets.ObteNixConfiguration.DOWNLOAD_LOCATION + "standartpaketler/vip.txt"))
        {

            yield return www;
            if (www.text == "0")
            {
                whichVIP = 0;
                PlayerPrefs.SetInt("whichVIP",0);
            }
            if (www.text == "1")
            {
                whichVIP = 1;
                PlayerPrefs.SetInt("whichVIP", 1);
            }
            if (www.text == "2")
            {
                whichVIP = 2;
                PlayerPrefs.SetInt("whichVIP", 2);
            }
            if (www.text == "3")
            {
                whichVIP = 3;
                PlayerPrefs.SetInt("whichVIP", 3);
            }
        }

        print("katalogAktiveEdildiMi: " + PlayerPrefs.GetInt("katalogAktiveEdildiMi"));
        // A first run lands here: controls are blocked and the first panel opens without its close
        // button, so a mode has to be picked.
        if (PlayerPrefs.GetInt("katalogAktiveEdildiMi") == 0)
        {
            turnOffControlsPanelGO.SetActive(true);
            firstStartPanel.SetActive(true);
            firstPanelCloseButtonGO.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("katalogAktiveEdildiMi") == 1)
        {

            // The cache coroutine starts before the update check and runs alongside it, loading
            // from the stored manifest, so the check only changes the notices and
            // katalogdaGuncellemeVar, not what loads in this session.
            StartCoroutine(StandartModeCache());
            updateDurumText.text = "Katalog Güncel.";
            guncellemeVarTextGO.SetActive(false);
            firstPanelCloseButtonGO.SetActive(true);
            //guncel standart mı kontrol ediyor
            using (WWW www = new WWW(Assets.ObteNixConfiguration.DOWNLOAD_LOCATION + "standartpaketler/standart.txt"))
            {

                yield return www;
                // On a fetch error the check is dropped, and katalogdaGuncellemeVar keeps its
                // value, which is 0 after the scene reload creates this component anew.
                if (www.error != null)
                {
                    yield break;
                }
                // Any text difference from the stored manifest counts as an update, not a version
                // comparison: e.g. one entry's version going from 3 to 4 sets the flag to 1.
                if (PlayerPrefs.GetString("wwwTextLocal") != www.text)
                {
                    katalogdaGuncellemeVar = 1;
                    updateDurumText.text = "Katalogta Güncelleme Mevcut.";
                    guncellemeVarTextGO.SetActive(true);
                    guncellemeVarTextStandartGO.SetActive(true);
                }
                else
                {
                    katalogdaGuncellemeVar = 0;
                }
            }
         

        }
        else if (PlayerPrefs.GetInt("katalogAktiveEdildiMi") == 2)
        {
            // Catalog mode follows the same flow: the stored catalog number picks the manifest
            // URL, and a difference from wwwTextLocalCatalog sets the flag to 2.
            StartCoroutine(CatalogModeCache());
            updateDurumText.text = "Katalog Güncel.";
            guncellemeVarTextGO.SetActive(false);
            firstPanelCloseButtonGO.SetActive(true);
            using (WWW www = new WWW(Assets.ObteNixConfiguration.DOWNLOAD_LOCATION + PlayerPrefs.GetString("katalogNumaram") + "/katalog.txt"))
            {

                yield return www;
                if (www.error != null)
                {
                    yield break;
                }
                if (PlayerPrefs.GetString("wwwTextLocalCatalog") != www.text)
                {
                    katalogdaGuncellemeVar = 2;
                    updateDurumText.text = "Katalogta Güncelleme Mevcut.";
                    guncellemeVarTextGO.SetActive(true);
                    guncellemeVarTextCatalogGO.SetActive(true);
                }
                else
                {
                    katalogdaGuncellemeVar = 0;
                }
            }
        }

    }


    void Update()
    {
        // Pressing P wipes every PlayerPref and the bundle cache, so the next Start takes the
        // first-run path again.
        if (Input.GetKeyDown(KeyCode.P))
        {
            PlayerPrefs.DeleteAll();
            Caching.CleanCache();
        }
        // Copied every frame, so the label follows katalogNumaram as soon as a download stores it.
        katalogIsmiText.text = PlayerPrefs.GetString("katalogNumaram");
    }

    #region FIRST PANEL BUTTON FUNCTIONS

    /// <summary>
    /// Zeroes both size totals so the next sum starts from 0, closes the right panel through the
    /// GUIScript on the SCRIPTS object, and shows the first panel with the control blocker.
    /// </summary>
    public void OpenFirstPanel()
    {
      
        totalDownloadSize = 0;
        localFileSizeTotal = 0;
        GameObject.Find("SCRIPTS").GetComponent<GUIScript>().CloseRightPanel();
        firstStartPanel.SetActive(true);
        turnOffControlsPanelGO.SetActive(true);
        

    }

    /// <summary>
    /// Start hides the close button on a first run and shows it once a mode is stored.
    /// </summary>
    public void CloseFirstPanel()
    {
        

        firstStartPanel.SetActive(false);
        
        turnOffControlsPanelGO.SetActive(false);
    
    }


    /// <summary>
    /// Also zeroes the totals, since a catalog lookup may have added sizes before the user backed
    /// out.
    /// </summary>
    public void BackToFirstPanel()
    {
        totalDownloadSize = 0;
        localFileSizeTotal = 0;
        catalogEntryPanel.SetActive(false);
        firstStartPanel.SetActive(true);
    }

    /// <summary>
    /// Closes the completion panel and lifts the control blocker.
    /// </summary>
    public void CloseProgressCompletedPanel()
    {
        turnOffControlsPanelGO.SetActive(false);
        progressCompletedPanel.SetActive(false);
    }
    #endregion

    #region SELECTİON PANEL BUTTON FUNCTIONS
    /// <summary>
    /// Does nothing while the standard set is active and unchanged on the server. Otherwise it
    /// fetches the standard manifest and leaves it to CalcTotalDownSize to open the confirmation
    /// panel.
    /// </summary>
    public void StandartModeClick()
    {

        if (katalogdaGuncellemeVar != 1 && PlayerPrefs.GetInt("katalogAktiveEdildiMi") == 1)
        {
            return;
        }

        // When switching from catalog mode, varolanKatalogSilinecekText is shown; DownloadIzin
        // then clears the cache before the standard download.
        if (PlayerPrefs.GetInt("katalogAktiveEdildiMi") == 2)
        {
            varolanKatalogSilinecekText.SetActive(true);
        }
        else
        {
            varolanKatalogSilinecekText.SetActive(false);
        }
        
        checkInternetText.SetActive(false);
        chectCatalogText.SetActive(false);
        totalDownloadSize = 0;
        // Set before the coroutine starts, because DownloadIzin, which runs only after the
        // confirmation panel opens, reads it to choose the standard download.
        selectionModeIsStandartParam = true;
        StartCoroutine(CalcTotalDownSize(Assets.ObteNixConfiguration.DOWNLOAD_LOCATION + "standartpaketler/standart.txt"));
    }

    /// <summary>
    /// Mirrors StandartModeClick for catalogs: while a catalog is active with no pending catalog
    /// update, it returns at once.
    /// </summary>
    public void CatalogModeClick()
    {

        if (katalogdaGuncellemeVar != 2 && PlayerPrefs.GetInt("katalogAktiveEdildiMi") == 2)
        {
            return;
        }

        checkInternetText.SetActive(false);
        chectCatalogText.SetActive(false);
        totalDownloadSize = 0;
        firstStartPanel.SetActive(false);
        // A pending catalog update reuses the stored number and goes straight to the size check.
        // Otherwise the entry panel asks for a number.
        if (katalogdaGuncellemeVar != 2)
        {
            catalogEntryPanel.SetActive(true);
        }
        else
        {
            varolanKatalogSilinecekText.SetActive(false);
            StartCoroutine(CalcTotalDownSizeCatalog(Assets.ObteNixConfiguration.DOWNLOAD_LOCATION + PlayerPrefs.GetString("katalogNumaram") + "/katalog.txt"));
        }
        
        selectionModeIsStandartParam = false;
    }
    #endregion

    #region CATALOG ENTRY PANEL BUTTON FUNCTIONS
    /// <summary>
    /// Shows varolanKatalogSilinecekText while the standard set is active, because a confirmed
    /// catalog download clears the cache in that case.
    /// </summary>
    public void CatalogNumberInputClick()
    {

        if (PlayerPrefs.GetInt("katalogAktiveEdildiMi") == 1)
        {
            varolanKatalogSilinecekText.SetActive(true);
        }
        else
        {
            varolanKatalogSilinecekText.SetActive(false);
        }
        // The coroutine started below only runs up to its first yield here, so the flag is cleared
        // first and an earlier lookup's result is never taken for this number; the lookup closes
        // the panel for a valid number, and the download stores it.
        catalogNumberIsTrue = false;
        StartCoroutine(CalcTotalDownSizeCatalog(Assets.ObteNixConfiguration.DOWNLOAD_LOCATION + catalogNumberInput.text + "/katalog.txt"));
        if (catalogNumberIsTrue)
        {
            PlayerPrefs.SetString("katalogNumaram", catalogNumberInput.text);
            catalogEntryPanel.SetActive(false);
        }
   
 
    }
    #endregion

    #region ARE YOU SURE TO DOWNLOAD PANEL BUTTON FUNCTIONS
    /// <summary>
    /// Only 0 and 1 act: 0 returns to the first panel, 1 starts the download for the selected mode,
    /// and any other value is ignored.
    /// </summary>
    public void DownloadIzin(int izin)
    {
        //0: YOK
        //1: VAR
        //IZIN YOK ANLAMINDA ONCEKI PANELE DON
        if (izin == 0)
        {

            firstStartPanel.SetActive(true);
            AreYouSureToDownloadPanel.SetActive(false);

            return;
        }
        if (izin == 1 && selectionModeIsStandartParam)
        {
            // With a catalog active and no catalog update pending, the bundle cache is emptied
            // before the standard download.
            if (PlayerPrefs.GetInt("katalogAktiveEdildiMi") == 2 && katalogdaGuncellemeVar != 2)
            {
                Caching.CleanCache();
            }
            StartCoroutine(StandartModeDownloadAndCache());
        }
        if (izin == 1 && !selectionModeIsStandartParam)
        {
            // The reverse case: with the standard set active and no standard update pending, the
            // cache is emptied before the catalog download.
            if (PlayerPrefs.GetInt("katalogAktiveEdildiMi") == 1 && katalogdaGuncellemeVar != 1)
            {
                Caching.CleanCache();
            }
            StartCoroutine(CatalogModeDownloadAndCache());
        }
    }
    #endregion

    #region CALCULATE DOWNLOAD SIZE COROUTINES
    IEnumerator CalcTotalDownSize(string url)
    {
        using (WWW www = new WWW(url))
        {
            yield return www;
            if (www.error != null)
            {


                toDownloadFiles = PlayerPrefs.GetString("wwwTextLocal").Split(',');

                checkInternetText.SetActive(true);


                yield break;
            }

            toDownloadFiles = www.text.Split(',');

            // Stored before the emptiness check. This text is what the next Start compares against
            // and what StandartModeCache reads.
            PlayerPrefs.SetString("wwwTextLocal", www.text);

            // Splitting an empty string gives one empty entry, which is how an empty manifest is
            // detected.
            if (toDownloadFiles.Length == 1 && toDownloadFiles[0] == string.Empty)
            {

                checkInternetText.SetActive(true);
                yield break;
            }

            for (int i = 0; i < toDownloadFiles.Length; i++)
            {
                // The third dash field is the size: e.g. "a-1-10,b-2-5" sums to 15. A field that
                // is missing or not an integer throws here, which ends the coroutine before the
                // panel opens.
                int toDownloadFileSizeInt = Convert.ToInt32(toDownloadFiles[i].Split('-')[2]);
        
                    totalDownloadSize += toDownloadFileSizeInt;
                

                Debug.Log(totalDownloadSize);
            }


            if (katalogdaGuncellemeVar == 1)
            {
           

                localFileSizeTotal = 0;
            }

            firstStartPanel.SetActive(false);
            AreYouSureToDownloadPanel.SetActive(true);

            // For a first download or a switch, the size is shown (e.g. 15 - 0 gives "15 MB"). For
            // an update, the size text is blanked and the info text moves to y 30 within its
            // anchor.
            if (katalogdaGuncellemeVar != 1)
            {
                downloadSizeText.text = (totalDownloadSize - localFileSizeTotal).ToString() + " MB";
                updateinfotext.text = "Katalog İndirilecek. Emin Misiniz ?";
            }
            else if (katalogdaGuncellemeVar == 1)
            {
                downloadSizeText.text = string.Empty;
                updateinfotext.rectTransform.anchoredPosition = new Vector2(updateinfotext.rectTransform.anchoredPosition.x, 30);
                updateinfotext.text = "Katalog Güncellemeleri İndirilecek. Emin Misiniz ?";
            }

        }
    }

	#endregion
	/// <summary>
	/// General update notice that Start shows when the stored manifest differs from the server's.
	/// </summary>
	public GameObject guncellemeVarTextGO;
	public Text updateDurumText;
	public GameObject varolanKatalogSilinecekText;

    public GameObject FirstLoadingPanel;
    /// <summary>
    /// Set by Start to 0, 1 or 2. The click handlers, size coroutines and DownloadIzin branch on it
    /// to tell an update of the active mode from a first download or a switch.
    /// </summary>
    private int katalogdaGuncellemeVar;
    #region STANDART MODE COROUTINES
    /// <summary>
    /// Runs after confirmation. It downloads each standard entry through the version cache,
    /// instantiates its tagged prefabs, prepares the lists, stores mode 1 and reloads the scene.
    /// </summary>
    IEnumerator StandartModeDownloadAndCache()
    {
        // Wait for the Caching system to be ready
        while (!Caching.ready)
            yield return null;

        AreYouSureToDownloadPanel.SetActive(false);
        progressPanel.SetActive(true);
        
        // The package counter shows i + 1 against this total while each bundle loads.
        totalPackageText.text = toDownloadFiles.Length.ToString();

        for (int i = 0; i < toDownloadFiles.Length; i++)
        {
            string toDownloadFileName = toDownloadFiles[i].Split('-')[0];
            string toDownloadVersion = toDownloadFiles[i].Split('-')[1];
            string toDownloadFileSize = toDownloadFiles[i].Split('-')[2];


            Debug.Log(toDownloadFileName + "+" + toDownloadFileSize);

            // LoadFromCacheOrDownload takes the entry's version, so a bundle already cached at
            // that version is loaded from disk rather than downloaded again.
            using (WWW www = WWW.LoadFromCacheOrDownload(Assets.ObteNixConfiguration.DOWNLOAD_LOCATION + "standartpaketler/" + toDownloadFileName + ".unity3d", Convert.ToInt32(toDownloadVersion)))
            {
                currentPackageText.text = (i + 1).ToString();
                while (!www.isDone)
                {
                    percentageSlider.value = www.progress * 100;
                    percentageText.text = "%" + percentageSlider.value.ToString("0");
                    yield return null;
                }
                yield return www;

                // A failed package ends the whole download. Prefabs from earlier packages stay
                // instantiated, but the mode is not stored and the scene is not reloaded.
                if (www.error != null)
                {
					
                    progressPanel.SetActive(false);
                    firstStartPanel.SetActive(true);
                    SunucuHatasiText.SetActive(true) ;
                    Debug.Log("Standart package download failed.");
                    yield break;
                }

                AssetBundle bundle = www.assetBundle;

                AssetBundleRequest bundles = bundle.LoadAllAssetsAsync<GameObject>();

                for (int j = 0; j < bundles.allAssets.Length; j++)
                {

                    // Assets are routed by tag: the three texture tags go to textureContentGO, the
                    // three object tags to objectContentGO and ContentItemScene to sceneContentGO;
                    // other tags are not instantiated. SetParent with false keeps each prefab's
                    // local layout under its new parent.
                    if (((GameObject)bundles.allAssets[j]).tag != "Untagged")
                    {
                        if (((GameObject)bundles.allAssets[j]).tag == "CategoryItemTexture" || ((GameObject)bundles.allAssets[j]).tag == "ContentItemTexture" || ((GameObject)bundles.allAssets[j]).tag == "SubCategoryItemTexture")
                        {
                            GameObject instantGO = Instantiate((GameObject)bundles.allAssets[j]);
                            instantGO.transform.SetParent(textureContentGO.transform, false);
                        }

                        if (((GameObject)bundles.allAssets[j]).tag == "CategoryItemObject" || ((GameObject)bundles.allAssets[j]).tag == "ContentItemObject" || ((GameObject)bundles.allAssets[j]).tag == "SubCategoryItemObject")
                        {
                            GameObject instantGO = Instantiate((GameObject)bundles.allAssets[j]);
                            instantGO.transform.SetParent(objectContentGO.transform, false);
                        }

                        if (((GameObject)bundles.allAssets[j]).tag == "ContentItemScene")
                        {
                            GameObject instantGO = Instantiate((GameObject)bundles.allAssets[j]);
                            instantGO.transform.SetParent(sceneContentGO.transform, false);
                        }
                    }



                }

                // Unload the AssetBundles compressed contents to conserve memory
                bundle.Unload(false);



                // Final progress value for this package, shown until the next package starts.
                percentageSlider.value = www.progress * 100;
                percentageText.text = "%" + percentageSlider.value.ToString("0");

            } // memory is freed from the web stream (www.Dispose() gets called implicitly)

        }


        // Runs once every package is in. FindGameObjectsWithTag only returns active objects, so
        // the searches below must run while the new items are still active, before they are
        // hidden.
        progressPanel.SetActive(false);
        progressCompletedPanel.SetActive(true);
        //Texture Content Bilgilerini Alma
        categoryItemsTexture = GameObject.FindGameObjectsWithTag("CategoryItemTexture");
        contentItemsTexture = GameObject.FindGameObjectsWithTag("ContentItemTexture");
        subCategoryItemsTexture = GameObject.FindGameObjectsWithTag("SubCategoryItemTexture");

        // Content and subcategory items start hidden and categories shown, so navigation opens at
        // category level. Only the texture items are also flagged through isActiveMine.
        for (int i = 0; i < contentItemsTexture.Length; i++)
        {
            contentItemsTexture[i].SetActive(false);
            contentItemsTexture[i].GetComponent<TextureProperties>().isActiveMine = true;
        }

        for (int i = 0; i < subCategoryItemsTexture.Length; i++)
        {
            subCategoryItemsTexture[i].SetActive(false);
            subCategoryItemsTexture[i].GetComponent<SubCategoryProperties>().isActiveMine = true;
        }

        for (int i = 0; i < categoryItemsTexture.Length; i++)
        {
            categoryItemsTexture[i].SetActive(true);
            categoryItemsTexture[i].GetComponent<CategoryProperties>().isActiveMine = true;
        }


        //Object Content Bilgilerini Alma
        categoryItemsObject = GameObject.FindGameObjectsWithTag("CategoryItemObject");
        contentItemsObject = GameObject.FindGameObjectsWithTag("ContentItemObject");
        subCategoryItemsObject = GameObject.FindGameObjectsWithTag("SubCategoryItemObject");

        // The object lists get the same hide and show pattern without the isActiveMine flags.
        for (int i = 0; i < contentItemsObject.Length; i++)
        {
            contentItemsObject[i].SetActive(false);
        }

        for (int i = 0; i < subCategoryItemsObject.Length; i++)
        {
            subCategoryItemsObject[i].SetActive(false);
        }

        for (int i = 0; i < categoryItemsObject.Length; i++)
        {
            categoryItemsObject[i].SetActive(true);
        }

        //Scene Content Bilgileri Alma
        sceneItems = GameObject.FindGameObjectsWithTag("ContentItemScene");
        // Each container's activeItemCountInContent is reset to 0 before ResizeIt is called on it.
        GameObject.FindWithTag("SceneContentContainer").GetComponent<ResizeScrollRectContent>().activeItemCountInContent = 0;
        GameObject.FindWithTag("SceneContentContainer").GetComponent<ResizeScrollRectContent>().ResizeIt();


        GameObject.FindWithTag("TextureContentContainer").GetComponent<ResizeScrollRectContent>().activeItemCountInContent = 0;
        GameObject.FindWithTag("TextureContentContainer").GetComponent<ResizeScrollRectContent>().ResizeIt();
        texturesNavigationText.text = "Kumaş Kategorileri";

        
        GameObject.FindWithTag("ObjectContentContainer").GetComponent<ResizeScrollRectContent>().activeItemCountInContent = 0;
        GameObject.FindWithTag("ObjectContentContainer").GetComponent<ResizeScrollRectContent>().ResizeIt();
        objectNavigationText.text = "Obje Kategorileri";
		// Stored last, only after every package succeeded; the reload then makes Start take the
		// mode 1 path and rebuild everything through StandartModeCache.
		PlayerPrefs.SetInt("katalogAktiveEdildiMi", 1);
		PlayerPrefs.SetString ("katalogNumaram", "Standart Katalog");
        Application.LoadLevel(Application.loadedLevel);
    }


    /// <summary>
    /// Rebuilds the standard content at scene start, keeping the loading panel up and the three tab
    /// buttons disabled until the end.
    /// </summary>
    IEnumerator StandartModeCache()
    {
        FirstLoadingPanel.SetActive(true);
        objectsButton.enabled = false;
        texturesButton.enabled = false;
        scenesButton.enabled = false;

        // Reads the manifest from PlayerPrefs instead of the network, so the package list matches
        // the last successful fetch.
        toDownloadFiles = PlayerPrefs.GetString("wwwTextLocal").Split(',');
        // An empty stored manifest ends the coroutine here, with nothing instantiated.
        if (toDownloadFiles.Length == 1 && toDownloadFiles[0] == string.Empty)
        {

           
            yield break;
        }


        // Wait for the Caching system to be ready
        while (!Caching.ready)
            yield return null;

        for (int i = 0; i < toDownloadFiles.Length; i++)
        {
            string toDownloadFileName = toDownloadFiles[i].Split('-')[0];
            string toDownloadVersion = toDownloadFiles[i].Split('-')[1];
            string toDownloadFileSize = toDownloadFiles[i].Split('-')[2];


            Debug.Log(toDownloadFileName + "+" + toDownloadFileSize);

            // There is no progress UI here; the loading panel covers the wait.
            using (WWW www = WWW.LoadFromCacheOrDownload(Assets.ObteNixConfiguration.DOWNLOAD_LOCATION + "standartpaketler/" + toDownloadFileName + ".unity3d", Convert.ToInt32(toDownloadVersion)))
            {

          

                yield return www;

                // A package that cannot be had is skipped, so the rest still loads and the loading
                // panel closes.
                if (www.error != null)
                {
                    Debug.Log("WWW download had an error:" + www.error);
                    continue;
                }

                AssetBundle bundle = www.assetBundle;
                // Loads all assets synchronously, whereas the download coroutines use the async
                // request.
                GameObject[] bundles = bundle.LoadAllAssets<GameObject>();


                for (int j = 0; j < bundles.Length; j++)
                {
                    Debug.Log(bundles[j].name);


                    if (bundles[j].tag != "Untagged")
                    {
                        if (bundles[j].tag == "CategoryItemTexture" || bundles[j].tag == "ContentItemTexture" || bundles[j].tag == "SubCategoryItemTexture")
                        {
                            GameObject instantGO = Instantiate(bundles[j]);
                            instantGO.transform.SetParent(textureContentGO.transform, false);
                        }

                        if (bundles[j].tag == "CategoryItemObject" || bundles[j].tag == "ContentItemObject" || bundles[j].tag == "SubCategoryItemObject")
                        {
                            GameObject instantGO = Instantiate(bundles[j]);
                            instantGO.transform.SetParent(objectContentGO.transform, false);
                        }

                        if (bundles[j].tag == "ContentItemScene")
                        {
                            GameObject instantGO = Instantiate(bundles[j]);
                            instantGO.transform.SetParent(sceneContentGO.transform, false);
                        }
                    }
                }

                // Unload the AssetBundles compressed contents to conserve memory
                bundle.Unload(false);

            } // memory is freed from the web stream (www.Dispose() gets called implicitly)

        }



        //Texture Content Bilgilerini Alma
        categoryItemsTexture = GameObject.FindGameObjectsWithTag("CategoryItemTexture");
        contentItemsTexture = GameObject.FindGameObjectsWithTag("ContentItemTexture");
        subCategoryItemsTexture = GameObject.FindGameObjectsWithTag("SubCategoryItemTexture");

        for (int i = 0; i < contentItemsTexture.Length; i++)
        {
            contentItemsTexture[i].SetActive(false);
            contentItemsTexture[i].GetComponent<TextureProperties>().isActiveMine = true;
        }

        for (int i = 0; i < subCategoryItemsTexture.Length; i++)
        {
            subCategoryItemsTexture[i].SetActive(false);
            subCategoryItemsTexture[i].GetComponent<SubCategoryProperties>().isActiveMine = true;
        }

        for (int i = 0; i < categoryItemsTexture.Length; i++)
        {
            categoryItemsTexture[i].SetActive(true);
            categoryItemsTexture[i].GetComponent<CategoryProperties>().isActiveMine = true;
        }


        //Object Content Bilgilerini Alma
        categoryItemsObject = GameObject.FindGameObjectsWithTag("CategoryItemObject");
        contentItemsObject = GameObject.FindGameObjectsWithTag("ContentItemObject");
        subCategoryItemsObject = GameObject.FindGameObjectsWithTag("SubCategoryItemObject");

        for (int i = 0; i < contentItemsObject.Length; i++)
        {
            contentItemsObject[i].SetActive(false);
        }

        for (int i = 0; i < subCategoryItemsObject.Length; i++)
        {
            subCategoryItemsObject[i].SetActive(false);
        }

        for (int i = 0; i < categoryItemsObject.Length; i++)
        {
            categoryItemsObject[i].SetActive(true);
        }

        //Scene Content Bilgileri Alma
        sceneItems = GameObject.FindGameObjectsWithTag("ContentItemScene");
        GameObject.FindWithTag("SceneContentContainer").GetComponent<ResizeScrollRectContent>().activeItemCountInContent = 0;
        GameObject.FindWithTag("SceneContentContainer").GetComponent<ResizeScrollRectContent>().ResizeIt();


        GameObject.FindWithTag("TextureContentContainer").GetComponent<ResizeScrollRectContent>().activeItemCountInContent = 0;
        GameObject.FindWithTag("TextureContentContainer").GetComponent<ResizeScrollRectContent>().ResizeIt();
        texturesNavigationText.text = "Kumaş Kategorileri";

        
        GameObject.FindWithTag("ObjectContentContainer").GetComponent<ResizeScrollRectContent>().activeItemCountInContent = 0;
        GameObject.FindWithTag("ObjectContentContainer").GetComponent<ResizeScrollRectContent>().ResizeIt();
        objectNavigationText.text = "Obje Kategorileri";
        // Stores mode 1 again; it is already set when Start chose this path.
        PlayerPrefs.SetInt("katalogAktiveEdildiMi",1);


        // The tabs are enabled only after all lists and containers are set up.
        objectsButton.enabled = true;
        texturesButton.enabled = true;
        scenesButton.enabled = true;
        FirstLoadingPanel.SetActive(false);
    }

    #endregion



    #region CATALOG MODE COROUTINES


    /// <summary>
    /// Label that Update refreshes from katalogNumaram every frame.
    /// </summary>
    public Text katalogIsmiText;
    /// <summary>
    /// Set by Start from vip.txt and also saved under the same PlayerPrefs key.
    /// </summary>
    public int whichVIP;

    /// <summary>
    /// Catalog counterpart of CalcTotalDownSize. Besides the sum, it decides catalogNumberIsTrue,
    /// and it resets both totals after filling the panel.
    /// </summary>
    IEnumerator CalcTotalDownSizeCatalog(string url)
    {
        using (WWW www = new WWW(url))
        {
            yield return www;
            if (www.error != null)
            {

                // An error text containing 404 means the number has no manifest: the number is
                // marked wrong and nothing is loaded. Any other error falls back to the stored
                // catalog manifest.
                if (www.error.Contains("404"))
                {
                    chectCatalogText.SetActive(true);
                    catalogNumberIsTrue = false;
                    yield break;
                }


                chectCatalogText.SetActive(true);
                toDownloadFiles = PlayerPrefs.GetString("wwwTextLocalCatalog").Split(',');



                yield break;
            }


            // Set before the entries are checked. An empty manifest leaves it true but only shows
            // chectCatalogText, with no confirmation panel.
            catalogNumberIsTrue = true;
            toDownloadFiles = www.text.Split(',');
            PlayerPrefs.SetString("wwwTextLocalCatalog", www.text);

            if (toDownloadFiles.Length == 1 && toDownloadFiles[0] == string.Empty)
            {
              

                chectCatalogText.SetActive(true);
            
      
            }
            else
            {

                for (int i = 0; i < toDownloadFiles.Length; i++)
                {
                    // An entry containing 404 also marks the number wrong and ends the coroutine
                    // before the panel opens.
                    if (toDownloadFiles[i].Contains("404"))
                    {
                        catalogNumberIsTrue = false;
                        chectCatalogText.SetActive(true);
                  
                        yield break;

                    }

                    int toDownloadFileSizeInt = Convert.ToInt32(toDownloadFiles[i].Split('-')[2]);
         
                        totalDownloadSize += toDownloadFileSizeInt;
                

                    Debug.Log(totalDownloadSize);
                }


                if (katalogdaGuncellemeVar == 2)
                {
                    localFileSizeTotal = 0;
                }

                firstStartPanel.SetActive(false);
                catalogEntryPanel.SetActive(false);
                AreYouSureToDownloadPanel.SetActive(true);

                // Same display rule as the standard case, keyed on a pending catalog update (2).
                if (katalogdaGuncellemeVar != 2)
                {
                    downloadSizeText.text = (totalDownloadSize - localFileSizeTotal).ToString() + " MB";
                    updateinfotext.text = "Katalog İndirilecek. Emin Misiniz ?";
                }
                else if (katalogdaGuncellemeVar == 2)
                {
                    downloadSizeText.text = string.Empty;
                    updateinfotext.rectTransform.anchoredPosition = new Vector2(updateinfotext.rectTransform.anchoredPosition.x, 30);
                    updateinfotext.text = "Katalog Güncellemeleri İndirilecek. Emin Misiniz ?";
                }

                // Both totals are zeroed once the text is set, so a later lookup starts from 0
                // even without a handler resetting them.
                localFileSizeTotal = 0;
                totalDownloadSize = 0;
            }


        }
    }
    public GameObject roomcreateButton;
    /// <summary>
    /// Same flow as StandartModeDownloadAndCache, but bundles come from the catalog number's folder
    /// and mode 2 is stored.
    /// </summary>
    IEnumerator CatalogModeDownloadAndCache()
    {

        // Wait for the Caching system to be ready
        while (!Caching.ready)
            yield return null;

        AreYouSureToDownloadPanel.SetActive(false);
        progressPanel.SetActive(true);

        
        totalPackageText.text = toDownloadFiles.Length.ToString();

        for (int i = 0; i < toDownloadFiles.Length; i++)
        {
            string toDownloadFileName = toDownloadFiles[i].Split('-')[0];
            string toDownloadVersion = toDownloadFiles[i].Split('-')[1];
            string toDownloadFileSize = toDownloadFiles[i].Split('-')[2];


            Debug.Log(toDownloadFileName + "+" + toDownloadFileSize);

            string katalogNum;

            // An update downloads from the stored catalog number; a first download or a switch
            // uses the number in the input field.
            if (katalogdaGuncellemeVar == 2)
            {
                katalogNum = PlayerPrefs.GetString("katalogNumaram");
            }
            else
            {
                katalogNum = catalogNumberInput.text;
            }

            using (WWW www = WWW.LoadFromCacheOrDownload(Assets.ObteNixConfiguration.DOWNLOAD_LOCATION + katalogNum + "/" + toDownloadFileName + ".unity3d", Convert.ToInt32(toDownloadVersion)))
            {
                currentPackageText.text = (i + 1).ToString();
                while (!www.isDone)
                {
                    percentageSlider.value = www.progress * 100;
                    percentageText.text = "%" + percentageSlider.value.ToString("0");
                    yield return null;
                }
                yield return www;

                // As in the standard download, one failed package aborts the rest, and no mode or
                // number is stored.
                if (www.error != null)
                {
                    Debug.Log(www.error);

                    progressPanel.SetActive(false);
                    firstStartPanel.SetActive(true);
                    SunucuHatasiText.SetActive(true) ;
                    yield break;
                }

                AssetBundle bundle = www.assetBundle;

                AssetBundleRequest bundles = bundle.LoadAllAssetsAsync<GameObject>();

                for (int j = 0; j < bundles.allAssets.Length; j++)
                {

                    if (((GameObject)bundles.allAssets[j]).tag != "Untagged")
                    {
                        if (((GameObject)bundles.allAssets[j]).tag == "CategoryItemTexture" || ((GameObject)bundles.allAssets[j]).tag == "ContentItemTexture" || ((GameObject)bundles.allAssets[j]).tag == "SubCategoryItemTexture")
                        {
                            GameObject instantGO = Instantiate((GameObject)bundles.allAssets[j]);
                            instantGO.transform.SetParent(textureContentGO.transform, false);
                        }

                        if (((GameObject)bundles.allAssets[j]).tag == "CategoryItemObject" || ((GameObject)bundles.allAssets[j]).tag == "ContentItemObject" || ((GameObject)bundles.allAssets[j]).tag == "SubCategoryItemObject")
                        {
                            GameObject instantGO = Instantiate((GameObject)bundles.allAssets[j]);
                            instantGO.transform.SetParent(objectContentGO.transform, false);
                        }

                        if (((GameObject)bundles.allAssets[j]).tag == "ContentItemScene")
                        {
                            GameObject instantGO = Instantiate((GameObject)bundles.allAssets[j]);
                            instantGO.transform.SetParent(sceneContentGO.transform, false);
                        }
                    }



                }

                // Unload the AssetBundles compressed contents to conserve memory
                bundle.Unload(false);

                percentageSlider.value = www.progress * 100;
                percentageText.text = "%" + percentageSlider.value.ToString("0");

            } // memory is freed from the web stream (www.Dispose() gets called implicitly)

        }



        // The post-processing below matches the standard download's and must run while the new
        // items are still active.
        progressPanel.SetActive(false);
        progressCompletedPanel.SetActive(true);

        //Texture Content Bilgilerini Alma
        categoryItemsTexture = GameObject.FindGameObjectsWithTag("CategoryItemTexture");
        contentItemsTexture = GameObject.FindGameObjectsWithTag("ContentItemTexture");
        subCategoryItemsTexture = GameObject.FindGameObjectsWithTag("SubCategoryItemTexture");

        for (int i = 0; i < contentItemsTexture.Length; i++)
        {
            contentItemsTexture[i].SetActive(false);
            contentItemsTexture[i].GetComponent<TextureProperties>().isActiveMine = true;
        }

        for (int i = 0; i < subCategoryItemsTexture.Length; i++)
        {
            subCategoryItemsTexture[i].SetActive(false);
            subCategoryItemsTexture[i].GetComponent<SubCategoryProperties>().isActiveMine = true;
        }

        for (int i = 0; i < categoryItemsTexture.Length; i++)
        {
            categoryItemsTexture[i].SetActive(true);
            categoryItemsTexture[i].GetComponent<CategoryProperties>().isActiveMine = true;
        }


        //Object Content Bilgilerini Alma
        categoryItemsObject = GameObject.FindGameObjectsWithTag("CategoryItemObject");
        contentItemsObject = GameObject.FindGameObjectsWithTag("ContentItemObject");
        subCategoryItemsObject = GameObject.FindGameObjectsWithTag("SubCategoryItemObject");

        for (int i = 0; i < contentItemsObject.Length; i++)
        {
            contentItemsObject[i].SetActive(false);
        }

        for (int i = 0; i < subCategoryItemsObject.Length; i++)
        {
            subCategoryItemsObject[i].SetActive(false);
        }

        for (int i = 0; i < categoryItemsObject.Length; i++)
        {
            categoryItemsObject[i].SetActive(true);
        }

        //Scene Content Bilgileri Alma
        sceneItems = GameObject.FindGameObjectsWithTag("ContentItemScene");
        GameObject.FindWithTag("SceneContentContainer").GetComponent<ResizeScrollRectContent>().activeItemCountInContent = 0;
        GameObject.FindWithTag("SceneContentContainer").GetComponent<ResizeScrollRectContent>().ResizeIt();


        GameObject.FindWithTag("TextureContentContainer").GetComponent<ResizeScrollRectContent>().activeItemCountInContent = 0;
        GameObject.FindWithTag("TextureContentContainer").GetComponent<ResizeScrollRectContent>().ResizeIt();
        texturesNavigationText.text = "Kumaş Kategorileri";


        GameObject.FindWithTag("ObjectContentContainer").GetComponent<ResizeScrollRectContent>().activeItemCountInContent = 0;
        GameObject.FindWithTag("ObjectContentContainer").GetComponent<ResizeScrollRectContent>().ResizeIt();
        objectNavigationText.text = "Obje Kategorileri";
        // Stored only after every package succeeded; the reload then sends Start down the mode 2
        // path.
        PlayerPrefs.SetInt("katalogAktiveEdildiMi", 2);
        // The number the bundles came from is stored: the stored one for an update, the typed one
        // otherwise.
        PlayerPrefs.SetString("katalogNumaram", katalogdaGuncellemeVar == 2 ? PlayerPrefs.GetString("katalogNumaram") : catalogNumberInput.text);
        Application.LoadLevel(Application.loadedLevel);


    }


    /// <summary>
    /// Rebuilds catalog content at scene start, reading wwwTextLocalCatalog and building each URL
    /// from the stored katalogNumaram.
    /// </summary>
    IEnumerator CatalogModeCache()
    {
        FirstLoadingPanel.SetActive(true);
        objectsButton.enabled = false;
        texturesButton.enabled = false;
        scenesButton.enabled = false;
        // Reads the stored catalog manifest, not the server's, the same way StandartModeCache
        // does.
        toDownloadFiles = PlayerPrefs.GetString("wwwTextLocalCatalog").Split(',');

        if (toDownloadFiles.Length == 1 && toDownloadFiles[0] == string.Empty)
        {


            yield break;
        }

        // Wait for the Caching system to be ready
        while (!Caching.ready)
            yield return null;

        for (int i = 0; i < toDownloadFiles.Length; i++)
        {
            string toDownloadFileName = toDownloadFiles[i].Split('-')[0];
            string toDownloadVersion = toDownloadFiles[i].Split('-')[1];
            string toDownloadFileSize = toDownloadFiles[i].Split('-')[2];


            Debug.Log(toDownloadFileName + "+" + toDownloadFileSize);

            // The folder comes from the stored number, because a scene start has no typed input.
            using (WWW www = WWW.LoadFromCacheOrDownload(Assets.ObteNixConfiguration.DOWNLOAD_LOCATION + PlayerPrefs.GetString("katalogNumaram") + "/" + toDownloadFileName + ".unity3d", Convert.ToInt32(toDownloadVersion)))
            {


                yield return www;

                // As in StandartModeCache, a failed package is skipped and the rest still loads.
                if (www.error != null)
                {
                    continue;
                }

                AssetBundle bundle = www.assetBundle;
                // Synchronous load, as in StandartModeCache.
                GameObject[] bundles = bundle.LoadAllAssets<GameObject>();


                for (int j = 0; j < bundles.Length; j++)
                {
                    Debug.Log(bundles[j].name);


                    if (bundles[j].tag != "Untagged")
                    {
                        if (bundles[j].tag == "CategoryItemTexture" || bundles[j].tag == "ContentItemTexture" || bundles[j].tag == "SubCategoryItemTexture")
                        {
                            GameObject instantGO = Instantiate(bundles[j]);
                            instantGO.transform.SetParent(textureContentGO.transform, false);
                        }

                        if (bundles[j].tag == "CategoryItemObject" || bundles[j].tag == "ContentItemObject" || bundles[j].tag == "SubCategoryItemObject")
                        {
                            GameObject instantGO = Instantiate(bundles[j]);
                            instantGO.transform.SetParent(objectContentGO.transform, false);
                        }

                        if (bundles[j].tag == "ContentItemScene")
                        {
                            GameObject instantGO = Instantiate(bundles[j]);
                            instantGO.transform.SetParent(sceneContentGO.transform, false);
                        }
                    }
                }

                // Unload the AssetBundles compressed contents to conserve memory
                bundle.Unload(false);

            } // memory is freed from the web stream (www.Dispose() gets called implicitly)

        }



        //Texture Content Bilgilerini Alma
        categoryItemsTexture = GameObject.FindGameObjectsWithTag("CategoryItemTexture");
        contentItemsTexture = GameObject.FindGameObjectsWithTag("ContentItemTexture");
        subCategoryItemsTexture = GameObject.FindGameObjectsWithTag("SubCategoryItemTexture");

        for (int i = 0; i < contentItemsTexture.Length; i++)
        {
            contentItemsTexture[i].SetActive(false);
            contentItemsTexture[i].GetComponent<TextureProperties>().isActiveMine = true;
        }

        for (int i = 0; i < subCategoryItemsTexture.Length; i++)
        {
            subCategoryItemsTexture[i].SetActive(false);
            subCategoryItemsTexture[i].GetComponent<SubCategoryProperties>().isActiveMine = true;
        }

        for (int i = 0; i < categoryItemsTexture.Length; i++)
        {
            categoryItemsTexture[i].SetActive(true);
            categoryItemsTexture[i].GetComponent<CategoryProperties>().isActiveMine = true;
        }


        //Object Content Bilgilerini Alma
        categoryItemsObject = GameObject.FindGameObjectsWithTag("CategoryItemObject");
        contentItemsObject = GameObject.FindGameObjectsWithTag("ContentItemObject");
        subCategoryItemsObject = GameObject.FindGameObjectsWithTag("SubCategoryItemObject");

        for (int i = 0; i < contentItemsObject.Length; i++)
        {
            contentItemsObject[i].SetActive(false);
        }

        for (int i = 0; i < subCategoryItemsObject.Length; i++)
        {
            subCategoryItemsObject[i].SetActive(false);
        }

        for (int i = 0; i < categoryItemsObject.Length; i++)
        {
            categoryItemsObject[i].SetActive(true);
        }

        //Scene Content Bilgileri Alma
        sceneItems = GameObject.FindGameObjectsWithTag("ContentItemScene");
        GameObject.FindWithTag("SceneContentContainer").GetComponent<ResizeScrollRectContent>().activeItemCountInContent = 0;
        GameObject.FindWithTag("SceneContentContainer").GetComponent<ResizeScrollRectContent>().ResizeIt();


        GameObject.FindWithTag("TextureContentContainer").GetComponent<ResizeScrollRectContent>().activeItemCountInContent = 0;
        GameObject.FindWithTag("TextureContentContainer").GetComponent<ResizeScrollRectContent>().ResizeIt();
        texturesNavigationText.text = "Kumaş Kategorileri";


        GameObject.FindWithTag("ObjectContentContainer").GetComponent<ResizeScrollRectContent>().activeItemCountInContent = 0;
        GameObject.FindWithTag("ObjectContentContainer").GetComponent<ResizeScrollRectContent>().ResizeIt();
        objectNavigationText.text = "Obje Kategorileri";
        // Stores mode 2 again; it is already set when Start chose this path.
        PlayerPrefs.SetInt("katalogAktiveEdildiMi", 2);


        objectsButton.enabled = true;
        texturesButton.enabled = true;
        scenesButton.enabled = true;
        FirstLoadingPanel.SetActive(false);
    }

    #endregion

    /// <summary>
    /// Result of the last catalog lookup: false on a 404 error or an entry containing 404, and true
    /// once a manifest arrives.
    /// </summary>
    private bool catalogNumberIsTrue;
    /// <summary>
    /// Shown by both download coroutines when a package fails, along with the first panel.
    /// </summary>
    public GameObject SunucuHatasiText;
    /// <summary>
    /// Confirmation panel text. The update branches move it to y 30 and blank the size text.
    /// </summary>
    public Text updateinfotext;
}
