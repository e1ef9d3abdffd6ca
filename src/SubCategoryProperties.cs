/*
 * Holds a subcategory's data for the texture catalog and copies its picture and name into the
 * first child RawImage and Text at Start, skipping either one when it is unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubCategoryProperties : MonoBehaviour {

    /// <summary>
    /// Set true at Start; the category scripts show a subcategory only while this is true.
    /// </summary>
    [HideInInspector]
    public bool isActiveMine;
    public string AltKategorininIsmi;
    public Texture2D AltKategorininResmi;
    public string hangiKategoriyeAit;
    public bool altKategorisiVarMi;
	 
	// Use this for initialization
	void Start () {
        isActiveMine = true;
        if (AltKategorininResmi != null)
        {
	        transform.GetComponentInChildren<RawImage>().texture = AltKategorininResmi;
        }
        if (AltKategorininIsmi != string.Empty)
        {
            transform.GetComponentInChildren<Text>().text = AltKategorininIsmi;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
    }
}
