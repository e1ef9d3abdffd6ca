/*
 * Builds a price quote table from the scene objects tagged SceneObject and logs the quote as JSON.
 * ShowOffer groups the included objects by name into one row each, with a count and a line amount.
 * It fills a UI row per group and keeps the grouped objects in offerSceneObjectList, in step with
 * the Offer rows in offerList. ExportOffer pairs each object with its row by index, adds the
 * catalog codes of the textures on its renderers and serializes the result. CloseOfferPanel undoes
 * a build: it removes the rows, sets offerActive back to true and empties both lists.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

public class OfferSystem : MonoBehaviour {

	public GameObject offerItem;

	/// <summary>
	/// Objects that got a row in the last ShowOffer, each at the same index as its Offer in
	/// offerList; ExportOffer relies on that pairing.
	/// </summary>
	List<GameObject> offerSceneObjectList;
	public List<Offer> offerList;
	/// <summary>
	/// Extra copies found for the current row; set back to zero after each row so the next group
	/// starts over.
	/// </summary>
	int kacTaneVarSayac;
	GameObject[] sahnedekiObjeler;
	/// <summary>
	/// Running total of the current ShowOffer; it is written to the total text and then reset to
	/// zero.
	/// </summary>
	float toplamFiyat;
	bool tekliflikUrunVarMi;

	/// <summary>
	/// Time.time when the warning panel was last opened; Update hides the panel once more than two
	/// seconds have passed.
	/// </summary>
	float warningStartTime;
	/// <summary>
	/// Set when a later renderer shares the texture name; cleared after every renderer in
	/// ExportOffer.
	/// </summary>
	bool zatenVar;

	public GameObject offerPanelGO;
	public GameObject offerWarningPanelGO;

	void Start () 
	{
		offerSceneObjectList = new List<GameObject>();
		offerList = new List<Offer>();
	}


	void Update () 
	{
		// Checked every frame, so after two seconds the warning panel is deactivated again on each
		// frame.
		if(Time.time - warningStartTime > 2)
		{
			CloseOfferWarningPanel();
		}
	}



	public void ShowOffer()
	{
		offerList.Clear();

		// With an object selected, the button shows that object's textures instead and no table is
		// built.
		if(GameObject.Find("SceneObjects").GetComponent<TouchControl>().IsObjectSelected)
		{
			//Seçili Objenin Dokularını Göster
			GameObject.Find("SCRIPTS").GetComponent<TexturesOnMyObjectScript>().ShowSelectedObjectTextures();
			return;
		}

		// Taken fresh on each press; CloseOfferPanel resets offerActive on exactly this array.
		sahnedekiObjeler = GameObject.FindGameObjectsWithTag("SceneObject");

		tekliflikUrunVarMi = false;
		// Only checks whether at least one object is marked for inclusion; the flag decides
		// between the warning and the table.
		for(int i=0;i<sahnedekiObjeler.Length;i++)
		{
			if(sahnedekiObjeler[i].GetComponent<ObjectProperties>().teklifeDahilEdilecekMi)
			{
				tekliflikUrunVarMi = true;
			}
		}


		// With no tagged objects the flag also stays false, so both cases show the warning and
		// start the two-second timer.
		if(!tekliflikUrunVarMi || sahnedekiObjeler.Length == 0)
		{
			CloseOfferPanel();
			OpenOfferWarningPanel();
			warningStartTime = Time.time;
			return;
		}
		else
		{
			// The rows and lists of an earlier press are dropped first, as closing the panel does.
			CloseOfferPanel();
			OpenOfferPanel();
		}

		Debug.Log(sahnedekiObjeler.Length);

		//Teklif tablosuna objeleri yaz.
		for(int i=0;i<sahnedekiObjeler.Length;i++)
		{
			if(sahnedekiObjeler[i].GetComponent<ObjectProperties>().teklifeDahilEdilecekMi)
			{
				// offerActive is false for objects already counted into an earlier row during this
				// pass.
				if(sahnedekiObjeler[i].GetComponent<ObjectProperties>().offerActive)
				{
					offerSceneObjectList.Add(sahnedekiObjeler[i]);

					// Later objects with the same name are folded into this row, whether or not
					// they are marked for inclusion. Example: three objects with the same name,
					// priced 50 each, give one row with count 3 and amount 150, and the second and
					// third objects are skipped.
					for(int j=i+1;j<sahnedekiObjeler.Length;j++)
					{
						if(sahnedekiObjeler[i].name == sahnedekiObjeler[j].name)
						{
							sahnedekiObjeler[j].GetComponent<ObjectProperties>().offerActive = false;
							kacTaneVarSayac++;
						}
					}

					GameObject contentItem = Instantiate(offerItem);
					Offer offer = new Offer();

					contentItem.transform.SetParent(GameObject.Find("OfferedObjectsContent").transform,false);
					// The row shows kodu as the name, and the Offer also stores kodu in
					// objeninIsmi.
					contentItem.transform.FindChild("OfferObjectNameText").GetComponent<Text>().text = sahnedekiObjeler[i].GetComponent<ObjectProperties>().kodu;
					offer.objeninIsmi = sahnedekiObjeler[i].GetComponent<ObjectProperties>().kodu;
					contentItem.transform.FindChild("OfferObjectMarkaText").GetComponent<Text>().text = sahnedekiObjeler[i].GetComponent<ObjectProperties>().markaAdi;
					offer.markaAdi = sahnedekiObjeler[i].GetComponent<ObjectProperties>().markaAdi;
					contentItem.transform.FindChild("OfferObjectModelText").GetComponent<Text>().text = sahnedekiObjeler[i].GetComponent<ObjectProperties>().model;
					offer.model = sahnedekiObjeler[i].GetComponent<ObjectProperties>().model;
					contentItem.transform.FindChild("OfferObjectAciklamaText").GetComponent<Text>().text = sahnedekiObjeler[i].GetComponent<ObjectProperties>().aciklamasi;						
					offer.aciklamasi = sahnedekiObjeler[i].GetComponent<ObjectProperties>().aciklamasi;
					contentItem.transform.FindChild("OfferObjectCountText").GetComponent<Text>().text = (kacTaneVarSayac+1).ToString();	
					offer.adet = (kacTaneVarSayac + 1);
					// The unit price and line amount are shown with a TL suffix; the amount is the
					// unit price times the count, and it is also added to the running total.
					contentItem.transform.FindChild("OfferPriceText").GetComponent<Text>().text = sahnedekiObjeler[i].GetComponent<ObjectProperties>().birimFiyat.ToString() + " TL";
					offer.birimFiyat = sahnedekiObjeler[i].GetComponent<ObjectProperties>().birimFiyat;
					contentItem.transform.FindChild("OfferCountyPriceText").GetComponent<Text>().text = (sahnedekiObjeler[i].GetComponent<ObjectProperties>().birimFiyat*(kacTaneVarSayac+1)).ToString() + " TL";
					offer.tutar = (sahnedekiObjeler[i].GetComponent<ObjectProperties>().birimFiyat *(kacTaneVarSayac+1));
					toplamFiyat += sahnedekiObjeler[i].GetComponent<ObjectProperties>().birimFiyat*(kacTaneVarSayac+1);


					//Scroll Rect'in İçindeki Alanı Ölçeklendiriyoruz Yüksekliğini Contenete Objeler Doğmuşsa Artırıyoruz.
					GameObject.Find("OfferedObjectsContent").GetComponent<ResizeScrollRectContentOffer>().ResizeIt();
					// Reset so that the next group counts only its own copies.
					kacTaneVarSayac=0;

					// Added in the same branch as offerSceneObjectList, so the two lists keep
					// equal length and matching order.
					offerList.Add(offer);

				}
			}


		}

		//Texiflerin ücretini yazdır.
		GameObject.Find("OfferTotalPriceText").GetComponent<Text>().text = toplamFiyat.ToString() + " TL";
		// Cleared so that the next press starts from zero.
		toplamFiyat = 0;

	}



	

	/// <summary>
	/// Expects a prior ShowOffer: each object in offerSceneObjectList takes its count and amount
	/// from the row at its index. If both lists are empty, the result is an empty JSON array, as it
	/// is for a second export without a new ShowOffer.
	/// </summary>
	public void ExportOffer()
	{
		// The rows ShowOffer built give each entry its quantity and amount; the entries replace them.
		List<Offer> teklifSatirlari = new List<Offer>(offerList);
		offerList.Clear();

		foreach(GameObject sahnedekiObje in offerSceneObjectList)
		{
			ObjectProperties objeProperties = sahnedekiObje.GetComponent<ObjectProperties>();
			Offer offer = new Offer();
			Offer teklifSatiri = teklifSatirlari[offerSceneObjectList.IndexOf(sahnedekiObje)];
			offer.adet = teklifSatiri.adet;
			offer.tutar = teklifSatiri.tutar;

			offer.aciklamasi = objeProperties.aciklamasi;
			offer.birimFiyat = objeProperties.birimFiyat;
			offer.markaAdi = objeProperties.markaAdi;
			offer.model = objeProperties.model;
			// The name here comes from objeninIsmi, while the table shown on screen used kodu.
			offer.objeninIsmi = objeProperties.objeninIsmi;

			// Covers the renderers on the object and all its children; each distinct main texture
			// name is looked up once.
			Renderer[] renderers = sahnedekiObje.GetComponentsInChildren<Renderer>();
			GameObject[] catalogItems = GameObject.Find("SCRIPTS").GetComponent<CatalogActivationSystem>().contentItemsTexture;


			for(int i=0; i<renderers.Length;i++)
			{
				

				// Only renderers after i are compared, so a texture is handled at its last
				// renderer. Example: textures A, B, A lead to lookups for B and then A, and the
				// first A is skipped.
				for(int j=i; j<renderers.Length; j++)
				{

					if(i != j)
					{
						if(renderers[i].material.mainTexture != null && renderers[j].material.mainTexture != null)
						{
							if(renderers[i].material.mainTexture.name == renderers[j].material.mainTexture.name)
							{
								zatenVar = true;
							}
						}
					}

				}


				if(!zatenVar)
				{
					// Every catalog item whose kumas texture name matches adds its code, so two
					// matching items add two codes.
					for(int j=0;j<catalogItems.Length;j++)
					{
						if(renderers[i].material.mainTexture != null && catalogItems[j] != null)
						{
							if(catalogItems[j].GetComponent<TextureProperties>().kumas.name == renderers[i].material.mainTexture.name)
							{
								offer.renkKodlari.Add(catalogItems[j].GetComponent<TextureProperties>().kodu);
							}
						}

					}
				}

				zatenVar = false;

			}


			offerList.Add(offer);

		}

		
		
		// offerList holds only the entries added here, one per quoted name.
		var json = JsonConvert.SerializeObject(offerList);
		
		// The JSON is only written to the log.
		Debug.Log(json);
		
		// Both lists are emptied after export; the rows on screen stay until CloseOfferPanel runs.
		offerSceneObjectList.Clear();
		offerList.Clear();

		
	}


	public void OpenOfferPanel()
	{

		offerPanelGO.SetActive(true);
	}

	/// <summary>
	/// ShowOffer also calls this before each build. It reads sahnedekiObjeler, so it expects
	/// ShowOffer to have filled that array.
	/// </summary>
	public void CloseOfferPanel()
	{
		if(GameObject.Find("OfferedObjectsContent") != null)
		{
			// Destroy only takes effect at the end of the frame, so childCount and the child
			// indices stay the same while this loop runs.
			for(int i=0;i<GameObject.Find("OfferedObjectsContent").transform.childCount;i++)
			{
				// Hidden at once, so rows built again in this frame take the first places.
				GameObject.Find("OfferedObjectsContent").transform.GetChild(i).gameObject.SetActive(false);
				Destroy(GameObject.Find("OfferedObjectsContent").transform.GetChild(i).gameObject);
			}
		}
		for(int i=0;i<sahnedekiObjeler.Length;i++)
		{
			// Lets grouped duplicates be counted again on the next build.
			sahnedekiObjeler[i].GetComponent<ObjectProperties>().offerActive = true;
		}

		offerSceneObjectList.Clear();
		offerList.Clear();
		offerPanelGO.SetActive(false);
	}



	public void OpenOfferWarningPanel()
	{
		offerWarningPanelGO.SetActive(true);
	}

	public void CloseOfferWarningPanel()
	{
		offerWarningPanelGO.SetActive(false);
	}
}
