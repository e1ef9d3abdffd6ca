/*
 * Lets the user pick a colour and drag a swatch onto a scene object to recolour its material.
 * ClickTexture freezes touch and orbit input and stores the pressed swatch. TexturePreview spawns
 * a half-scale copy under the in-game GUI, and Update eases that copy toward the cursor. On mouse
 * release, Update raycasts against the chosen layers and paints any hit renderer. It then restores
 * the camera input that Start saved and destroys the previews.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ColorPaletteScript : MonoBehaviour {

    /// <summary>
    /// Swatch stored by ClickTexture; it is set back to null on the next button release, whether or
    /// not the ray hit.
    /// </summary>
    private RawImage tasiyici;

    public LayerMask icerdekiLayerlar;

    public TouchControl touchControlScript;
    public TBOrbit orbitScript;
    private float orbitYawSensitivity, orbitPitchSensitivity;
    private bool orbitAllowPinchZoom, orbitAllowPanning;
    private GameObject InstantiatedPreviewImg;

    public GameObject InGameGUIGO;


    public Image colorRouletteImg;
    public RawImage ColorItemRawImg;

    public InputField rIF, gIF, bIF;
    public Slider opacitySlider;

    /// <summary>
    /// Previews made since the last release; on release every slot is destroyed and index returns
    /// to zero.
    /// </summary>
    private GameObject[] InstantiatedPreviewImgArray = new GameObject[10];
    /// <summary>
    /// Next free slot in InstantiatedPreviewImgArray.
    /// </summary>
    private int index;

    public bool palettenSec;

    public bool isPanelOpen;
  

    // Use this for initialization
    void Start()
    {
        // The orbit input as set up, given back at each release after ClickTexture froze it.
        orbitYawSensitivity = orbitScript.yawSensitivity;
        orbitPitchSensitivity = orbitScript.pitchSensitivity;
        orbitAllowPinchZoom = orbitScript.allowPinchZoom;
        orbitAllowPanning = orbitScript.allowPanning;
    }

    public void GetColorFromWheel()
    {
        
    }

    public void RGBUygula()
    {
        // Convert.ToByte parses each field as a whole number from 0 to 255; text outside that
        // range, or text that is not a number, throws before the swatch colour changes.
        Color32 color = new Color32(Convert.ToByte(rIF.text), Convert.ToByte(gIF.text), Convert.ToByte(bIF.text), 255);

        ColorItemRawImg.color = color;
    }

    public void PalettenSecAktifAyarla(bool aktif)
    {
        palettenSec = aktif;
    }
    
    // Update is called once per frame
	void Update () {


        // While the panel is open in palette mode, the fields and swatch follow the wheel every
        // frame, so any typed RGB values are overwritten.
        if (palettenSec && isPanelOpen)
        {
            rIF.text = ((Color32)colorRouletteImg.color).r.ToString();
            gIF.text = ((Color32)colorRouletteImg.color).g.ToString();
            bIF.text = ((Color32)colorRouletteImg.color).b.ToString();

            ColorItemRawImg.color = colorRouletteImg.color;

            // This replaces the previous assignment, keeping the wheel's RGB but taking alpha from
            // the opacity slider.
            ColorItemRawImg.color = new Color(colorRouletteImg.color.r, colorRouletteImg.color.g, colorRouletteImg.color.b, opacitySlider.value);
        }
        

        if (InstantiatedPreviewImg != null)
        {
            // A Lerp factor of 0.5 moves the preview half the remaining distance each frame, so a
            // gap of 100 pixels becomes 50 and then 25.
            InstantiatedPreviewImg.GetComponent<RectTransform>().position = Vector3.Lerp(InstantiatedPreviewImg.GetComponent<RectTransform>().position, Input.mousePosition, 0.5f);
        }

        // Releasing the button ends any drag: recolour a hit renderer, clear the carried swatch,
        // give the camera its input back, destroy every preview and restart the array.
        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;
            // The LayerMask value is a bitmask, so only colliders on the selected layers can be
            // hit.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, icerdekiLayerlar.value))
            {
                if (tasiyici != null)
                {
                    if (hit.collider.gameObject.GetComponent<Renderer>() != null)
                    {
                        hit.collider.gameObject.GetComponent<Renderer>().material.color = tasiyici.color;
                    }
                    tasiyici = null;

                }
            }
            else
            {
                
                // A miss also drops the swatch, so releasing over empty space cancels the drag.
                tasiyici = null;
            }

            touchControlScript.enabled = true;
            orbitScript.yawSensitivity = orbitYawSensitivity;
            orbitScript.pitchSensitivity = orbitPitchSensitivity;
            orbitScript.allowPinchZoom = orbitAllowPinchZoom;
            orbitScript.allowPanning = orbitAllowPanning;

            for (int i = 0; i < InstantiatedPreviewImgArray.Length; i++)
            {
                Destroy(InstantiatedPreviewImgArray[i]);
            }

                index = 0;

        }

    }




    public void ClickTexture(RawImage colorItem)
    {
        touchControlScript.enabled = false;

        orbitScript.yawSensitivity = 0f;
        orbitScript.pitchSensitivity = 0f;
        orbitScript.allowPinchZoom = false;
        orbitScript.allowPanning = false;

        tasiyici = colorItem;
        
    }


    public void TexturePreview(GameObject image)
    {
        InstantiatedPreviewImg = (GameObject)Instantiate(image, image.transform.position, image.transform.rotation);
        // Parenting the copy to the in-game GUI places it in the UI hierarchy, where Update can
        // move it with the cursor.
        InstantiatedPreviewImg.GetComponent<RectTransform>().parent = InGameGUIGO.GetComponent<RectTransform>();
        InstantiatedPreviewImg.GetComponent<RectTransform>().localScale = new Vector3(0.5f, 0.5f, 0.5f);
        InstantiatedPreviewImgArray[index] = InstantiatedPreviewImg;
        index++;
    }

   

}
