using UnityEngine;

/// <summary>
/// Holds the product page address for one row in the object-textures list.
/// </summary>
public class TextureDetailItemURL : MonoBehaviour {

    public string TextureURL;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
    }
}
