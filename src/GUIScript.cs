/*
 * Runs the in-game interface of a room scene: dragging a material from the catalog onto a model,
 * stepping back through the object and texture catalogs, switching the right-hand panel, changing
 * the loaded scene, zooming, turning or deleting the selected object, and sending mail. A drag
 * takes three steps. TexturePreview clones the dragged image and records it, then ClickTexture
 * stores the material in tasiyici and freezes TouchControl and the TBOrbit input. On the next
 * left-button release, Update raycasts under the pointer, calls applyTexture if the hit layer
 * accepts that material, clears the drag and restores the orbit input that Start captured. Update
 * also applies the zoom direction held in zoomIn every frame while isZooming is set. The catalog
 * methods read every item from CatalogActivationSystem on the object named SCRIPTS and the current
 * selection from TouchControl on SceneObjects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Assets;

/// <summary>
/// Expects a ColorPaletteScript on the same GameObject, which the right-panel methods reach through
/// GetComponent.
/// </summary>
public class GUIScript : MonoBehaviour {

    public GameObject NoInternetConnection;
    /// <summary>
    /// While this panel is active, applyTexture changes nothing, so a drop made during loading has
    /// no effect.
    /// </summary>
    public GameObject LoadingPanel;
    /// <summary>
    /// Address fields read by SendMail and SendMailOffer; the only check on their text is that it
    /// is non-empty and contains an @.
    /// </summary>
    public InputField toMailInputField;
    public InputField toMailInputFieldOffer;
    /// <summary>
    /// Report panels whose child Text shows the outcome of the matching send method and of its
    /// coroutine.
    /// </summary>
    public GameObject mailsendreportPanel, mailsendreportPanelOffer;
    /// <summary>
    /// Set to 1 by SendMail and to 2 by SendMailOffer before either one validates the address.
    /// </summary>
    public int hangimailSablonu;
    /// <summary>
    /// isZooming starts true, so Update moves the camera as soon as ZoomIn or ZoomOut sets a
    /// direction; isFirstScene picks the spawn position in ChangeScene; internetVarMı holds the
    /// result of the last connection test in the mail coroutines.
    /// </summary>
    bool sceneChanged, isFirstScene = true, internetVarMı = false, isZooming = true;
    /// <summary>
    /// Scene prefab chosen in OpenAreYouSurePanel; ChangeScene instantiates it, so it must be set
    /// first.
    /// </summary>
    GameObject sceneGO;

    /// <summary>
    /// Carries the TBOrbit that Update drives for zooming when AR mode is on; otherwise the main
    /// camera's TBOrbit is used.
    /// </summary>
    public GameObject monoCamera;
    public int SizeObject;

    // Use this for initialization
    void Start()
    {
        Destroy(GameObject.Find("PleaseWait"));
        // PlayerPrefs keeps this flag across launches; LogMeOut writes 0 back before returning to
        // the first scene.
        PlayerPrefs.SetInt("girisYaptimMi", 1);
        // The orbit input as set up, given back at each release after ClickTexture froze it.
        orbitYawSensitivity = orbitScript.yawSensitivity;
        orbitPitchSensitivity = orbitScript.pitchSensitivity;
        orbitAllowPinchZoom = orbitScript.allowPinchZoom;
        orbitAllowPanning = orbitScript.allowPanning;
    }

    // Update is called once per frame
    void Update()
    {

        if (InstantiatedPreviewImg != null)
        {
            // Moves the preview half the remaining distance each frame: a preview 200 pixels from
            // the pointer is 100 away after one frame and 50 after two, so it trails the pointer
            // smoothly.
            InstantiatedPreviewImg.GetComponent<RectTransform>().position = Vector3.Lerp(InstantiatedPreviewImg.GetComponent<RectTransform>().position, Input.mousePosition, 0.5f);
        }
        // A left-button release ends any drag, whether or not TexturePreview and ClickTexture ran
        // before it.
        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Only colliders on layers in icerdekiLayerlar can be hit; a hit on a layer outside 9
            // to 20 matches no branch, and only the reset after the chain runs.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, icerdekiLayerlar))
            {

                Debug.Log(hit.collider.gameObject.layer);

                // Layers 11 to 20 each pair with one list on the ObjectProperties found up the
                // hit's parents: 11 with kumasAtilabilir_KumasIsımleri, 12 with
                // kumasAtilabilir1_KumasIsımleri, and so on up to 20 with
                // kumasAtilabilir9_KumasIsımleri. The dragged item's name is compared with
                // "(Clone)" removed, so an item that was itself instantiated still matches the
                // plain name stored in the list.
                if (hit.collider.gameObject.layer == 11)
                {
                    // The fabric is applied only when it is allowed on this layer; a disallowed
                    // one is dropped with the rest of the drag below.
                    if (selectedTextureGO != null && hit.collider.gameObject.GetComponentInParent<ObjectProperties>().kumasAtilabilir_KumasIsımleri.Contains(selectedTextureGO.name.Replace("(Clone)", string.Empty)))
                    {
                        // Applies only when ClickTexture supplied a material and the hit
                        // collider's own object has a Renderer; a collider without a Renderer
                        // takes nothing.
                        if (tasiyici != null && selectedTextureGO != null)
                            if (hit.collider.gameObject.GetComponent<Renderer>() != null)
                            {
                                applyTexture(hit);
                            }
                        tasiyici = null;
                        selectedTextureGO = null;
                    }
                }
                else if (hit.collider.gameObject.layer == 12)
                {
                    if (selectedTextureGO != null && hit.collider.gameObject.GetComponentInParent<ObjectProperties>().kumasAtilabilir1_KumasIsımleri.Contains(selectedTextureGO.name.Replace("(Clone)", string.Empty)))
                    {
                        if (tasiyici != null && selectedTextureGO != null)
                            if (hit.collider.gameObject.GetComponent<Renderer>() != null)
                            {
                                applyTexture(hit);
                            }
                        tasiyici = null;
                        selectedTextureGO = null;
                    }
                }
                else if (hit.collider.gameObject.layer == 13)
                {
                    if (selectedTextureGO != null && hit.collider.gameObject.GetComponentInParent<ObjectProperties>().kumasAtilabilir2_KumasIsımleri.Contains(selectedTextureGO.name.Replace("(Clone)", string.Empty)))
                    {
                        if (tasiyici != null && selectedTextureGO != null)
                            if (hit.collider.gameObject.GetComponent<Renderer>() != null)
                            {
                                applyTexture(hit);
                            }
                        tasiyici = null;
                        selectedTextureGO = null;
                    }
                }
                else if (hit.collider.gameObject.layer == 14)
                {
                    if (selectedTextureGO != null && hit.collider.gameObject.GetComponentInParent<ObjectProperties>().kumasAtilabilir3_KumasIsımleri.Contains(selectedTextureGO.name.Replace("(Clone)", string.Empty)))
                    {
                        if (tasiyici != null && selectedTextureGO != null)
                            if (hit.collider.gameObject.GetComponent<Renderer>() != null)
                            {
                                applyTexture(hit);
                            }
                        tasiyici = null;
                        selectedTextureGO = null;
                    }
                }
                else if (hit.collider.gameObject.layer == 15)
                {
                    if (selectedTextureGO != null && hit.collider.gameObject.GetComponentInParent<ObjectProperties>().kumasAtilabilir4_KumasIsımleri.Contains(selectedTextureGO.name.Replace("(Clone)", string.Empty)))
                    {
                        if (tasiyici != null && selectedTextureGO != null)
                            if (hit.collider.gameObject.GetComponent<Renderer>() != null)
                            {
                                applyTexture(hit);
                            }
                        tasiyici = null;
                        selectedTextureGO = null;
                    }
                }
                else if (hit.collider.gameObject.layer == 16)
                {
                    if (selectedTextureGO != null && hit.collider.gameObject.GetComponentInParent<ObjectProperties>().kumasAtilabilir5_KumasIsımleri.Contains(selectedTextureGO.name.Replace("(Clone)", string.Empty)))
                    {
                        if (tasiyici != null && selectedTextureGO != null)
                            if (hit.collider.gameObject.GetComponent<Renderer>() != null)
                            {
                                applyTexture(hit);
                            }
                        tasiyici = null;
                        selectedTextureGO = null;
                    }
                }
                else if (hit.collider.gameObject.layer == 17)
                {
                    if (selectedTextureGO != null && hit.collider.gameObject.GetComponentInParent<ObjectProperties>().kumasAtilabilir6_KumasIsımleri.Contains(selectedTextureGO.name.Replace("(Clone)", string.Empty)))
                    {
                        if (tasiyici != null && selectedTextureGO != null)
                            if (hit.collider.gameObject.GetComponent<Renderer>() != null)
                            {
                                applyTexture(hit);
                            }
                        tasiyici = null;
                        selectedTextureGO = null;
                    }
                }
                else if (hit.collider.gameObject.layer == 18)
                {
                    if (selectedTextureGO != null && hit.collider.gameObject.GetComponentInParent<ObjectProperties>().kumasAtilabilir7_KumasIsımleri.Contains(selectedTextureGO.name.Replace("(Clone)", string.Empty)))
                    {
                        if (tasiyici != null && selectedTextureGO != null)
                            if (hit.collider.gameObject.GetComponent<Renderer>() != null)
                            {
                                applyTexture(hit);
                            }
                        tasiyici = null;
                        selectedTextureGO = null;
                    }
                }
                else if (hit.collider.gameObject.layer == 19)
                {
                    if (selectedTextureGO != null && hit.collider.gameObject.GetComponentInParent<ObjectProperties>().kumasAtilabilir8_KumasIsımleri.Contains(selectedTextureGO.name.Replace("(Clone)", string.Empty)))
                    {
                        if (tasiyici != null && selectedTextureGO != null)
                            if (hit.collider.gameObject.GetComponent<Renderer>() != null)
                            {
                                applyTexture(hit);
                            }
                        tasiyici = null;
                        selectedTextureGO = null;
                    }
                }
                else if (hit.collider.gameObject.layer == 20)
                {
                    if (selectedTextureGO != null && hit.collider.gameObject.GetComponentInParent<ObjectProperties>().kumasAtilabilir9_KumasIsımleri.Contains(selectedTextureGO.name.Replace("(Clone)", string.Empty)))
                    {
                        if (tasiyici != null && selectedTextureGO != null)
                            if (hit.collider.gameObject.GetComponent<Renderer>() != null)
                            {
                                applyTexture(hit);
                            }
                        tasiyici = null;
                        selectedTextureGO = null;
                    }
                }
                else if (hit.collider.gameObject.layer == 9)
                {
                    if (tasiyici != null && selectedTextureGO != null)
                        if (hit.collider.gameObject.GetComponent<Renderer>() != null)
                        {
                            applyTexture(hit);
                        }
                    tasiyici = null;
                    selectedTextureGO = null;
                }
                else if (hit.collider.gameObject.layer == 10)
                {
                    if (tasiyici != null && selectedTextureGO != null)
                        if (hit.collider.gameObject.GetComponent<Renderer>() != null)
                        {
                            applyTexture(hit);
                        }
                    tasiyici = null;
                    selectedTextureGO = null;
                }
            }
            else
            {
                // Nothing on the masked layers was under the pointer, so the drag is dropped.
                tasiyici = null;
                selectedTextureGO = null;
            }
            // Every release ends the drag, so a fabric refused by a layer is not carried to a later
            // release.
            tasiyici = null;
            selectedTextureGO = null;
            // Touch control and the orbit input were turned off in ClickTexture for the drag. They
            // are turned back on at every release, whether or not anything was hit.
            touchControlScript.enabled = true;
            orbitScript.yawSensitivity = orbitYawSensitivity;
            orbitScript.pitchSensitivity = orbitPitchSensitivity;
            orbitScript.allowPinchZoom = orbitAllowPinchZoom;
            orbitScript.allowPanning = orbitAllowPanning;
            // Destroys the previews that TexturePreview created since the last release, including
            // the one that followed the pointer.
            for (int i = 0; i < InstantiatedPreviewImgArray.Length; i++)
            {
                Destroy(InstantiatedPreviewImgArray[i]);
            }
            // The next TexturePreview writes to slot 0 again; the array has ten slots, so ten
            // previews fit between two releases.
            index = 0;
        }
        // A zoomIn of 1 shortens the orbit distance by 0.2 every frame, and 2 lengthens it; 0, the
        // start value, leaves it alone. The step is applied per frame, so at 60 frames per second
        // the distance changes by 12 units each second.
        if(isZooming == true && zoomIn == 1)
        {if(Assets.ObteNixConfiguration.ARMode)
            monoCamera.GetComponent<TBOrbit>().IdealDistance -= 0.2f;
        else
            Camera.main.GetComponent<TBOrbit>().IdealDistance -= 0.2f;
        }
        // zoomIn is not reset here, so movement continues until ZoomNotOK clears isZooming or the
        // other direction is chosen.
        if (isZooming == true && zoomIn == 2)
        {if(Assets.ObteNixConfiguration.ARMode)
            monoCamera.GetComponent<TBOrbit>().IdealDistance += 0.2f;
        else
            Camera.main.GetComponent<TBOrbit>().IdealDistance += 0.2f;
        }
    }


    /// <summary>
    /// Copies the material in tasiyici onto the hit renderer, tints it grey at 150 of 255 per
    /// channel, and sets tiling and offset. The tiling number comes from the preview clone's
    /// TextureProperties: its stored default when useTilingToggle is off, or tilingSlider when it
    /// is on. In both cases the offset comes from offsetXSlider and offsetYSlider.
    /// </summary>
    void applyTexture(RaycastHit hit)
    {
        if (LoadingPanel.activeSelf == false)
        {

            if (InstantiatedPreviewImg.GetComponent<TextureProperties>().useTilingToggle == false)
            {
                // The default is clamped so that 0 becomes 1 and anything above 40 becomes 40; the
                // result is written back into the preview clone's component, not into the catalog
                // item.
                if (InstantiatedPreviewImg.GetComponent<TextureProperties>().defaultTilingDegeri == 0)
                    InstantiatedPreviewImg.GetComponent<TextureProperties>().defaultTilingDegeri = 1;
                if (InstantiatedPreviewImg.GetComponent<TextureProperties>().defaultTilingDegeri > 40)
                    InstantiatedPreviewImg.GetComponent<TextureProperties>().defaultTilingDegeri = 40;
                float tilingValue = InstantiatedPreviewImg.GetComponent<TextureProperties>().defaultTilingDegeri;
                // Renderer.material gives this renderer its own material instance, so other
                // objects that share the original material keep their texture.
                hit.collider.gameObject.GetComponent<Renderer>().material.mainTexture = tasiyici.mainTexture;
                hit.collider.gameObject.GetComponent<Renderer>().material.color = new Color32(150, 150, 150, 255);
                // The longer side gets fewer repeats so the pattern keeps its proportions. A
                // 2048x1024 texture with tiling 4 gets scale (4 / 2, 4) = (2, 4), a 512x1024
                // texture gets (4, 4 / 2) = (4, 2), and a square texture gets (4, 4).
                if (tasiyici.mainTexture.width > tasiyici.mainTexture.height)
                {
                    hit.collider.gameObject.GetComponent<Renderer>().material.mainTextureScale = new Vector2(tilingValue / ((float)tasiyici.mainTexture.width / tasiyici.mainTexture.height), tilingValue);
                }
                else if (tasiyici.mainTexture.width < tasiyici.mainTexture.height)
                {
                    hit.collider.gameObject.GetComponent<Renderer>().material.mainTextureScale = new Vector2(tilingValue, tilingValue / ((float)tasiyici.mainTexture.height / tasiyici.mainTexture.width));
                }
                else
                {
                    hit.collider.gameObject.GetComponent<Renderer>().material.mainTextureScale = new Vector2(tilingValue, tilingValue);
                }
                hit.collider.gameObject.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offsetXSlider.value, offsetYSlider.value);
            }
            // Uses the same aspect correction as the branch above, with the slider value in place
            // of the stored default; no clamp is applied here, so the slider's own minimum and
            // maximum bound the value.
            if (InstantiatedPreviewImg.GetComponent<TextureProperties>().useTilingToggle == true)
            {

                hit.collider.gameObject.GetComponent<Renderer>().material.mainTexture = tasiyici.mainTexture;
                hit.collider.gameObject.GetComponent<Renderer>().material.color = new Color32(150, 150, 150, 255);

                if (tasiyici.mainTexture.width > tasiyici.mainTexture.height)
                {
                    hit.collider.gameObject.GetComponent<Renderer>().material.mainTextureScale = new Vector2(tilingSlider.value / ((float)tasiyici.mainTexture.width / tasiyici.mainTexture.height), tilingSlider.value);
                }
                else if (tasiyici.mainTexture.width < tasiyici.mainTexture.height)
                {
                    hit.collider.gameObject.GetComponent<Renderer>().material.mainTextureScale = new Vector2(tilingSlider.value, tilingSlider.value / ((float)tasiyici.mainTexture.height / tasiyici.mainTexture.width));
                }
                else
                {
                    hit.collider.gameObject.GetComponent<Renderer>().material.mainTextureScale = new Vector2(tilingSlider.value, tilingSlider.value);
                }

                hit.collider.gameObject.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offsetXSlider.value, offsetYSlider.value);
            }

            // After either branch, walls tagged CustomRoomWall scale the horizontal repeat by the
            // wall's local X scale and the vertical repeat by a fixed 1.96. For example, scale (2,
            // 4) on a wall with local X scale 3 becomes (6, 7.84).
            if (hit.collider.gameObject.tag == "CustomRoomWall")
            {
                hit.collider.gameObject.GetComponent<Renderer>().material.mainTextureScale = new Vector2(hit.collider.gameObject.GetComponent<Renderer>().material.mainTextureScale.x * hit.collider.transform.localScale.x, hit.collider.gameObject.GetComponent<Renderer>().material.mainTextureScale.y * 1.96f);
            }
        }

    }

    /// <summary>
    /// tilingSliderPanelGO is visible only together with the textures panel, and maskPanelGO is
    /// hidden while the right panel is open.
    /// </summary>
    public GameObject tilingSliderPanelGO, InGameGUIGO, rightPanelGO, objectsPanelGO, texturesPanelGO, scenesPanelGO, maskPanelGO, colorPalettePanelGO;

    /// <summary>
    /// The first call only enables the Animator, which then enters its default state; later calls
    /// set Open when it is not already set. CloseObjectsTexturesPanel clears Open, so every open
    /// after the first goes through the second branch.
    /// </summary>
    public void OpenObjectsTexturesPanel()
    {
        if (!objectTexturesPanel.GetComponent<Animator>().enabled)
        {
            objectTexturesPanel.GetComponent<Animator>().enabled = true;
        }

        else if (!objectTexturesPanel.GetComponent<Animator>().GetBool("Open"))
            objectTexturesPanel.GetComponent<Animator>().SetBool("Open", true);
    }

    public void CloseObjectsTexturesPanel()
    {
        objectTexturesPanel.GetComponent<Animator>().SetBool("Open", false);

        // Destroy is deferred to the end of the frame, so childCount stays the same during the
        // loop and each child is reached by its index.
        for (int i = 0; i < objectTexturesPanel.transform.FindChild("ScrollRect").FindChild("SelectedObjectTexturesContent").childCount; i++)
        {
            Destroy(objectTexturesPanel.transform.FindChild("ScrollRect").FindChild("SelectedObjectTexturesContent").GetChild(i).gameObject);
        }

        // Empties the list that SendMail checks; while it is empty, SendMail reports that there is
        // nothing to list and sends nothing.
        GameObject.Find("SCRIPTS").GetComponent<TexturesOnMyObjectScript>().textureObjects.Clear();
    }

    public TouchControl touchControlScript;
    public TBOrbit orbitScript;
    float orbitYawSensitivity, orbitPitchSensitivity;
    bool orbitAllowPinchZoom, orbitAllowPanning;
    /// <summary>
    /// Material handed in by ClickTexture and copied onto the hit object by applyTexture; it is
    /// cleared on every release.
    /// </summary>
    Material tasiyici;
    public LayerMask icerdekiLayerlar;

    public Slider tilingSlider;
    public Text sliderValueText, sliderXValueText, sliderYValueText;
    public Slider zoomSlider;
    public Slider offsetXSlider;
    public Slider offsetYSlider;
    public GameObject areYouSurePanelGO;

    public Text texturesNavigationText;
    Text objectNavigationText;
    GameObject[] subCategoryItemsTextureFromCatalogActv, categoryItemsTextureFromCatalogActv, contentItemsTextureFromCatalogActv, subCategoryItemsTexture, categoryItemsTexture, contentItemsTexture;
    GameObject[] contentItemsObjectFromCatalogActv, subCategoryItemsObjectFromCatalogActv, categoryItemsObjectFromCatalogActv, contentItemsObject, subCategoryItemsObject, categoryItemsObject;
    public GameObject objectTexturesPanel;
    GameObject InstantiatedPreviewImg;
    public Toggle useTilingToggle;
    GameObject selectedObjectTouchControl;
    /// <summary>
    /// Previews made by TexturePreview since the last release, filled in order through index and
    /// destroyed in Update on release.
    /// </summary>
    GameObject[] InstantiatedPreviewImgArray = new GameObject[10];
    int index;

    /// <summary>
    /// Moves the texture catalog back one level. It hides the content and subcategory items on
    /// screen and records the parent name stored on the last one hidden. When that name is a
    /// top-level category, the whole category list is shown again; otherwise the navigation heading
    /// is read as a subcategory name and the subcategories of its parent category are shown. When
    /// categories are already on screen, they stay as they are.
    /// </summary>
    public void BackCategoryTexture()
    {

        bool previousContentWasThere = false;
        string previousCategoryIsım = string.Empty, backCategoryName = string.Empty;
        bool mustResizeAllCategoryItems = false;
        // Looked up by name on every call, so the heading must be active for GameObject.Find to
        // return it.
        texturesNavigationText = GameObject.Find("TextureNavigationText").GetComponent<Text>();

        categoryItemsTextureFromCatalogActv = GameObject.Find("SCRIPTS").GetComponent<CatalogActivationSystem>().categoryItemsTexture;
        contentItemsTextureFromCatalogActv = GameObject.Find("SCRIPTS").GetComponent<CatalogActivationSystem>().contentItemsTexture;
        subCategoryItemsTextureFromCatalogActv = GameObject.Find("SCRIPTS").GetComponent<CatalogActivationSystem>().subCategoryItemsTexture;

        // FindGameObjectsWithTag returns only active objects, so these three arrays hold what is
        // on screen now, while the CatalogActivationSystem arrays hold every item, whether shown
        // or not.
        categoryItemsTexture = GameObject.FindGameObjectsWithTag("CategoryItemTexture");
        contentItemsTexture = GameObject.FindGameObjectsWithTag("ContentItemTexture");
        subCategoryItemsTexture = GameObject.FindGameObjectsWithTag("SubCategoryItemTexture");

        // Used only for the objeyeAitKumaslarFiltresi check below; it is null when nothing is
        // selected.
        selectedObjectTouchControl = GameObject.Find("SceneObjects").GetComponent<TouchControl>().selectedObject;

        // When several items are on screen, the last one in the array decides
        // previousCategoryIsım.
        for (int i = 0; i < contentItemsTexture.Length; i++)
        {
            if (contentItemsTexture[i].activeSelf == true)
            {
                previousContentWasThere = true;
                previousCategoryIsım = contentItemsTexture[i].GetComponent<TextureProperties>().enAltKategorisi;
            }
            contentItemsTexture[i].SetActive(false);
        }
        for (int i = 0; i < subCategoryItemsTexture.Length; i++)
        {
            if (subCategoryItemsTexture[i].activeSelf == true)
            {
                previousContentWasThere = true;
                previousCategoryIsım = subCategoryItemsTexture[i].GetComponent<SubCategoryProperties>().hangiKategoriyeAit;
            }
            subCategoryItemsTexture[i].SetActive(false);
        }
        // The category items found here are active, so they stay shown, and
        // previousContentWasThere goes back to false, which skips the re-showing below.
        for (int i = 0; i < categoryItemsTexture.Length; i++)
        {
            if (categoryItemsTexture[i].activeSelf == true)
            {
                previousContentWasThere = false;
                categoryItemsTexture[i].SetActive(true);
            }
            else
                categoryItemsTexture[i].SetActive(false);
        }

        // A match means the items just hidden sat directly under a top-level category, so going
        // back leads to the full category list.
        for (int i = 0; i < categoryItemsTextureFromCatalogActv.Length; i++)
        {
            if (previousCategoryIsım == categoryItemsTextureFromCatalogActv[i].GetComponent<CategoryProperties>().KategorininIsmi)
            {
                mustResizeAllCategoryItems = true;
            }
        }
        if (mustResizeAllCategoryItems == false)
        {
            // When the heading equals a subcategory's AltKategorininIsmi, backCategoryName becomes
            // the KategorininIsmi of the category named by that subcategory's hangiKategoriyeAit;
            // with no match it stays empty.
            for (int i = 0; i < subCategoryItemsTextureFromCatalogActv.Length; i++)
            {
                if (texturesNavigationText.text == subCategoryItemsTextureFromCatalogActv[i].GetComponent<SubCategoryProperties>().AltKategorininIsmi)
                {
                    for (int i2 = 0; i2 < categoryItemsTextureFromCatalogActv.Length; i2++)
                    {
                        if (subCategoryItemsTextureFromCatalogActv[i].GetComponent<SubCategoryProperties>().hangiKategoriyeAit == categoryItemsTextureFromCatalogActv[i2].GetComponent<CategoryProperties>().KategorininIsmi)
                        {
                            backCategoryName = categoryItemsTextureFromCatalogActv[i2].GetComponent<CategoryProperties>().KategorininIsmi;
                        }
                    }
                }
            }
        }
        // Reached only when content or subcategory items were on screen and no category items
        // were.
        if (previousContentWasThere == true)
        {
            for (int i = 0; i < subCategoryItemsTextureFromCatalogActv.Length; i++)
            {
                if (backCategoryName == subCategoryItemsTextureFromCatalogActv[i].GetComponent<SubCategoryProperties>().hangiKategoriyeAit && mustResizeAllCategoryItems == false)
                {
                    if (selectedObjectTouchControl != null)
                    {
                        // When the selected object has objeyeAitKumaslarFiltresi set, only
                        // subcategories marked isActiveMine come back; with no selection or with
                        // the filter off, all matching ones do.
                        if (selectedObjectTouchControl.GetComponent<ObjectProperties>().objeyeAitKumaslarFiltresi)
                        {
                            if (subCategoryItemsTextureFromCatalogActv[i].GetComponent<SubCategoryProperties>().isActiveMine == true)
                            {
                                subCategoryItemsTextureFromCatalogActv[i].SetActive(true);
                                texturesNavigationText.text = backCategoryName;
                            }
                        }
                        else
                        {
                            subCategoryItemsTextureFromCatalogActv[i].SetActive(true);
                            texturesNavigationText.text = backCategoryName;
                        }
                    }
                    else
                    {
                        subCategoryItemsTextureFromCatalogActv[i].SetActive(true);
                        texturesNavigationText.text = backCategoryName;
                    }
                }
            }
            // Category items return with the same filter rule, and the heading is reset to the
            // category-list title.
            for (int i = 0; i < categoryItemsTextureFromCatalogActv.Length; i++)
            {
                if (mustResizeAllCategoryItems == true)
                {
                    if (selectedObjectTouchControl != null)
                    {
                        if (selectedObjectTouchControl.GetComponent<ObjectProperties>().objeyeAitKumaslarFiltresi)
                        {
                            if (categoryItemsTextureFromCatalogActv[i].GetComponent<CategoryProperties>().isActiveMine == true)
                            {
                                categoryItemsTextureFromCatalogActv[i].SetActive(true);
                                texturesNavigationText.text = "Kumaş Kategorileri";
                            }
                        }
                        else
                        {
                            categoryItemsTextureFromCatalogActv[i].SetActive(true);
                            texturesNavigationText.text = "Kumaş Kategorileri";
                        }
                    }
                    else
                    {
                        categoryItemsTextureFromCatalogActv[i].SetActive(true);
                        texturesNavigationText.text = "Kumaş Kategorileri";
                    }
                }
            }
        }
        // When neither content nor subcategory items were on screen, every category from the
        // catalog is shown.
        if (contentItemsTexture.Length == 0 && subCategoryItemsTexture.Length == 0)
        {
            for (int i = 0; i < contentItemsTexture.Length; i++)
            {
                contentItemsTexture[i].SetActive(false);
            }
            for (int i = 0; i < subCategoryItemsTexture.Length; i++)
            {
                subCategoryItemsTexture[i].SetActive(false);
            }
            for (int i = 0; i < categoryItemsTextureFromCatalogActv.Length; i++)
            {
                categoryItemsTextureFromCatalogActv[i].SetActive(true);
            }
        }

        GameObject.FindWithTag("TextureContentContainer").GetComponent<ResizeScrollRectContent>().activeItemCountInContent = 0;
        GameObject.FindWithTag("TextureContentContainer").GetComponent<ResizeScrollRectContent>().ResizeIt();

    }

    /// <summary>
    /// Second step of a drag: stores the material and turns off object touch control and orbit
    /// rotation, pinch zoom and panning, so moving the pointer drags only the preview. Update
    /// undoes all of this on the next release. Start must run before this, so that the captured
    /// orbit values are the unfrozen ones.
    /// </summary>
    public void ClickTexture(Material material)
    {
        touchControlScript.enabled = false;
        orbitScript.yawSensitivity = 0;
        orbitScript.pitchSensitivity = 0;
        orbitScript.allowPinchZoom = false;
        orbitScript.allowPanning = false;
        tasiyici = material;
    }

    /// <summary>
    /// The catalog image being dragged, not its clone; Update compares its name with the layer
    /// lists and clears it on release.
    /// </summary>
    GameObject selectedTextureGO;

    /// <summary>
    /// First step of a drag: clones the dragged image under InGameGUIGO at half scale, and Update
    /// then keeps the clone under the pointer. Each call stores one clone in
    /// InstantiatedPreviewImgArray and advances index.
    /// </summary>
    public void TexturePreview(GameObject image)
    {
        selectedTextureGO = image;
        InstantiatedPreviewImg = Instantiate(image, image.transform.position, image.transform.rotation) as GameObject;
        // Assigning the parent keeps the clone's world position, so the clone starts where the
        // original image is.
        InstantiatedPreviewImg.GetComponent<RectTransform>().parent = InGameGUIGO.GetComponent<RectTransform>();
        InstantiatedPreviewImg.GetComponent<RectTransform>().localScale = new Vector3(0.5f, 0.5f, 0.5f);
        InstantiatedPreviewImgArray[index] = InstantiatedPreviewImg;
        index++;
    }

    public void CloseDetailPanel()
    {
        GameObject.Find("TextureDetailPanel").GetComponent<Animator>().SetBool("Open", false);
    }

    /// <summary>
    /// Throws the selected object upward while spinning it, then destroys it two seconds later. The
    /// collider is switched off, and the Rigidbody is freed from its constraints and made
    /// non-kinematic, so the force and torque take effect. Needs a selected object that has both a
    /// Collider and a Rigidbody.
    /// </summary>
    public void DeleteObject()
    {
        touchControlScript.selectedObject.GetComponent<Collider>().enabled = false;
        touchControlScript.selectedObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        touchControlScript.selectedObject.GetComponent<Rigidbody>().isKinematic = false;

        touchControlScript.selectedObject.GetComponent<Rigidbody>().AddTorque(Vector3.up * 7000);
        touchControlScript.selectedObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 1000);

        Destroy(touchControlScript.selectedObject, 2);
        // The selection is cleared at once, even though the object still exists for two more
        // seconds.
        touchControlScript.selectedObject = null;
        touchControlScript.IsObjectSelected = false;
    }

    public void InstantiateObject(ObjectProperties objProperty)
    {
        objProperty.DownloadObject(objProperty);
    }

    /// <summary>
    /// Does the same one-level step back as BackCategoryTexture, but for the object catalog. The
    /// difference is that no objeyeAitKumaslarFiltresi filter is applied, so every matching
    /// subcategory or category is shown again.
    /// </summary>
    public void BackCategoryObject()
    {
        bool previousContentWasThere = false;
        string previousCategoryIsım = string.Empty, backCategoryName = string.Empty;
        bool mustResizeAllCategoryItems = false;
        objectNavigationText = GameObject.Find("ObjectNavigationText").GetComponent<Text>();

        categoryItemsObjectFromCatalogActv = GameObject.Find("SCRIPTS").GetComponent<CatalogActivationSystem>().categoryItemsObject;
        contentItemsObjectFromCatalogActv = GameObject.Find("SCRIPTS").GetComponent<CatalogActivationSystem>().contentItemsObject;
        subCategoryItemsObjectFromCatalogActv = GameObject.Find("SCRIPTS").GetComponent<CatalogActivationSystem>().subCategoryItemsObject;

        categoryItemsObject = GameObject.FindGameObjectsWithTag("CategoryItemObject");
        contentItemsObject = GameObject.FindGameObjectsWithTag("ContentItemObject");
        subCategoryItemsObject = GameObject.FindGameObjectsWithTag("SubCategoryItemObject");

        selectedObjectTouchControl = GameObject.Find("SceneObjects").GetComponent<TouchControl>().selectedObject;

        for (int i = 0; i < contentItemsObject.Length; i++)
        {
            if (contentItemsObject[i].activeSelf == true)
            {
                previousContentWasThere = true;
                previousCategoryIsım = contentItemsObject[i].GetComponent<ObjectProperties>().enAltKategorisi;
            }
            contentItemsObject[i].SetActive(false);
        }
        for (int i = 0; i < subCategoryItemsObject.Length; i++)
        {
            if (subCategoryItemsObject[i].activeSelf == true)
            {
                previousContentWasThere = true;
                previousCategoryIsım = subCategoryItemsObject[i].GetComponent<SubCategoryProperties>().hangiKategoriyeAit;
            }
            subCategoryItemsObject[i].SetActive(false);
        }
        for (int i = 0; i < categoryItemsObject.Length; i++)
        {
            if (categoryItemsObject[i].activeSelf == true)
            {
                previousContentWasThere = false;
                categoryItemsObject[i].SetActive(true);
            }
            else
                categoryItemsObject[i].SetActive(false);
        }

        for (int i = 0; i < categoryItemsObjectFromCatalogActv.Length; i++)
        {
            if (previousCategoryIsım == categoryItemsObjectFromCatalogActv[i].GetComponent<CategoryProperties>().KategorininIsmi)
            {
                mustResizeAllCategoryItems = true;
            }
        }
        if (mustResizeAllCategoryItems == false)
        {
            for (int i = 0; i < subCategoryItemsObjectFromCatalogActv.Length; i++)
            {
                if (objectNavigationText.text == subCategoryItemsObjectFromCatalogActv[i].GetComponent<SubCategoryProperties>().AltKategorininIsmi)
                {
                    for (int i2 = 0; i2 < categoryItemsObjectFromCatalogActv.Length; i2++)
                    {
                        if (subCategoryItemsObjectFromCatalogActv[i].GetComponent<SubCategoryProperties>().hangiKategoriyeAit == categoryItemsObjectFromCatalogActv[i2].GetComponent<CategoryProperties>().KategorininIsmi)
                        {
                            backCategoryName = categoryItemsObjectFromCatalogActv[i2].GetComponent<CategoryProperties>().KategorininIsmi;
                        }
                    }
                }
            }
        }
        // Reached only when content or subcategory items were on screen; it shows either the
        // subcategories of backCategoryName or the full category list.
        if (previousContentWasThere == true)
        {
            for (int i = 0; i < subCategoryItemsObjectFromCatalogActv.Length; i++)
            {
                if (backCategoryName == subCategoryItemsObjectFromCatalogActv[i].GetComponent<SubCategoryProperties>().hangiKategoriyeAit && mustResizeAllCategoryItems == false)
                {
                    subCategoryItemsObjectFromCatalogActv[i].SetActive(true);
                    objectNavigationText.text = backCategoryName;
                }
            }
            for (int i = 0; i < categoryItemsObjectFromCatalogActv.Length; i++)
            {
                if (mustResizeAllCategoryItems == true)
                {
                    categoryItemsObjectFromCatalogActv[i].SetActive(true);
                    objectNavigationText.text = "Obje Kategorileri";
                }
            }
        }
        if (contentItemsObject.Length == 0 && subCategoryItemsObject.Length == 0)
        {
            for (int i = 0; i < contentItemsObject.Length; i++)
            {
                contentItemsObject[i].SetActive(false);
            }
            for (int i = 0; i < subCategoryItemsObject.Length; i++)
            {
                subCategoryItemsObject[i].SetActive(false);
            }
            for (int i = 0; i < categoryItemsObjectFromCatalogActv.Length; i++)
            {
                categoryItemsObjectFromCatalogActv[i].SetActive(true);
            }
        }
        GameObject.FindWithTag("ObjectContentContainer").GetComponent<ResizeScrollRectContent>().activeItemCountInContent = 0;
        GameObject.FindWithTag("ObjectContentContainer").GetComponent<ResizeScrollRectContent>().ResizeIt();
    }

    /// <summary>
    /// Turns the selected object 45 degrees about its Y axis: positive for 0 and negative for any
    /// other value. Does nothing when no object is selected.
    /// </summary>
    public void Rotate90(int direction) // 0 sol, 1 sag
    {
        if (GameObject.Find("SceneObjects").GetComponent<TouchControl>().selectedObject == null)
            return;
        if (direction == 0)
            GameObject.Find("SceneObjects").GetComponent<TouchControl>().selectedObject.transform.Rotate(new Vector3(0, 45, 0));
        else
            GameObject.Find("SceneObjects").GetComponent<TouchControl>().selectedObject.transform.Rotate(new Vector3(0, -45, 0));
    }

    public void CloseObjectDetailPanel()
    {
        GameObject.Find("ObjectsDetailPanel").GetComponent<Animator>().SetBool("Open", false);
    }

    /// <summary>
    /// 0 means no zoom, 1 zoom in and 2 zoom out; Update reads it every frame.
    /// </summary>
    int zoomIn = 0;

    /// <summary>
    /// ZoomIn and ZoomOut only choose the direction; Update applies it while isZooming is true, and
    /// ZoomNotOK stops the movement without changing zoomIn.
    /// </summary>
    public void ZoomIn()
    {
        zoomIn = 1;
    }
    public void ZoomOut()
    {
        zoomIn = 2;
    }
    public void ZoomOK()
    {
        isZooming = true;
    }

    public void ZoomNotOK()
    {
        isZooming = false;
    }

    /// <summary>
    /// Shows one decimal place, so a value of 2.46 is displayed as 2.5.
    /// </summary>
    public void SetSliderValueText()
    {
        sliderValueText.text = tilingSlider.value.ToString("0.0");
    }

    public void SetSliderXValueText()
    {
        sliderXValueText.text = offsetXSlider.value.ToString("0.0");
    }

    public void SetSliderYValueText()
    {
        sliderYValueText.text = offsetYSlider.value.ToString("0.0");
    }

    /// <summary>
    /// Hides the mask while the panel is open; the Animator is enabled on the first call, and Open
    /// is set on later calls, as in OpenObjectsTexturesPanel.
    /// </summary>
    public void OpenRightPanel()
    {
        maskPanelGO.SetActive(false);
        if (!rightPanelGO.GetComponent<Animator>().enabled)
            rightPanelGO.GetComponent<Animator>().enabled = true;
        else if (!rightPanelGO.GetComponent<Animator>().GetBool("Open"))
            rightPanelGO.GetComponent<Animator>().SetBool("Open", true);

    }

    /// <summary>
    /// Also tells ColorPaletteScript that its panel is closed, shows the mask, and makes the
    /// objects, textures and scenes panels active again. GameObject.Find sees only active objects,
    /// so the lookups in SetRightPanelToDefaults and the Back methods depend on these panels being
    /// active.
    /// </summary>
    public void CloseRightPanel()
    {
        GetComponent<ColorPaletteScript>().isPanelOpen = false;
        rightPanelGO.GetComponent<Animator>().SetBool("Open", false);
        maskPanelGO.SetActive(true);
        objectsPanelGO.SetActive(true);
        texturesPanelGO.SetActive(true);
        scenesPanelGO.SetActive(true);
    }

    /// <summary>
    /// Returns both catalogs to their top level: content and subcategory items are hidden, every
    /// category is shown and both headings are reset. It stops early when either heading is still
    /// null after the lookups. For textures it also resets isActiveMine to false on content and
    /// subcategory items and to true on every category, so the filter check in BackCategoryTexture
    /// no longer hides any category.
    /// </summary>
    public void SetRightPanelToDefaults()
    {
        if (GameObject.Find("TextureNavigationText") != null)
            texturesNavigationText = GameObject.Find("TextureNavigationText").GetComponent<Text>();
        if (GameObject.Find("ObjectNavigationText") != null)
            objectNavigationText = GameObject.Find("ObjectNavigationText").GetComponent<Text>();

        if (texturesNavigationText == null || objectNavigationText == null)
            return;

        categoryItemsObjectFromCatalogActv = GameObject.Find("SCRIPTS").GetComponent<CatalogActivationSystem>().categoryItemsObject;
        contentItemsObjectFromCatalogActv = GameObject.Find("SCRIPTS").GetComponent<CatalogActivationSystem>().contentItemsObject;
        subCategoryItemsObjectFromCatalogActv = GameObject.Find("SCRIPTS").GetComponent<CatalogActivationSystem>().subCategoryItemsObject;

        for (int i2 = 0; i2 < contentItemsObjectFromCatalogActv.Length; i2++)
        {
            contentItemsObjectFromCatalogActv[i2].SetActive(false);
        }

        for (int i3 = 0; i3 < subCategoryItemsObjectFromCatalogActv.Length; i3++)
        {
            subCategoryItemsObjectFromCatalogActv[i3].SetActive(false);
        }


        for (int i4 = 0; i4 < categoryItemsObjectFromCatalogActv.Length; i4++)
        {
            categoryItemsObjectFromCatalogActv[i4].SetActive(true);
        }

        categoryItemsTextureFromCatalogActv = GameObject.Find("SCRIPTS").GetComponent<CatalogActivationSystem>().categoryItemsTexture;
        contentItemsTextureFromCatalogActv = GameObject.Find("SCRIPTS").GetComponent<CatalogActivationSystem>().contentItemsTexture;
        subCategoryItemsTextureFromCatalogActv = GameObject.Find("SCRIPTS").GetComponent<CatalogActivationSystem>().subCategoryItemsTexture;

        for (int i2 = 0; i2 < contentItemsTextureFromCatalogActv.Length; i2++)
        {
            contentItemsTextureFromCatalogActv[i2].SetActive(false);
            contentItemsTextureFromCatalogActv[i2].GetComponent<TextureProperties>().isActiveMine = false;
        }

        for (int i3 = 0; i3 < categoryItemsTextureFromCatalogActv.Length; i3++)
        {
            categoryItemsTextureFromCatalogActv[i3].GetComponent<CategoryProperties>().isActiveMine = true;
            categoryItemsTextureFromCatalogActv[i3].SetActive(true);

        }

        for (int i4 = 0; i4 < subCategoryItemsTextureFromCatalogActv.Length; i4++)
        {
            subCategoryItemsTextureFromCatalogActv[i4].GetComponent<SubCategoryProperties>().isActiveMine = false;
            subCategoryItemsTextureFromCatalogActv[i4].SetActive(false);
        }

        // Each container is resized only when it can be found.
        if (GameObject.FindWithTag("TextureContentContainer") != null)
        {
            GameObject.FindWithTag("TextureContentContainer").GetComponent<ResizeScrollRectContent>().activeItemCountInContent = 0;
            GameObject.FindWithTag("TextureContentContainer").GetComponent<ResizeScrollRectContent>().ResizeIt();
        }

        if (GameObject.Find("TextureNavigationText") != null)
            texturesNavigationText.text = "Kumaş Kategorileri";

        if (GameObject.FindWithTag("ObjectContentContainer") != null)
        {
            GameObject.FindWithTag("ObjectContentContainer").GetComponent<ResizeScrollRectContent>().activeItemCountInContent = 0;
            GameObject.FindWithTag("ObjectContentContainer").GetComponent<ResizeScrollRectContent>().ResizeIt();
        }
        if (GameObject.Find("ObjectNavigationText") != null)
            objectNavigationText.text = "Obje Kategorileri";
    }

    /// <summary>
    /// Each of the four SetRightPanelTo methods leaves exactly one of the objects, textures, scenes
    /// and color palette panels active. The tiling slider panel is shown only with textures, and
    /// ColorPaletteScript.isPanelOpen is true only for the palette.
    /// </summary>
    public void SetRightPanelToTextures()
    {
        GetComponent<ColorPaletteScript>().isPanelOpen = false;
        tilingSliderPanelGO.SetActive(true);
        objectsPanelGO.SetActive(false);
        texturesPanelGO.SetActive(true);
        scenesPanelGO.SetActive(false);
        colorPalettePanelGO.SetActive(false);
    }

    public void SetRightPanelToObjects()
    {
        GetComponent<ColorPaletteScript>().isPanelOpen = false;
        tilingSliderPanelGO.SetActive(false);
        objectsPanelGO.SetActive(true);
        texturesPanelGO.SetActive(false);
        scenesPanelGO.SetActive(false);
        colorPalettePanelGO.SetActive(false);
    }

    public void SetRightPanelToScenes()
    {
        GetComponent<ColorPaletteScript>().isPanelOpen = false;
        tilingSliderPanelGO.SetActive(false);
        objectsPanelGO.SetActive(false);
        texturesPanelGO.SetActive(false);
        scenesPanelGO.SetActive(true);
        colorPalettePanelGO.SetActive(false);
    }

    public void SetRightPanelToColorPalette()
    {
        GetComponent<ColorPaletteScript>().isPanelOpen = true;
        tilingSliderPanelGO.SetActive(false);
        objectsPanelGO.SetActive(false);
        texturesPanelGO.SetActive(false);
        scenesPanelGO.SetActive(false);
        colorPalettePanelGO.SetActive(true);
    }

    /// <summary>
    /// Stores the scene to load; ChangeScene uses it once the change is confirmed.
    /// </summary>
    public void OpenAreYouSurePanel(GameObject sceneToChangeGO)
    {
        sceneGO = sceneToChangeGO;
        areYouSurePanelGO.SetActive(true);
    }

    public void CloseAreYouSurePanel()
    {
        areYouSurePanelGO.SetActive(false);
    }

    /// <summary>
    /// Closes the right panel, removes the current object tagged Scene and instantiates sceneGO
    /// under SceneObjects. A prefab named StartScene is placed at local (7.2, -8.5, 8.1) and any
    /// other at (17.5, -12, 15.6). The main camera's TBOrbit then targets the new scene.
    /// </summary>
    public void ChangeScene()
    {
        CloseRightPanel();
        sceneChanged = true;

        if (sceneGO.name == "StartScene")
            isFirstScene = true;
        else
            isFirstScene = false;
        // Destroy takes effect at the end of the frame, so the old scene still exists while the
        // new one is created.
        Destroy(GameObject.FindWithTag("Scene"));
        GameObject newScene;
        if (isFirstScene == false)
            newScene = Instantiate(sceneGO, new Vector3(17.5f, -12f, 15.6f), Quaternion.identity) as GameObject;
        else
            newScene = Instantiate(sceneGO, new Vector3(7.2f, -8.5f, 8.1f), Quaternion.identity) as GameObject;
        // Setting the parent keeps the world position given to Instantiate, so the same numbers
        // are then written as the local position to place the scene relative to SceneObjects.
        newScene.transform.parent = GameObject.Find("SceneObjects").transform;

        if (isFirstScene == true)
            newScene.transform.localPosition = new Vector3(7.2f, -8.5f, 8.1f);
        else
            newScene.transform.localPosition = new Vector3(17.5f, -12f, 15.6f);

        Camera.main.GetComponent<TBOrbit>().target = newScene.transform;
        CloseAreYouSurePanel();
    }

    

    /// <summary>
    /// Clears the flag set in Start and loads the scene at build index 0.
    /// </summary>
    public void LogMeOut()
    {
        PlayerPrefs.SetInt("girisYaptimMi", 0);
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Moves the field of view halfway toward the slider value on each call: from 60 with the
    /// slider at 40, it becomes 50 and then 45.
    /// </summary>
    public void Zoom()
    {
        Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, zoomSlider.value, 0.5f);
    }

    public void YesToQuitApplication()
    {
        Application.Quit();
    }

    public void NoToQuitApplication()
    {
        areYouSureToExitPanel.SetActive(false);
    }

    /// <summary>
    /// Exit goes through a confirmation panel: CloseApplication shows it, NoToQuitApplication hides
    /// it and YesToQuitApplication quits.
    /// </summary>
    public void CloseApplication()
    {
        areYouSureToExitPanel.SetActive(true);
    }

    public GameObject areYouSureToExitPanel;
    public GameObject openedInfoTextureGO, howToUsePanel;

    /// <summary>
    /// Writes to openedInfoTextureGO's TextureProperties; applyTexture reads useTilingToggle from
    /// the preview clone that TexturePreview instantiates from the dragged image.
    /// </summary>
    public void SetUseTilingToggle()
    {
        openedInfoTextureGO.GetComponent<TextureProperties>().useTilingToggle = useTilingToggle.isOn;
    }

    public void OpenHowToUsePanel()
    {
        howToUsePanel.SetActive(true);
    }

    public void CloseHowToUsePanel()
    {
        howToUsePanel.SetActive(false);
    }

    /// <summary>
    /// Checks the address and then checks that TexturesOnMyObjectScript lists at least one texture,
    /// showing a message for the first check that fails. When both pass, the success message is
    /// shown before SendMailRoutine runs, and the routine replaces it if the connection test fails.
    /// </summary>
    public void SendMail()
    {
        hangimailSablonu = 1;
        // Any text that contains an @ passes this check.
        if (toMailInputField.text == string.Empty || (toMailInputField.text.Contains("@") == false))
        {
            mailsendreportPanel.SetActive(true);
            mailsendreportPanel.GetComponentInChildren<Text>().color = Color.white;
            mailsendreportPanel.GetComponentInChildren<Text>().text = "Lütfen Mail Adresini Kontrol Ediniz.";
        }
        else if (GameObject.Find("SCRIPTS").GetComponent<TexturesOnMyObjectScript>().textureObjects.Count <= 0)
        {
             mailsendreportPanel.SetActive(true);
            mailsendreportPanel.GetComponentInChildren<Text>().color = Color.white;
            mailsendreportPanel.GetComponentInChildren<Text>().text = "Listelenecek Kumaş Bulunamadı.";
        }
        
        else
        {
            mailsendreportPanel.SetActive(true);
            mailsendreportPanel.GetComponentInChildren<Text>().color = Color.white;
            mailsendreportPanel.GetComponentInChildren<Text>().text = "Mail Başarıyla Gönderildi.";
            StartCoroutine(SendMailRoutine());
        }
    }


    /// <summary>
    /// Builds the template with CalculateMailTemp before validating, then runs only the address
    /// check and reports a bad address in red. The success message is shown before
    /// SendMailOfferRoutine runs, and the routine replaces it if the connection test fails.
    /// </summary>
    public void SendMailOffer()
    {
        hangimailSablonu = 2;
        GameObject.Find("SCRIPTS").GetComponent<myEmailTemplateStringOffer>().CalculateMailTemp();
        if (toMailInputFieldOffer.text == string.Empty || (toMailInputFieldOffer.text.Contains("@") == false))
        {
            mailsendreportPanelOffer.SetActive(true);
            mailsendreportPanelOffer.GetComponentInChildren<Text>().color = Color.red;
            mailsendreportPanelOffer.GetComponentInChildren<Text>().text = "Lütfen Mail Adresini Kontrol Ediniz.";
        }
        else
        {
            mailsendreportPanelOffer.SetActive(true);
            mailsendreportPanelOffer.GetComponentInChildren<Text>().color = Color.white;
            mailsendreportPanelOffer.GetComponentInChildren<Text>().text = "Mail Başarıyla Gönderildi.";
            StartCoroutine(SendMailOfferRoutine());
        }
    }

    public void CloseMailSendReportPanel()
    {
        mailsendreportPanel.SetActive(false);
    }

    public void CloseMailSendReportPanelOffer()
    {
        mailsendreportPanelOffer.SetActive(false);
    }

    

    /// <summary>
    /// Downloads a text file from the configured download location only to test the connection; its
    /// contents are never read. On an error, the report panel shows the connection message and the
    /// routine ends. Otherwise internetVarMı is set and AdvancedMailExtension.sendMessage is called
    /// with a named SMTP configuration and mail template.
    /// </summary>
    IEnumerator SendMailRoutine()
    {
        // The using block disposes the request when the coroutine finishes, including after yield
        // break.
        using (WWW www = new WWW(Assets.ObteNixConfiguration.DOWNLOAD_LOCATION + "standartpaketler/standart.txt"))
        {
            yield return www;

            if (www.error != null)
            {
                internetVarMı = false;
                mailsendreportPanel.SetActive(true);
            mailsendreportPanel.GetComponentInChildren<Text>().color = Color.white;
            mailsendreportPanel.GetComponentInChildren<Text>().text = "Lütfen İnternet Bağlantınızı Kontrol Ediniz.";
                yield break;
            }
            else
            {
                internetVarMı = true;
                AdvancedMailExtension.sendMessage("LANRIDORSmtpConf", "LANRIDORMailTemp", true);
            }

            yield return null;
        }
    }

    /// <summary>
    /// Runs the same connection test and error handling as SendMailRoutine, but with the offer
    /// report panel and the offer template name.
    /// </summary>
    IEnumerator SendMailOfferRoutine()
    {
        using (WWW www = new WWW(Assets.ObteNixConfiguration.DOWNLOAD_LOCATION + "standartpaketler/standart.txt"))
        {
            yield return www;

            if (www.error != null)
            {
                internetVarMı = false;
                mailsendreportPanelOffer.SetActive(true);
            mailsendreportPanelOffer.GetComponentInChildren<Text>().color = Color.white;
            mailsendreportPanelOffer.GetComponentInChildren<Text>().text = "Lütfen İnternet Bağlantınızı Kontrol Ediniz.";
                yield break;
            }
            else
            {
                internetVarMı = true;
                AdvancedMailExtension.sendMessage("LANRIDORSmtpConf", "LANRIDORMailTempOffer", true);
            }

            yield return null;
        }
        yield return null;
    }
}
