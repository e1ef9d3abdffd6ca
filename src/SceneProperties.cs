/*
 * Fills a scene card's preview image and title from inspector values, and on click asks the
 * GUIScript on the SCRIPTS object to open its confirmation panel for this card's scene object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SceneProperties : MonoBehaviour {

	public string sahneninIsmi;
	public GameObject sahneninKendisi;
	public Texture2D onizlemesi;
	// Use this for initialization
	void Start () {
        EventTrigger trigger = this.GetComponentInChildren<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        
        entry.eventID = EventTriggerType.PointerClick;
        // SCRIPTS is looked up on each click, not in Start.
        entry.callback.AddListener( ( eventData ) => { GameObject.Find("SCRIPTS").GetComponent<GUIScript>().OpenAreYouSurePanel(sahneninKendisi); } );

        trigger.delegates.Add( entry );

		this.GetComponentInChildren<RawImage>().texture = onizlemesi;
		this.GetComponentInChildren<Text>().text = sahneninIsmi;
	 
	}
}
