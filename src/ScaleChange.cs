/*
 * Builds a room from sizes typed in centimetres and manages the panels of the room dialog. An
 * L-shaped room takes four values and a rectangular room takes two. Each create method checks the
 * fields and divides the sizes by 100. It then destroys the object tagged Scene, instantiates
 * LOdaPrefab under SceneObjects, points the camera's TBOrbit at its first child, and scales and
 * places children 2 to 9. The rectangular case reuses the L layout with a equal to x and b equal
 * to y, so the cut-out pieces get zero width. On success the fields and the warning are cleared
 * and the dialog closes.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

public class ScaleChange : MonoBehaviour {

	public GameObject RoomCreatePanel;
	public GameObject FirstPanel;
	public GameObject LOdaPanel;
	public GameObject KareOdaPanel;

	//Objeler
	public GameObject LOdaPrefab;
	public GameObject KOdaPrefab;


	public InputField LOdaxIF;
	public InputField LOdayIF;
	public InputField LOdaaIF;
	public InputField LOdabIF;

	public InputField KOdaxIF;
	public InputField KOdayIF;

	/// <summary>
	/// Sizes shared by both create methods: scalex and scalez come from x and y, scalea and scaleb
	/// from a and b, and they stay in centimetres until divided by 100.
	/// </summary>
	float scalex;
	float scalez;
	float scalea;
	float scaleb;

	public Text warningText;

	public GameObject areYouSureRoomCreatePanelL;
	public GameObject areYouSureRoomCreatePanelK;

	public void CreateLRoom()
	{

		//Açık Olan Panellerde Kapatılıyor.
		areYouSureRoomCreatePanelL.SetActive(false);
		areYouSureRoomCreatePanelK.SetActive(false);



		if(LOdaxIF.text != string.Empty && LOdayIF.text != string.Empty && LOdaaIF.text != string.Empty && LOdabIF.text != string.Empty)
		{
			// A field that fails to parse leaves its value at 0, which then fails the check
			// against 100 below.
			float.TryParse(LOdaxIF.text,out scalex);
			float.TryParse(LOdayIF.text,out scalez);
			float.TryParse(LOdaaIF.text,out scalea);
			float.TryParse(LOdabIF.text,out scaleb);

			// Any value under 100 clears all four fields and stops; a value of exactly 100 passes.
			if(scalex < 100 || scalez < 100 || scalea < 100 || scaleb < 100)
			{
				warningText.text = "100cm Altında Değer Girilemez !";
				LOdaxIF.text = string.Empty;
				LOdayIF.text = string.Empty;
				LOdaaIF.text = string.Empty;
				LOdabIF.text = string.Empty;
				return;
			}

			// a and b may equal x or y but may not exceed either; breaking this rule also clears
			// all four fields.
			if(scalea > scalex || scalea > scalez || scaleb > scalex || scaleb > scalez)
			{
				warningText.text = "a,b Değerleri x,y Değerlerinden Küçük Olmalıdır !";
				LOdaxIF.text = string.Empty;
				LOdayIF.text = string.Empty;
				LOdaaIF.text = string.Empty;
				LOdabIF.text = string.Empty;
				return;
			}

			// Example: x 500, y 400, a 200 and b 150 become 5, 4, 2 and 1.5, which the comments
			// below trace.
			scalex = scalex/100;
			scalez = scalez/100;
			scalea = scalea/100;
			scaleb = scaleb/100;

			Debug.Log(scalex);

			// Removes the previous room before the new one is made; Destroy takes effect at the
			// end of the frame.
			Destroy(GameObject.FindWithTag("Scene"));
			GameObject Room = (GameObject)Instantiate(LOdaPrefab, new Vector3(7.2f,-8.5f,8.1f), Quaternion.identity);

			//Odaya TBOrbit script'inin Alması için parent ayarlıyoruz.
			Room.transform.parent = GameObject.Find("SceneObjects").transform;
			// Overrides the spawn position given to Instantiate, now relative to SceneObjects.
			Room.transform.localPosition = new Vector3(17.5f,-12f,15.6f);// Wall'ların boş bir yere alıyoruz TBOrbit Script'i muhatap olması için tekrar geri alacağız.
			Camera.main.GetComponent<TBOrbit>().target = Room.transform.GetChild(0);

			// Children are zeroed first so that the offsets added and subtracted below are
			// measured from the room origin, not from the prefab's own placement.
			Room.transform.GetChild (2).localPosition = Vector3.zero;
			Room.transform.GetChild (3).localPosition = Vector3.zero;
			Room.transform.GetChild (5).localPosition = Vector3.zero;
			Room.transform.GetChild (4).localPosition = Vector3.zero;
			Room.transform.GetChild (6).localPosition = Vector3.zero;
			Room.transform.GetChild (7).localPosition = Vector3.zero;
			Room.transform.GetChild (8).localPosition = Vector3.zero;
			Room.transform.GetChild (9).localPosition = Vector3.zero;


			// With the example values, child 2 gets width 4 and a z offset of 25, and child 4 gets
			// width 5 and an x offset of 20.
			Room.transform.GetChild (2).localScale = new Vector3 (scalez, 1f, 1f);
			Room.transform.GetChild (2).localPosition += new Vector3(0,0,scalex*5);
			Room.transform.GetChild (4).localScale = new Vector3 (scalex, 1f, 1f);
			Room.transform.GetChild (4).localPosition += new Vector3(scalez*5,0,0);

			// In the example, child 3 gets width 2 at position (-20, 0, 15).
			Room.transform.GetChild (3).localScale = new Vector3 (scalea, 1f, 1f);
			Room.transform.GetChild (3).localPosition += new Vector3(-scalez*5,0,(scalex-scalea)*5);


			//Scale ve Pozisyon Karanbının başında bakılmış Zamanla ilişkisi düşünülmüş
			Room.transform.GetChild (5).localScale = new Vector3 (scaleb, 1f, 1f);
			// In the example, child 5 gets width 1.5, and subtracting (12.5, 0, -5) places it at
			// (-12.5, 0, 5).
			Room.transform.GetChild (5).localPosition -= new Vector3((scalez-scaleb)*5,0,(scalea-scalex/2f) * 10);

			// In the example, child 6 gets width 3 at (-5, 0, -10), and child 7 below gets width
			// 2.5 at (7.5, 0, -25).
			Room.transform.GetChild (6).localScale = new Vector3 (scalex-scalea, 1f, 1f);
			Room.transform.GetChild (6).localPosition -= new Vector3(-(scaleb-scalez/2f) * 10, 0, scalea*5);

			Room.transform.GetChild (7).localScale = new Vector3 (scalez-scaleb, 1f, 1f);
			Room.transform.GetChild (7).localPosition += new Vector3(scaleb*5,0,-scalex * 5);


			//Tavan
			Room.transform.GetChild (8).localScale = new Vector3 (scalez, 1f, scalea);
			// In the example, child 8 is scaled to (4, 1, 2) and placed at (0, -5, 15).
			Room.transform.GetChild (8).localPosition -= new Vector3(0,5,-(scalex-scalea)*5);

			//Zemin ile Tavan Arası L Şeklindeki Odanın Köşe Karesi
			Room.transform.GetChild (9).localScale = new Vector3 (scalez-scaleb, 1f, scalex-scalea);
			// In the example, child 9 is scaled to (2.5, 1, 3) and placed at (7.5, -5, -10).
			Room.transform.GetChild (9).localPosition += new Vector3(scaleb*5,-5,-scalea * 5);

			LOdaxIF.text = string.Empty;
			LOdayIF.text = string.Empty;
			LOdaaIF.text = string.Empty;
			LOdabIF.text = string.Empty;
			warningText.text = string.Empty;

			ReturnFirstPanel();
			RoomCreatePanel.SetActive(false);
		}
		else
		{
			warningText.text = "Ölçü Alanları Boş Bırakılamaz !";
		}

	}


	public void CreateKRoom()
	{

		//Açık Olan Panellerde Kapatılıyor.
		areYouSureRoomCreatePanelL.SetActive(false);
		areYouSureRoomCreatePanelK.SetActive(false);

		





		if(KOdaxIF.text != string.Empty && KOdayIF.text != string.Empty)
		{
			float.TryParse(KOdaxIF.text,out scalex);
			float.TryParse(KOdayIF.text,out scalez);

			// Same rule of 100 as the L room, but only the two fields are cleared.
			if(scalex < 100 || scalez < 100)
			{
				warningText.text = "100cm Altında Değer Girilemez !";
				KOdaxIF.text = string.Empty;
				KOdayIF.text = string.Empty;
				return;
			}

			scalex = scalex/100;
			scalez = scalez/100;
			// With a equal to x and b equal to y, children 6, 7 and 9 get zero along their scaled
			// axes, and child 8 spans y by x, so the L layout below yields a rectangle.
			scalea = scalex;
			scaleb = scalez;




			Destroy(GameObject.FindWithTag("Scene"));
			GameObject Room = (GameObject)Instantiate(LOdaPrefab, new Vector3(17.5f,-12f,15.6f), Quaternion.identity);

			//Odaya TBOrbit script'inin Alması için parent ayarlıyoruz.
			Room.transform.parent = GameObject.Find("SceneObjects").transform;
			Room.transform.localPosition = new Vector3(17.5f,-12f,15.6f);// Wall'ların boş bir yere alıyoruz TBOrbit Script'i muhatap olması için tekrar geri alacağız.
			Camera.main.GetComponent<TBOrbit>().target = Room.transform.GetChild(0);

			Room.transform.GetChild (2).localPosition = Vector3.zero;
			Room.transform.GetChild (3).localPosition = Vector3.zero;
			Room.transform.GetChild (5).localPosition = Vector3.zero;
			Room.transform.GetChild (4).localPosition = Vector3.zero;
			Room.transform.GetChild (6).localPosition = Vector3.zero;
			Room.transform.GetChild (7).localPosition = Vector3.zero;
			Room.transform.GetChild (8).localPosition = Vector3.zero;
			Room.transform.GetChild (9).localPosition = Vector3.zero;


			Room.transform.GetChild (2).localScale = new Vector3 (scalez, 1f, 1f);
			Room.transform.GetChild (2).localPosition += new Vector3(0,0,scalex*5);
			Room.transform.GetChild (4).localScale = new Vector3 (scalex, 1f, 1f);
			Room.transform.GetChild (4).localPosition += new Vector3(scalez*5,0,0);

			Room.transform.GetChild (3).localScale = new Vector3 (scalea, 1f, 1f);
			Room.transform.GetChild (3).localPosition += new Vector3(-scalez*5,0,(scalex-scalea)*5);


			//Scale ve Pozisyon Karanbının başında bakılmış Zamanla ilişkisi düşünülmüş
			Room.transform.GetChild (5).localScale = new Vector3 (scaleb, 1f, 1f);
			Room.transform.GetChild (5).localPosition -= new Vector3((scalez-scaleb)*5,0,(scalea-scalex/2f) * 10);

			Room.transform.GetChild (6).localScale = new Vector3 (scalex-scalea, 1f, 1f);
			Room.transform.GetChild (6).localPosition -= new Vector3(-(scaleb-scalez/2f) * 10, 0, scalea*5);

			Room.transform.GetChild (7).localScale = new Vector3 (scalez-scaleb, 1f, 1f);
			Room.transform.GetChild (7).localPosition += new Vector3(scaleb*5,0,-scalex * 5);


			//Tavan
			Room.transform.GetChild (8).localScale = new Vector3 (scalez, 1f, scalea);
			Room.transform.GetChild (8).localPosition -= new Vector3(0,5,-(scalex-scalea)*5);

			//Zemin ile Tavan Arası L Şeklindeki Odanın Köşe Karesi
			Room.transform.GetChild (9).localScale = new Vector3 (scalez-scaleb, 1f, scalex-scalea);
			Room.transform.GetChild (9).localPosition += new Vector3(scaleb*5,-5,-scalea * 5);




			KOdaxIF.text = string.Empty;
			KOdayIF.text = string.Empty;
			warningText.text = string.Empty;
			ReturnFirstPanel();
			RoomCreatePanel.SetActive(false);
		}
		else
		{
			warningText.text = "Ölçü Alanları Boş Bırakılamaz !";
		}


	}



	/// <summary>
	/// Each confirmation panel swaps places with the room dialog; both create methods hide the
	/// confirmations again.
	/// </summary>
	public void OpenAreYouSureRoomCreatePanelL()
	{
		RoomCreatePanel.SetActive(false);
		areYouSureRoomCreatePanelL.SetActive (true);
	}

	public void CloseAreYouSureRoomCreatePanelL()
	{
		RoomCreatePanel.SetActive(true);
		areYouSureRoomCreatePanelL.SetActive (false);
	}


	public void OpenAreYouSureRoomCreatePanelK()
	{
		RoomCreatePanel.SetActive(false);
		areYouSureRoomCreatePanelK.SetActive (true);
	}
	public void CloseAreYouSureRoomCreatePanelK()
	{
		RoomCreatePanel.SetActive(true);
		areYouSureRoomCreatePanelK.SetActive (false);
	}


	public void OpenRoomCreatePanel()
	{
		RoomCreatePanel.SetActive (true);
		warningText.text = string.Empty;

	}

	public void OpenLOdaPanel()
	{
		FirstPanel.SetActive (false);
		LOdaPanel.SetActive (true);
		warningText.text = string.Empty;
	}

	public void OpenKareOdaPanel()
	{
		FirstPanel.SetActive (false);
		KareOdaPanel.SetActive (true);
		warningText.text = string.Empty;
	}


	/// <summary>
	/// Both create methods call this on success; it also clears the warning.
	/// </summary>
	public void ReturnFirstPanel()
	{
		LOdaPanel.SetActive (false);
		KareOdaPanel.SetActive (false);
		FirstPanel.SetActive (true);
		warningText.text = string.Empty;

	}


	public void CloseRoomCreatePanel()
	{
		RoomCreatePanel.SetActive (false);
		warningText.text = string.Empty;

	}
}
