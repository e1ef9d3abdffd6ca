/*
 * Sets up a category button when it starts: it marks the button active and copies the inspector
 * picture and name into its child image and label.
 */
using UnityEngine;
using UnityEngine.UI;

public class CategoryProperties : MonoBehaviour {

    public string KategorininIsmi;
    public Texture2D KategorininResmi;

    public bool altKategorisiVarMi;

    [HideInInspector]
    public bool isActiveMine;

    
	void Start () {
        
        
        isActiveMine = true;
        
        if (KategorininResmi != null)
        {
            GetComponentInChildren<RawImage>().texture = KategorininResmi;
        }
        

        // Only a name that is not empty replaces the label; an empty name keeps the text already
        // in the child Text.
        if (KategorininIsmi != string.Empty)
        {
            GetComponentInChildren<Text>().text = KategorininIsmi;
        }
	
	}
	
	// Update is called once per frame
	void Update () {
	}

   
}
