/*
 * Keeps a wall's edit-mode flag, false until editModeStarted runs, alongside text fields and a
 * button set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class WallInformation : MonoBehaviour {

	public Text thickness;

	public Text width;

	public Text height;

	public Button bitti;

	bool isEditMode;

	void Start() {

	}

	void Update () {

	}

	public bool getEditMode() {
		return isEditMode;
	}
	public void editModeFinished()
	{
		isEditMode = false;
	}
	
	public void editModeStarted()
	{
		isEditMode = true;
	}
}
