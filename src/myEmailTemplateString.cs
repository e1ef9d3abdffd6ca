/*
 * Builds the fabric-list e-mail as an HTML string in myMailTemplate. The table rows come from
 * TexturesOnMyObjectScript.textureObjects, one row per item, each with seven cells read from the
 * item's named child Text labels. The upper table comes from the ObjDetail labels, found by name
 * anywhere in the scene. The rows are gathered in textureIcerik, placed into the page, and then
 * cleared, so each call starts with no rows and leaves only myMailTemplate behind.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the HTML fabric-list e-mail into myMailTemplate from the selected object's details and
/// the fabric rows of its fabrics panel, in the same page frame as the quote mail.
/// </summary>
public class myEmailTemplateString : MonoBehaviour
{

    /// <summary>
    /// Holds only the most recently built mail; each CalculateMailTemp call overwrites it.
    /// </summary>
    public string myMailTemplate;
    private string textureIcerikString;
	/// <summary>
	/// Starts as null; in C# null concatenated with a row gives just the row, so the first call
	/// needs no set-up.
	/// </summary>
	private string textureIcerik;

    public void CalculateMailTemp()
    {
		// The rows come from the fabrics panel that ShowSelectedObjectTextures filled.
		List<GameObject> textureObjects = GameObject.Find ("SCRIPTS").GetComponent<TexturesOnMyObjectScript>().textureObjects;

		// With an empty list no data rows are added, and the lower table has only its header row.
		for (int i = 0; i < textureObjects.Count; i++) {
			textureIcerikString = @"
				<tr>
					<td>"+DetailText(textureObjects[i], "TextrDetailKoduText")+@"</td>
					<td>"+DetailText(textureObjects[i], "TextrDetailDokuAdiText")+@"</td>
					<td>"+DetailText(textureObjects[i], "TextrDetailSeriText")+@"</td>
					<td>"+DetailText(textureObjects[i], "TextrDetailMarkaText")+@"</td>
					<td>"+DetailText(textureObjects[i], "TextrDetailRenkText")+@"</td>
					<td>"+DetailText(textureObjects[i], "TextrDetailTurText")+@"</td>
					<td>"+DetailText(textureObjects[i], "TextrDetailAciklamaText")+@"</td>
				</tr>
			";
			// Rows keep the order of the list.
			textureIcerik = textureIcerik + textureIcerikString;
		}

        // The object's details are read from the fabrics panel, so it must be open.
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
        <p>Seçtiğiniz ürünün kumaş listesi ektedir.</p>
        <p><b>KUMAŞ LİSTESİ</b></p>
		<div class=""container"">
<table class=""usttablo"">
				<tr>
					<td><b>Ürün : </b>"+GameObject.Find("ObjDetailUrunAdiText").GetComponent<Text>().text+@"</td>
					<td><b>Kodu : </b>"+GameObject.Find("ObjDetailKoduText").GetComponent<Text>().text+@"</td>
				</tr>
				<tr>
					<td><b>Marka : </b>"+GameObject.Find("ObjDetailMarkaText").GetComponent<Text>().text+@"</td>
					<td><b>Model : </b>"+GameObject.Find("ObjDetailModelText").GetComponent<Text>().text+@"</td>
				</tr>
				<tr>
					<td><b>Renk : </b>"+GameObject.Find("ObjDetailRenkText").GetComponent<Text>().text+@"</td>
					<td><b>Tür : </b>"+GameObject.Find("ObjDetailTurText").GetComponent<Text>().text+@"</td>
				</tr>
				<tr>
					<td><b>Açıklama : </b>"+GameObject.Find("ObjDetailAciklamaText").GetComponent<Text>().text+@"</td>
					<td></td>
				</tr>
			</table>
<br/>
			<table cellspacing=""5"" class=""alttablo"">
				<tr>
					<td><b>Kodu</b></td>
					<td><b>Doku Adı</b></td>
					<td><b>Seri</b></td>
					<td><b>Marka</b></td>
					<td><b>Renk</b></td>
					<td><b>Tür</b></td>
					<td><b>Açıklama</b></td>
				</tr>
                "+textureIcerik+@"
            </table>

		</div>
	</body>
</html>";

		// Clearing both here keeps the next call from repeating this call's rows.
		textureIcerik = string.Empty;
		textureIcerikString = string.Empty;
    }

    /// <summary>
    /// Reads a direct child's Text by name. FindChild does not search deeper, so the labels must
    /// sit directly under each row, as Levels builds them.
    /// </summary>
    string DetailText(GameObject detailItem, string childName)
    {
        return detailItem.transform.FindChild(childName).GetComponent<Text>().text;
    }
}
