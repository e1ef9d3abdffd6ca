/*
 * Builds an HTML offer email into myMailTemplate from the OfferSystem offer list and several named
 * UI fields. CalculateMailTemp appends one table row per offer to textureIcerik. It then splices
 * those rows, the form field texts and the total price text into a fixed page. Last, it clears the
 * row buffers. Nothing here sends mail; callers read myMailTemplate after the call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class myEmailTemplateStringOffer : MonoBehaviour
{

    /// <summary>
    /// Holds the last generated HTML and stays unset until CalculateMailTemp runs.
    /// </summary>
    public string myMailTemplate;
    private string textureIcerikString;
	/// <summary>
	/// Collects row markup across the loop; it starts null, which string concatenation treats as
	/// empty.
	/// </summary>
	private string textureIcerik;

    void Start()
    {
        
    }


    public void CalculateMailTemp()
    {
		// Looks up the object named SCRIPTS on every call; a missing object or component throws
		// before any HTML is built.
		List<Offer> offerList = GameObject.Find ("SCRIPTS").GetComponent<OfferSystem>().offerList;


		for (int i = 0; i < offerList.Count; i++) {
			// Each offer gives one five-column row in the same order as the header row below.
			textureIcerikString = @"
                        
				<tr>
					<td>"+offerList[i].objeninIsmi+@"</td>
					<td>"+offerList[i].aciklamasi+@"</td>
					<td>"+offerList[i].adet+@"</td>
					<td>"+offerList[i].birimFiyat+@"</td>
					<td>"+offerList[i].tutar+@"</td>
				</tr>
			";
			textureIcerik = textureIcerik + textureIcerikString;
		}
			

        // The form fields and the total are read by object name at this moment, so those objects
        // must exist when the method is called.
        myMailTemplate = @"<html xmlns=""http://www.w3.org/1999/xhtml""><head>
    <title></title>
    <meta http-equiv=""Content-Type"" content=""text/html; charset=utf-8"">
		<style type=""text/css"">
			html, body {
				margin: 0px;
				padding: 0px;
			}

			.container {
				width: 750px;
				margin-right: auto;
				margin-left: auto;
			}

			.usttablo {
				padding-top: 20px;
				width: 50%;
				display: inline-block;
			}

			.usttablo td {
				padding: 10px;
			}

			.alttablo {
				width: 100%;
				padding-top: 10px;
				background: #4d4d4d;
				border-collapse: collapse;
			}

			.alttablo tr:last-child {
				border-top: 2px solid #fff !important;
				color: #222;
			}

			.alttablo tr:first-child td {
				background: #4d4d4d;
				color: #fff;
			}

			.alttablo td {
				background: #828282;
				padding: 20px;
			}

			.sagkolon {
				float: right;
				top: 0px;
				right: 0px;
				display: inline-block;
				text-align: center;
				width: 50%;
			}

			.sagkolon p {
				text-align: left;
			}

			.toplam {
				text-align: right;
			}
		</style>
	</head>
	<body>

        <p>Merhaba</p>
        <p>Seçtiğiniz ürünlerle ilgili fiyat teklifimiz ektedir.</p>
        <p><b>FİYAT TEKLİFİ</b></p>
		<div class=""container"">
<table class=""usttablo"">
				<tr>
					<td><b>Hazırlayan : </b>"+GameObject.Find("IFHazirlayan").GetComponent<InputField>().text+@"</td>
					<td></td>
				</tr>
				<tr>
					<td><b>Teklif No : </b>"+GameObject.Find("IFTeklifNo").GetComponent<InputField>().text+@"</td>
					<td></td>
				</tr>
				<tr>
					<td><b>Müşteri Adı </b>: "+GameObject.Find("IFMusteriAdi").GetComponent<InputField>().text+@"</td>
					<td></td>
				</tr>
				<tr>
					<td><b>Telefon : </b>"+GameObject.Find("IFTelefon").GetComponent<InputField>().text+@"</td>
					<td></td>
				</tr>
				<tr>
					<td><b>Açıklama : </b>"+GameObject.Find("IFAciklama").GetComponent<InputField>().text+@"</td>
					<td></td>
				</tr>
			</table>
<br/>
			<table cellspacing=""5"" class=""alttablo"">
				<tr>
					<td><b>Ürün</b></td>
					<td><b>Açıklama</b></td>
					<td><b>Adet</b></td>
					<td><b>Birim Fiyat</b></td>
					<td><b>Tutar</b></td>
				</tr>
                "+textureIcerik+@"
            </table>
			<p class=""toplam""><b>Toplam Fiyat : "+GameObject.Find("OfferTotalPriceText").GetComponent<Text>().text+@"</b></p>

			<div>
				<p><strong>Obrario Styler</strong></p>
				<p> </p>
				<p> </p>
			</div>
		</div>
	</body>
</html>";

		// Without this reset, a second call would repeat the first call's rows before its own.
		textureIcerik = string.Empty;
		textureIcerikString = string.Empty;
    }

    void Update()
    {

    }


}
