/*
 * Drives the viewer through its fabric-list and quote panels and checks what they show and what
 * they mail. Each scenario places furniture from the standard catalogue, drops fabrics onto its
 * parts with press and release commands, opens a panel and then reads the UI objects, the template
 * component on SCRIPTS, the download server's request log and the mails the local sink receives. A
 * send is checked twice: the report text right after the call, and the delivered mail through a
 * real-time wait in Mails.WaitFor, counted from a total taken before the send. The tests at the
 * end check the mail template, the SMTP settings and key replacement directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MailTests
{
    /// <summary>The armchair placed, with KumasA on two parts and KumasD on a third.</summary>
    static GameObject ArmchairWithFabrics()
    {
        GameObject piece = Room.PlaceArmchair();
        // ShowFabrics backs out of the texture categories before opening this one, so it opens the
        // right list whatever was shown before.
        Room.ShowFabrics("KategoriDosemelik", "AltKategoriKadife");
        // Each press and release pair drags the fabric onto a part, released at the screen point
        // where the main camera sees that part.
        Viewer.Run("press KumasA(Clone)", "release " + Room.At(Room.Part(piece, "Kol")), "press KumasA(Clone)", "release " + Room.At(Room.Part(piece, "Oturak")));
        Room.ShowFabrics("KategoriPerdelik");
        // Three placements use two distinct fabrics, so the fabric list below expects two rows,
        // not three.
        Viewer.Run("press KumasD(Clone)", "release " + Room.At(Room.Part(piece, "Minder")));
        return piece;
    }

    /// <summary>
    /// Looked up on SCRIPTS on every read, so it reflects the list as it stands after each command.
    /// </summary>
    static TexturesOnMyObjectScript FabricList { get { return Viewer.Scripts.GetComponent<TexturesOnMyObjectScript>(); } }

    [Fact]
    public void FabricsOfTheSelectedPieceAreListed()
    {
        ArmchairWithFabrics();
        // The tap at that screen point is what the test relies on to select the placed armchair
        // before the info button lists its fabrics.
        Viewer.Run("tap 640 360", "click InfoTexturesInObjectButton");
        // Codes are sorted before comparing, so row order does not matter; KumasA covers two parts
        // but gives a single row.
        Assert.Equal(new[] { "KD-101", "PR-404" }, FabricList.textureObjects.Select(row => row.transform.Find("TextrDetailKoduText").GetComponent<Text>().text).OrderBy(c => c));
        GameObject row = FabricList.textureObjects.First(r => r.transform.Find("TextrDetailKoduText").GetComponent<Text>().text == "KD-101");
        Assert.Equal("KumasA Doku", row.transform.Find("TextrDetailDokuAdiText").GetComponent<Text>().text);
        Assert.Equal("KumasA", row.transform.Find("TexturePreviewRawImg").GetComponent<RawImage>().texture.name);
        Assert.Equal("http://127.0.0.1:8642/urunler/kumasa.html", row.GetComponent<TextureDetailItemURL>().TextureURL);
        Assert.Equal("OnizlemeBerjer", Viewer.Get<RawImage>("ObjPreviewRawImg").texture.name);
        Assert.Equal("Berjer", Viewer.TextOf("ObjDetailUrunAdiText"));
        Assert.Equal("BR-01", Viewer.TextOf("ObjDetailKoduText"));
        // The mail template is already filled when the list opens, before any send is made.
        string mail = Viewer.Scripts.GetComponent<myEmailTemplateString>().myMailTemplate;
        Assert.Contains("<td>KD-101</td>", mail);
        Assert.Contains("<td>PR-404</td>", mail);
        Assert.Contains("Berjer", mail);
        Assert.True(Viewer.Get<Animator>("ObjectTexturesPanel").enabled);

        // Closing must empty both the script's row list and the content children, or the next
        // opening would show stale rows.
        Viewer.Run("call GUIScript.CloseObjectsTexturesPanel");
        Assert.Empty(FabricList.textureObjects);
        Assert.Equal(0, Viewer.Find("SelectedObjectTexturesContent").transform.childCount);
    }

    [Fact]
    public void FabricListIsMailedToTheTypedAddress()
    {
        ArmchairWithFabrics();
        Viewer.Run("tap 640 360", "click InfoTexturesInObjectButton", "type toMailInputField ayse@example.com");
        int before = Mails.Count;
        // Requests are recorded by the server, so the list is cleared under its lock; the Contains
        // check below then proves that SendMail itself fetched the standard file.
        lock (Viewer.Server.Requests) Viewer.Server.Requests.Clear();
        Viewer.Run("call GUIScript.SendMail");
        // The report text is set on the call, while the mail itself arrives asynchronously and is
        // awaited separately.
        Assert.Equal("Mail Başarıyla Gönderildi.", Viewer.TextOf("MailSendReportPanelText"));
        Assert.Contains("standartpaketler/standart.txt", Viewer.Server.Requests);
        // WaitFor returns the mail at index before, that is, the first one received after this
        // send.
        MimeKit.MimeMessage mail = Mails.WaitFor(before + 1);
        Assert.Equal("ayse@example.com", mail.To.Mailboxes.Single().Address);
        Assert.Equal("Kumaş Listesi", mail.Subject);
        Assert.Contains("<td>KD-101</td>", mail.HtmlBody);
        // One more frame is stepped before the send log line is expected in the output.
        Host.Step();
        Assert.Contains("AdvancedMailExtension Message sent.", Viewer.Output);
    }

    [Fact]
    public void FabricListMailChecksAddressFabricsAndConnection()
    {
        ArmchairWithFabrics();
        // An address without an at sign is rejected before anything is sent.
        Viewer.Run("tap 640 360", "click InfoTexturesInObjectButton", "type toMailInputField ayse.example.com", "call GUIScript.SendMail");
        Assert.Equal("Lütfen Mail Adresini Kontrol Ediniz.", Viewer.TextOf("MailSendReportPanelText"));

        // The count is taken after the rejected attempt, so the checks below prove that neither
        // later attempt delivers a mail.
        int before = Mails.Count;
        Viewer.Run("type toMailInputField ayse@example.com");
        // With the download server stopped, a valid address gets the connection warning instead.
        Viewer.WithoutServer(() => Viewer.Run("call GUIScript.SendMail"));
        Assert.Equal("Lütfen İnternet Bağlantınızı Kontrol Ediniz.", Viewer.TextOf("MailSendReportPanelText"));

        // Closing the panel empties the fabric list, so the next send reports that no fabrics were
        // found.
        Viewer.Run("call GUIScript.CloseObjectsTexturesPanel", "call GUIScript.SendMail");
        Assert.Equal("Listelenecek Kumaş Bulunamadı.", Viewer.TextOf("MailSendReportPanelText"));
        // A real-time pause gives any stray mail time to reach the sink before the count is
        // compared.
        System.Threading.Thread.Sleep(500);
        Assert.Equal(before, Mails.Count);
    }

    /// <summary>Three armchairs (one with KumasA on its arm), a table and an unquoted side table.</summary>
    static void FurnishForAQuote()
    {
        GameObject piece = Room.PlaceArmchair();
        Room.ShowFabrics("KategoriDosemelik", "AltKategoriKadife");
        Viewer.Run("press KumasA(Clone)", "release " + Room.At(Room.Part(piece, "Kol")));
        // The two extra presses place two more armchairs, making three; after backing out twice,
        // the table and the side table come from the tables category.
        Viewer.Run("press UrunBerjer(Clone)", "press UrunBerjer(Clone)", "call GUIScript.BackCategoryObject", "call GUIScript.BackCategoryObject",
            "click KategoriMasalar(Clone)", "press UrunMasa(Clone)", "press UrunSehpa(Clone)");
    }

    /// <summary>
    /// Reads the Text of the named child of an offer row.
    /// </summary>
    static string Cell(GameObject row, string name) { return row.transform.Find(name).GetComponent<Text>().text; }

    [Fact]
    public void QuoteGroupsQuotablePiecesByName()
    {
        Viewer.Start();
        // With nothing placed, the info button shows the warning panel instead of a quote.
        Viewer.Run("click InfoTexturesInObjectButton");
        Assert.True(Viewer.Find("OfferWarningPanel").activeSelf);
        // The warning hides itself after about two seconds: it is still shown right after the
        // click and gone after 2.1.
        Host.Wait(2.1f);
        Assert.False(Viewer.Find("OfferWarningPanel").activeSelf);

        FurnishForAQuote();
        Viewer.Run("click InfoTexturesInObjectButton", "click InfoTexturesInObjectButton");
        Assert.True(Viewer.Find("OfferPanel").activeSelf);
        // Rows are read in child order, which is the order the quote lists them.
        GameObject[] rows = Viewer.Find("OfferedObjectsContent").transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
        // The three armchairs collapse into one row and the side table gets none, so only two rows
        // remain.
        Assert.Equal(new[] { "BR-01", "MS-02" }, rows.Select(r => Cell(r, "OfferObjectNameText")));
        Assert.Equal(-30, rows[0].GetComponent<RectTransform>().anchoredPosition.y);
        // Unit price 2500 times count 3 gives the row total of 7500.
        Assert.Equal(new[] { "Mobilya", "Berjer M1", "Berjer açıklaması", "3", "2500 TL", "7500 TL" },
            new[] { "OfferObjectMarkaText", "OfferObjectModelText", "OfferObjectAciklamaText", "OfferObjectCountText", "OfferPriceText", "OfferCountyPriceText" }.Select(c => Cell(rows[0], c)));
        Assert.Equal("1", Cell(rows[1], "OfferObjectCountText"));
        // 8700 is 7500 for the armchairs plus 1200 for the single table.
        Assert.Equal("8700 TL", Viewer.TextOf("OfferTotalPriceText"));

        Viewer.Run("call OfferSystem.ExportOffer");
        // The export is printed as a JSON array; the last printed line that starts with a bracket
        // is taken.
        Newtonsoft.Json.Linq.JArray export = Newtonsoft.Json.Linq.JArray.Parse(Viewer.Output.Split('\n').Last(line => line.StartsWith("[")));
        Assert.Equal(new[] { "Berjer", "Masa" }, export.Select(entry => (string)entry["objeninIsmi"]));
        // Field order and number format are compared exactly; renkKodlari holds the one fabric
        // code, although only one of the three armchairs carries it.
        Assert.Equal("{\"objeninIsmi\":\"Berjer\",\"markaAdi\":\"Mobilya\",\"model\":\"Berjer M1\",\"aciklamasi\":\"Berjer açıklaması\",\"birimFiyat\":2500.0,\"renkKodlari\":[\"KD-101\"],\"adet\":3,\"tutar\":7500.0}",
            export[0].ToString(Newtonsoft.Json.Formatting.None));

        // Closing must clear both the content rows and offerList.
        Viewer.Run("click InfoTexturesInObjectButton", "call OfferSystem.CloseOfferPanel");
        Assert.False(Viewer.Find("OfferPanel").activeSelf);
        Assert.Equal(0, Viewer.Find("OfferedObjectsContent").transform.childCount);
        Assert.Empty(Viewer.Scripts.GetComponent<OfferSystem>().offerList);
        Viewer.Run("click InfoTexturesInObjectButton");
        // Reopening counts 3 armchairs again rather than 6, so closing left no carried-over
        // counts.
        Assert.Equal("3", Cell(Viewer.Find("OfferedObjectsContent").transform.GetChild(0).gameObject, "OfferObjectCountText"));
    }

    [Fact]
    public void QuoteIsMailedWithItsForm()
    {
        FurnishForAQuote();
        Viewer.Run("click InfoTexturesInObjectButton", "type toMailInputFieldOffer ali.example.com", "call GUIScript.SendMailOffer");
        Assert.Equal("Lütfen Mail Adresini Kontrol Ediniz.", Viewer.TextOf("MailSendReportPanelOfferText"));
        // Colours are compared through their strings; the failed-address report is shown in red.
        Assert.Equal(Color.red.ToString(), Viewer.Get<Text>("MailSendReportPanelOfferText").color.ToString());

        int before = Mails.Count;
        Viewer.Run("type IFHazirlayan Ali Veli", "type IFTeklifNo T-17", "type IFMusteriAdi Ayşe Yılmaz", "type IFTelefon 5551234",
            "type IFAciklama Salon takımı", "type toMailInputFieldOffer ali@example.com", "call GUIScript.SendMailOffer");
        Assert.Equal("Mail Başarıyla Gönderildi.", Viewer.TextOf("MailSendReportPanelOfferText"));
        MimeKit.MimeMessage mail = Mails.WaitFor(before + 1);
        Assert.Equal("ali@example.com", mail.To.Mailboxes.Single().Address);
        Assert.Equal("Fiyat Teklifi", mail.Subject);
        // The mailed body must carry each typed form field, both row codes, the armchair row total
        // without its unit, and the total with it.
        foreach (string part in new[] { "Ali Veli", "T-17", "Ayşe Yılmaz", "5551234", "Salon takımı", "<td>BR-01</td>", "<td>7500</td>", "<td>MS-02</td>", "8700 TL" })
            Assert.Contains(part, mail.HtmlBody);
    }

    [Fact]
    public void MailSettingsKeepEveryCopyAddressAndTheCredentialChoice()
    {
        // The cc entry has a trailing separator and the bcc entries have an empty one between
        // them; only the non-empty addresses are expected to remain.
        MailTemplate template = new MailTemplate { fromAddress = "katalog@viewer.local", to = "ayse@example.com", cc = "ali@example.com;", bcc = "veli@example.com;;can@example.com" };
        System.Net.Mail.MailMessage message = template.getMailMessage();
        Assert.Equal(new[] { "ali@example.com" }, message.CC.Select(address => address.Address));
        Assert.Equal(new[] { "veli@example.com", "can@example.com" }, message.Bcc.Select(address => address.Address));
        // The credential flag must carry over to the SmtpClient that getSmtpClient builds.
        Assert.True(new SMTPServer { host = "127.0.0.1", port = 2525, useDefaultCredentials = true }.getSmtpClient().UseDefaultCredentials);
    }

    [Fact]
    public void TemplatedMailReplacesKeysInOrder()
    {
        Viewer.Start();
        int before = Mails.Count;
        // The constructor gives the first pair and add appends the later ones, in order.
        ReplacementInstructions replacements = new ReplacementInstructions("müşterimiz", "Ayşe Hanım");
        replacements.add("Kumaş", "Perde");
        replacements.add("Perde Listesi", "Perde Seçimi");
        // With true, the replacements reach the subject too: the first key rewrites the subject to
        // a form that the last key then matches and rewrites again, so the order of the pairs
        // matters.
        AdvancedMailExtension.sendMessage("LANRIDORSmtpConf", "LANRIDORMailTemp", replacements, true);
        MimeKit.MimeMessage mail = Mails.WaitFor(before + 1);
        // The recipient comes from the stored mail template, not from the replacements.
        Assert.Equal("musteri@viewer.local", mail.To.Mailboxes.Single().Address);
        Assert.Equal("Perde Seçimi", mail.Subject);
        Assert.Equal("<p>Sayın Ayşe Hanım,</p><p>Perde listeniz ektedir.</p>", mail.HtmlBody);

        // With false, the subject keeps its template text while the body still gets the
        // replacements.
        AdvancedMailExtension.sendMessage("LANRIDORSmtpConf", "LANRIDORMailTemp", replacements, false);
        mail = Mails.WaitFor(before + 2);
        Assert.Equal("Kumaş Listesi", mail.Subject);
        Assert.Contains("Ayşe Hanım", mail.HtmlBody);
    }
}
