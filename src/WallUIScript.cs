/*
 * Toggles two animated panels by flipping the integer Animator parameter state between 0 and 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WallUIScript : MonoBehaviour {

	public GameObject leftPanel;
	public GameObject topPanel;


	void Start ()
	{

	}


	void Update ()
	{

	}

	public void OpenTopUIPanel()
	{
		// The Animator is enabled before state is set, because it may be switched off; any value
		// other than 0 or 1 leaves the panel unchanged.
		if(topPanel.GetComponent<Animator>().GetInteger("state") == 0)
		{
			topPanel.GetComponent<Animator>().enabled = true;
			topPanel.GetComponent<Animator>().SetInteger("state",1);
		}
		else if(topPanel.GetComponent<Animator>().GetInteger("state") == 1)
		{
			topPanel.GetComponent<Animator>().enabled = true;
			topPanel.GetComponent<Animator>().SetInteger("state",0);
		}
	}


	public void OpenLeftUIPanel()
	{

		// Same toggle as OpenTopUIPanel, applied to the left panel.
		if(leftPanel.GetComponent<Animator>().GetInteger("state") == 0)
		{
			leftPanel.GetComponent<Animator>().enabled = true;
			leftPanel.GetComponent<Animator>().SetInteger("state",1);
		}
		else if(leftPanel.GetComponent<Animator>().GetInteger("state") == 1)
		{
			leftPanel.GetComponent<Animator>().enabled = true;
			leftPanel.GetComponent<Animator>().SetInteger("state",0);
		}
	}

}
