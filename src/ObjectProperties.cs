/*
 * Holds one catalog entry's data and drives its list item. Start binds a click that fills the
 * shared detail panel and a PointerDown that passes this entry to GUIScript on SCRIPTS, and it
 * copies the entry's fields onto a new ObjectProperties on objeninKendisi so placed copies carry
 * them. The panel's Download button runs DownloadAndCache, which loads an asset bundle from
 * urunSayfaURL, adds texture-tagged items under textureContentGO and places the SceneObject asset
 * through InstantiateObject. Scene objects are looked up by fixed names and tags on each call.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;
using System.Linq;

public class ObjectProperties : MonoBehaviour
{
    /// <summary>
    /// Compared by exact equality with the label text of category and subcategory buttons to decide
    /// whether this item is shown.
    /// </summary>
    public string enAltKategorisi;

    public Texture2D onizlemesi;

    public string objeninIsmi;

    /// <summary>
    /// The object that gets placed; Start adds a copy of these fields to it, and DownloadAndCache
    /// replaces it with the bundle's SceneObject asset.
    /// </summary>
    public GameObject objeninKendisi;

    public string markaAdi;

    public string model;

    public string kodu;

    public string rengi;

    public string turu;

    public string aciklamasi;

    public string urunSayfaURL;

    /// <summary>
    /// URL1 and URL2 are opened by the two link buttons in the detail panel; an empty string leaves
    /// the matching button without a listener.
    /// </summary>
    public string URL1;

    public string URL2;

    public bool objeyeAitKumaslarFiltresi;

    public bool objeyeAitKumaslarYeniSistemAktif;

    /// <summary>
    /// Read only when objeyeAitKumaslarYeniSistemAktif is true, and split on commas: "a,b" becomes
    /// ["a", "b"], spaces around commas are kept, and an empty string gives one empty entry. When
    /// the flag is false, the objeyeAitKumaslar array is copied as is.
    /// </summary>
    public string objeyeAitKumaslarVirgul;

    public string[] objeyeAitKumaslar;

    public string kumasAtilabilir_KumasIsımleri;

    public string kumasAtilabilir1_KumasIsımleri;

    public string kumasAtilabilir2_KumasIsımleri;
    public string kumasAtilabilir3_KumasIsımleri;
    public string kumasAtilabilir4_KumasIsımleri;
    public string kumasAtilabilir5_KumasIsımleri;
    public string kumasAtilabilir6_KumasIsımleri;
    public string kumasAtilabilir7_KumasIsımleri;
    public string kumasAtilabilir8_KumasIsımleri;
    public string kumasAtilabilir9_KumasIsımleri;

    public bool teklifeDahilEdilecekMi;

    public float birimFiyat;

    public bool downloadable;

    [HideInInspector]
    public bool offerActive;

    public GameObject textureContentGO;

    public GameObject objectContentGO;

    public GameObject sceneContentGO;

    // Use this for initialization
    void Start()
    {
        offerActive = true;

        // Without a child Button, every step below is skipped, including the copy onto
        // objeninKendisi and the preview and label setup.
        if (GetComponentInChildren<Button>() == null)
        {
            return;
        }

        GetComponentInChildren<Button>().onClick.AddListener(() => OpenObjectsDetailPanel());

        // PointerDown fires on press, before a click completes, so pressing an item passes it to
        // GUIScript, and releasing over the same button also opens the detail panel.
        EventTrigger trigger = GetComponentInChildren<EventTrigger>();

        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;

        if (objeninKendisi != null)
        {
            // The fresh component on objeninKendisi gets downloadable forced to false, while
            // urunSayfaURL, enAltKategorisi, the comma string and the content object fields are
            // not copied.
            ObjectProperties properties = objeninKendisi.AddComponent<ObjectProperties>();
            properties.onizlemesi = onizlemesi;
            properties.objeninIsmi = objeninIsmi;
            properties.markaAdi = markaAdi;
            properties.model = model;
            properties.kodu = kodu;
            properties.rengi = rengi;
            properties.turu = turu;
            properties.aciklamasi = aciklamasi;
            properties.objeyeAitKumaslarYeniSistemAktif = objeyeAitKumaslarYeniSistemAktif;
            if (!objeyeAitKumaslarYeniSistemAktif)
            {
                properties.objeyeAitKumaslar = objeyeAitKumaslar;
            }
            else
            {
                properties.objeyeAitKumaslar = objeyeAitKumaslarVirgul.Split(',');
            }
            properties.objeyeAitKumaslarFiltresi = objeyeAitKumaslarFiltresi;
            properties.teklifeDahilEdilecekMi = teklifeDahilEdilecekMi;
            properties.birimFiyat = birimFiyat;
            properties.downloadable = false;
            properties.URL1 = URL1;
            properties.URL2 = URL2;
            properties.kumasAtilabilir_KumasIsımleri = kumasAtilabilir_KumasIsımleri;
            properties.kumasAtilabilir1_KumasIsımleri = kumasAtilabilir1_KumasIsımleri;
            properties.kumasAtilabilir2_KumasIsımleri = kumasAtilabilir2_KumasIsımleri;
            properties.kumasAtilabilir3_KumasIsımleri = kumasAtilabilir3_KumasIsımleri;
            properties.kumasAtilabilir4_KumasIsımleri = kumasAtilabilir4_KumasIsımleri;
            properties.kumasAtilabilir5_KumasIsımleri = kumasAtilabilir5_KumasIsımleri;
            properties.kumasAtilabilir6_KumasIsımleri = kumasAtilabilir6_KumasIsımleri;
            properties.kumasAtilabilir7_KumasIsımleri = kumasAtilabilir7_KumasIsımleri;
            properties.kumasAtilabilir8_KumasIsımleri = kumasAtilabilir8_KumasIsımleri;
            properties.kumasAtilabilir9_KumasIsımleri = kumasAtilabilir9_KumasIsımleri;
        }

        // SCRIPTS is looked up at press time, not now, and the list component itself is passed,
        // not the copy added above.
        entry.callback.AddListener((eventData) => GameObject.Find("SCRIPTS").GetComponent<GUIScript>().InstantiateObject(this));
        trigger.delegates.Add(entry);

        GetComponentInChildren<RawImage>().texture = onizlemesi;
        GetComponentInChildren<Text>().text = objeninIsmi;
    }

    public void OpenObjectsDetailPanel()
    {
        // The first call only enables the panel's Animator; later calls set its Open parameter to
        // true when it is false.
        if (!GameObject.Find("ObjectsDetailPanel").GetComponent<Animator>().enabled)
        {
            GameObject.Find("ObjectsDetailPanel").GetComponent<Animator>().enabled = true;
        }
        else
        {
            if (!GameObject.Find("ObjectsDetailPanel").GetComponent<Animator>().GetBool("Open"))
            {
                GameObject.Find("ObjectsDetailPanel").GetComponent<Animator>().SetBool("Open", true);
            }
        }

        // ObjectImageDetail must exist; each text field below is written only when an object of
        // that name is found.
        GameObject.Find("ObjectImageDetail").GetComponent<RawImage>().texture = onizlemesi;

        if (GameObject.Find("BrandNameObjectText") != null)
        {
            GameObject.Find("BrandNameObjectText").GetComponent<Text>().text = markaAdi;
        }
        if (GameObject.Find("ModelObjectText") != null)
        {
            GameObject.Find("ModelObjectText").GetComponent<Text>().text = model;
        }
        if (GameObject.Find("DokuAdiObjectText") != null)
        {
            GameObject.Find("DokuAdiObjectText").GetComponent<Text>().text = objeninIsmi;
        }
        if (GameObject.Find("KoduObjectText") != null)
        {
            GameObject.Find("KoduObjectText").GetComponent<Text>().text = kodu;
        }
        if (GameObject.Find("TuruObjectText") != null)
        {
            GameObject.Find("TuruObjectText").GetComponent<Text>().text = turu;
        }
        if (GameObject.Find("AciklamaObjectText") != null)
        {
            GameObject.Find("AciklamaObjectText").GetComponent<Text>().text = aciklamasi;
        }
        if (GameObject.Find("RengiObjectText") != null)
        {
            GameObject.Find("RengiObjectText").GetComponent<Text>().text = rengi;
        }

        // Clearing before adding leaves the button bound only to the most recently shown item; an
        // empty URL1 leaves it with no listener, while a null URL1 counts as set.
        if (URL1 != string.Empty)
        {
            if (GameObject.Find("LinkToURLOBJECT") != null)
            {
                GameObject.Find("LinkToURLOBJECT").GetComponentInChildren<Button>().onClick.RemoveAllListeners();
                GameObject.Find("LinkToURLOBJECT").GetComponentInChildren<Button>().onClick.AddListener(() => GoToURL());
            }
        }
        else
        {
            if (GameObject.Find("LinkToURLOBJECT") != null)
            {
                GameObject.Find("LinkToURLOBJECT").GetComponentInChildren<Button>().onClick.RemoveAllListeners();
            }
        }

        if (URL2 != string.Empty)
        {
            if (GameObject.Find("LinkToURLOBJECT2") != null)
            {
                GameObject.Find("LinkToURLOBJECT2").GetComponentInChildren<Button>().onClick.RemoveAllListeners();
                GameObject.Find("LinkToURLOBJECT2").GetComponentInChildren<Button>().onClick.AddListener(() => GoToURL2());
            }
        }
        else
        {
            if (GameObject.Find("LinkToURLOBJECT2") != null)
            {
                GameObject.Find("LinkToURLOBJECT2").GetComponentInChildren<Button>().onClick.RemoveAllListeners();
            }
        }

        // The Download button is rebound only for a non-empty model; otherwise it keeps the
        // listener from the last item shown with a model.
        if (model != string.Empty)
        {
            if (GameObject.Find("Download") != null)
            {
                GameObject.Find("Download").GetComponentInChildren<Button>().onClick.RemoveAllListeners();
                GameObject.Find("Download").GetComponentInChildren<Button>().onClick.AddListener(() => DownloadObject(this));
            }
        }
    }

    void GoToURL()
    {
        Application.OpenURL(URL1);
    }

    void GoToURL2()
    {
        Application.OpenURL(URL2);
    }

    /// <summary>
    /// Starts DownloadAndCache on this component, so the coroutine stops if this GameObject is
    /// deactivated or destroyed.
    /// </summary>
    public void DownloadObject(ObjectProperties property)
    {
        Debug.Log("Download started:" + model);
        StartCoroutine(DownloadAndCache());
    }

    /// <summary>
    /// LoadingPanel stays visible during the fetch; each exit path below hides it again.
    /// </summary>
    IEnumerator DownloadAndCache()
    {
        GameObject.Find("SCRIPTS").GetComponent<GUIScript>().LoadingPanel.SetActive(true);

        // The URL together with version 1 forms the cache entry, so once cached the same URL is
        // served from cache; the using block disposes the request when the coroutine ends.
        using (WWW www = WWW.LoadFromCacheOrDownload(urunSayfaURL, 1))
        {
            yield return www;
            if (www.error != null)
            {
                GameObject.Find("SCRIPTS").GetComponent<GUIScript>().LoadingPanel.SetActive(false);
                // An error containing "already" places the object again and ends the coroutine,
                // since there is no bundle to read. Any other error shows NoInternetConnection for
                // 3 seconds and ends the coroutine.
                if (www.error.Contains("already"))
                {
                    InstantiateObject(this);
                    yield break;
                }
                else
                {
                    GameObject.Find("SCRIPTS").GetComponent<GUIScript>().LoadingPanel.SetActive(false);
                    GameObject.Find("SCRIPTS").GetComponent<GUIScript>().NoInternetConnection.SetActive(true);
                    yield return new WaitForSeconds(3);
                    GameObject.Find("SCRIPTS").GetComponent<GUIScript>().NoInternetConnection.SetActive(false);
                    Debug.Log(www.error);
                    yield break;
                }
            }
            AssetBundle bundle = www.assetBundle;
            AssetBundleRequest bundles = bundle.LoadAllAssetsAsync<GameObject>();

            for (int i = 0; i < bundles.allAssets.Length; i++)
            {
                Debug.Log(bundles.allAssets[i].name);
                // Untagged assets are skipped, and since an asset has one tag, at most one of the
                // two branches below runs for it.
                if (((GameObject)bundles.allAssets[i]).tag != "Untagged")
                {
                    if (((GameObject)bundles.allAssets[i]).tag == "CategoryItemTexture" ||
                        ((GameObject)bundles.allAssets[i]).tag == "ContentItemTexture" ||
                        ((GameObject)bundles.allAssets[i]).tag == "SubCategoryItemTexture")
                    {
                        // Passing false keeps the prefab's local position, rotation and scale
                        // relative to textureContentGO instead of its world placement.
                        GameObject instantGO = Instantiate((GameObject)bundles.allAssets[i]);
                        instantGO.transform.SetParent(textureContentGO.transform, false);
                    }
                    if (((GameObject)bundles.allAssets[i]).tag == "SceneObject")
                    {
                        // objeninKendisi now refers to the loaded asset itself, so the component
                        // added next is carried into every copy instantiated from it; downloadable
                        // is not set here and keeps its default false.
                        objeninKendisi = (GameObject)bundles.allAssets[i];
                        if (objeninKendisi != null)
                        {
                            ObjectProperties thisOP = objeninKendisi.AddComponent<ObjectProperties>();

                            thisOP.onizlemesi = onizlemesi;
                            thisOP.objeninIsmi = objeninIsmi;
                            thisOP.markaAdi = markaAdi;
                            thisOP.model = model;
                            thisOP.kodu = kodu;
                            thisOP.rengi = rengi;
                            thisOP.turu = turu;
                            thisOP.aciklamasi = aciklamasi;
                            thisOP.objeyeAitKumaslarYeniSistemAktif = objeyeAitKumaslarYeniSistemAktif;
                            if (!objeyeAitKumaslarYeniSistemAktif)
                            {
                                thisOP.objeyeAitKumaslar = objeyeAitKumaslar;
                            }
                            else
                            {
                                thisOP.objeyeAitKumaslar = objeyeAitKumaslarVirgul.Split(',');
                            }
                            thisOP.objeyeAitKumaslarFiltresi = objeyeAitKumaslarFiltresi;
                            thisOP.teklifeDahilEdilecekMi = teklifeDahilEdilecekMi;
                            thisOP.birimFiyat = birimFiyat;
                            thisOP.URL1 = URL1;
                            thisOP.URL2 = URL2;
                            thisOP.kumasAtilabilir_KumasIsımleri = kumasAtilabilir_KumasIsımleri;
                            thisOP.kumasAtilabilir1_KumasIsımleri = kumasAtilabilir1_KumasIsımleri;
                            thisOP.kumasAtilabilir2_KumasIsımleri = kumasAtilabilir2_KumasIsımleri;
                            thisOP.kumasAtilabilir3_KumasIsımleri = kumasAtilabilir3_KumasIsımleri;
                            thisOP.kumasAtilabilir4_KumasIsımleri = kumasAtilabilir4_KumasIsımleri;
                            thisOP.kumasAtilabilir5_KumasIsımleri = kumasAtilabilir5_KumasIsımleri;
                            thisOP.kumasAtilabilir6_KumasIsımleri = kumasAtilabilir6_KumasIsımleri;
                            thisOP.kumasAtilabilir7_KumasIsımleri = kumasAtilabilir7_KumasIsımleri;
                            thisOP.kumasAtilabilir8_KumasIsımleri = kumasAtilabilir8_KumasIsımleri;
                            thisOP.kumasAtilabilir9_KumasIsımleri = kumasAtilabilir9_KumasIsımleri;
                        }
                        // Only the scene object is placed; the texture items above join the list.
                        InstantiateObject(this);
                    }
                }
            }
            // Both panels are hidden once all assets are processed, also when the bundle held no
            // SceneObject and nothing was placed.
            GameObject.Find("SCRIPTS").GetComponent<GUIScript>().NoInternetConnection.SetActive(false);
            GameObject.Find("SCRIPTS").GetComponent<GUIScript>().LoadingPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Needs objProperty.objeninKendisi to be set and an object tagged Scene to exist.
    /// </summary>
    public void InstantiateObject(ObjectProperties objProperty)
    {
        GameObject thisGO = objProperty.objeninKendisi;
        // Assigning transform.parent below keeps world position, so localPosition is reset to zero
        // afterwards to sit the object at its parent's pivot.
        GameObject newGO = (GameObject)Instantiate(thisGO, Vector3.zero, thisGO.transform.rotation);
        // A scene named KOda(Clone) or LOda(Clone), the names Unity gives instances of those
        // prefabs, takes the object under its child at index 1; any other scene takes it under its
        // root.
        if (GameObject.FindWithTag("Scene").name == "KOda(Clone)" || GameObject.FindWithTag("Scene").name == "LOda(Clone)")
        {
            newGO.transform.parent = GameObject.FindWithTag("Scene").transform.GetChild(1);
        }
        else
        {
            newGO.transform.parent = GameObject.FindWithTag("Scene").transform;
        }
        newGO.transform.localPosition = Vector3.zero;
        if (Assets.ObteNixConfiguration.ARMode)
        {
            // Adds rather than multiplies: a local scale of (1, 1, 1) after parenting becomes
            // (101, 101, 101).
            newGO.transform.localScale += new Vector3(100f, 100f, 100f);
        }
    }
}
