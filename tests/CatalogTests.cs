/*
 * Checks how the catalogue is activated, cached, updated and reset, driving
 * CatalogActivationSystem through viewer commands and served files. A test either starts from a
 * fresh data folder or from an already activated standard catalogue. It then restarts the viewer
 * with the server on, off, or serving a replaced list file. PlayerPrefs keys and the cache folder
 * under the data path carry state from one start to the next, so the order of starts inside a test
 * matters.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CatalogTests
{
    /// <summary>
    /// Read anew on every access, so after each restart it returns the component that
    /// Viewer.Scripts holds at that moment.
    /// </summary>
    static CatalogActivationSystem System { get { return Viewer.Scripts.GetComponent<CatalogActivationSystem>(); } }

    /// <summary>
    /// Expected top-level state of the standard catalogue. There are two fabric and two furniture
    /// categories, no content or subcategory rows active, 4 fabric items and 2 scene items loaded,
    /// all three mode buttons enabled and the loading panel hidden.
    /// </summary>
    static void AssertCatalogueAtTop()
    {
        Assert.Equal(new[] { "KategoriDosemelik(Clone)", "KategoriPerdelik(Clone)" }, Catalogue.ActiveNames("CategoryItemTexture"));
        Assert.Empty(Catalogue.ActiveNames("ContentItemTexture"));
        Assert.Empty(Catalogue.ActiveNames("SubCategoryItemTexture"));
        Assert.Equal(4, System.contentItemsTexture.Length);
        Assert.Equal(new[] { "KategoriOturma(Clone)", "KategoriMasalar(Clone)" }, Catalogue.ActiveNames("CategoryItemObject"));
        Assert.Equal(2, System.sceneItems.Length);
        Assert.Equal("Kumaş Kategorileri", Viewer.TextOf("TextureNavigationText"));
        Assert.Equal("Obje Kategorileri", Viewer.TextOf("ObjectNavigationText"));
        Assert.True(System.texturesButton.enabled && System.objectsButton.enabled && System.scenesButton.enabled);
        Assert.False(Viewer.Find("FirstLoadingPanel").activeSelf);
        Assert.Equal("Standart Katalog", Viewer.TextOf("KatalogIsmiText"));
    }

    [Fact]
    public void StandardCatalogueDownloadsThenRebuildsFromTheCache()
    {
        string data = Viewer.NewData();
        Viewer.Start(data);
        // The first request only opens the confirmation. DownloadIzin 0 declines it and returns to
        // the first-start panel without downloading.
        Viewer.Run("call CatalogActivationSystem.StandartModeClick");
        Assert.True(Viewer.Find("AreYouSureToDownloadPanel").activeSelf);
        Assert.Equal("6 MB", Viewer.TextOf("DownloadSizeText"));
        Viewer.Run("call CatalogActivationSystem.DownloadIzin 0");
        Assert.False(Viewer.Find("AreYouSureToDownloadPanel").activeSelf);
        Assert.True(Viewer.Find("FirstStartPanel").activeSelf);

        Viewer.Run("call CatalogActivationSystem.StandartModeClick");
        // Called on the component directly; the host is then stepped one frame so the package
        // counter can be seen moving from 1 to 2 of 3.
        System.DownloadIzin(1);
        Assert.True(Viewer.Find("ProgressPanel").activeSelf);
        Assert.Equal("1", Viewer.TextOf("CurrentPackageText"));
        Assert.Equal("3", Viewer.TextOf("TotalPackageText"));
        Host.Step();
        Assert.Equal("2", Viewer.TextOf("CurrentPackageText"));
        Host.Wait(1);
        // The stored list holds three comma-separated entries, the same count as the "3" shown as
        // the package total.
        Assert.Equal("kumaslar-1-3,objeler-1-2,sahneler-1-1", PlayerPrefs.GetString("wwwTextLocal"));
        Assert.Equal(1, PlayerPrefs.GetInt("katalogAktiveEdildiMi"));
        Assert.Equal(1, Application.loadedLevel);
        AssertCatalogueAtTop();

        // A second start with the server stopped must rebuild the same top-level catalogue from
        // the cache and raise no exception.
        Viewer.WithoutServer(() => Viewer.Start(data));
        AssertCatalogueAtTop();
        Assert.Equal(0, Debug.ExceptionCount);
    }

    /// <summary>Empties the cache, starts with the server stopped, and checks the viewer opened.</summary>
    static void AssertOpensOfflineWithoutTheCache(string data)
    {
        // Directory.GetFiles without a search option lists only the top-level cache files, so
        // subfolders and their files stay.
        foreach (string file in Directory.GetFiles(Path.Combine(data, "cache"))) File.Delete(file);
        Viewer.WithoutServer(() => Viewer.Start(data));
        Assert.False(Viewer.Find("FirstLoadingPanel").activeSelf);
        Assert.True(System.texturesButton.enabled && System.objectsButton.enabled && System.scenesButton.enabled);
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void ARebuildOfflineWithoutTheCacheStillOpensTheViewer()
    {
        string data = Catalogue.ActivateStandard();
        AssertOpensOfflineWithoutTheCache(data);

        Viewer.Start(data);
        // Activates numbered catalogue 1234 over the standard one, after which the activation flag
        // reads 2 instead of 1.
        Viewer.Run("call CatalogActivationSystem.OpenFirstPanel", "call CatalogActivationSystem.CatalogModeClick",
            "type CatalogNumberInput 1234", "call CatalogActivationSystem.CatalogNumberInputClick", "call CatalogActivationSystem.DownloadIzin 1");
        Host.Wait(1);
        Assert.Equal(2, PlayerPrefs.GetInt("katalogAktiveEdildiMi"));
        AssertOpensOfflineWithoutTheCache(data);
    }

    [Fact]
    public void NoServerOrAnEmptyListAsksToCheckTheConnection()
    {
        // With no server reachable, the standard-mode click shows the connection hint and no
        // download confirmation.
        Viewer.WithoutServer(() =>
        {
            Viewer.Start();
            Viewer.Run("call CatalogActivationSystem.StandartModeClick");
        });
        Assert.True(Viewer.Find("CheckInternetText").activeSelf);
        Assert.False(Viewer.Find("AreYouSureToDownloadPanel").activeSelf);

        // A served but empty list file must be handled the same way as no server.
        Catalogue.WithServed("standartpaketler/standart.txt", "", () =>
        {
            Viewer.Start();
            Viewer.Run("call CatalogActivationSystem.StandartModeClick");
            Assert.True(Viewer.Find("CheckInternetText").activeSelf);
            Assert.False(Viewer.Find("AreYouSureToDownloadPanel").activeSelf);
        });
    }

    [Fact]
    public void UpdateFetchesOnlyTheChangedBundle()
    {
        string data = Catalogue.ActivateStandard();
        Viewer.Start(data);
        // When the stored catalogue matches the served list, the status text reports it as current
        // and no confirmation opens.
        Assert.Equal("Katalog Güncel.", Viewer.TextOf("UpdateDurumText"));
        Viewer.Run("call CatalogActivationSystem.StandartModeClick");
        Assert.False(Viewer.Find("AreYouSureToDownloadPanel").activeSelf);

        // The served list differs from the cached one only in the kumaslar entry.
        Catalogue.WithServed("standartpaketler/standart.txt", "kumaslar-2-3,objeler-1-2,sahneler-1-1", () =>
        {
            Viewer.Start(data);
            Assert.Equal("Katalogta Güncelleme Mevcut.", Viewer.TextOf("UpdateDurumText"));
            Assert.True(Viewer.Find("GuncellemeVarText").activeSelf);
            Assert.True(Viewer.Find("GuncellemeVarTextStandart").activeSelf);
            Viewer.Run("call CatalogActivationSystem.StandartModeClick");
            Assert.Equal("Katalog Güncellemeleri İndirilecek. Emin Misiniz ?", Viewer.TextOf("UpdateInfoText"));
            // An update shows its own prompt and an empty size text, unlike a first download.
            Assert.Equal("", Viewer.TextOf("DownloadSizeText"));
            // Cleared under a lock on the same list, so only requests made by the following
            // download are counted.
            lock (Viewer.Server.Requests) Viewer.Server.Requests.Clear();
            Viewer.Run("call CatalogActivationSystem.DownloadIzin 1");
            Host.Wait(1);
            // Distinct collapses repeated requests, so the check is that kumaslar is the one
            // bundle fetched, however many times.
            Assert.Equal(new[] { "standartpaketler/kumaslar.unity3d" }, Viewer.Server.Requests.Where(r => r.EndsWith(".unity3d")).Distinct());
            Assert.Equal("Katalog Güncel.", Viewer.TextOf("UpdateDurumText"));
        });
    }

    [Fact]
    public void NumberedCatalogueDownloadsUpdatesAndKeepsItsNumber()
    {
        string data = Viewer.NewData();
        Viewer.Start(data);
        Viewer.Run("call CatalogActivationSystem.CatalogModeClick");
        Assert.True(Viewer.Find("CatalogEntryPanel").activeSelf);
        // An unknown number shows ChectCatalogText and no confirmation.
        Viewer.Run("type CatalogNumberInput 999", "call CatalogActivationSystem.CatalogNumberInputClick");
        Assert.True(Viewer.Find("ChectCatalogText").activeSelf);
        Assert.False(Viewer.Find("AreYouSureToDownloadPanel").activeSelf);

        Viewer.Run("type CatalogNumberInput 1234", "call CatalogActivationSystem.CatalogNumberInputClick");
        Assert.Equal("4 MB", Viewer.TextOf("DownloadSizeText"));
        // Declining and then entering 999 again must keep the entry panel open and must not store
        // 999 as the catalogue number.
        Viewer.Run("call CatalogActivationSystem.DownloadIzin 0", "call CatalogActivationSystem.CatalogModeClick",
            "type CatalogNumberInput 999", "call CatalogActivationSystem.CatalogNumberInputClick");
        Assert.True(Viewer.Find("CatalogEntryPanel").activeSelf);
        Assert.NotEqual("999", PlayerPrefs.GetString("katalogNumaram"));
        Viewer.Run("type CatalogNumberInput 1234", "call CatalogActivationSystem.CatalogNumberInputClick");
        Assert.Equal("4 MB", Viewer.TextOf("DownloadSizeText"));
        Viewer.Run("call CatalogActivationSystem.DownloadIzin 1");
        Host.Wait(1);
        // Only an accepted download stores the number; the numbered catalogue then replaces the
        // standard categories with its single category.
        Assert.Equal("1234", PlayerPrefs.GetString("katalogNumaram"));
        Assert.Equal(new[] { "KategoriOzelKumas(Clone)" }, Catalogue.ActiveNames("CategoryItemTexture"));

        Catalogue.WithServed("1234/katalog.txt", "ozel-2-4", () =>
        {
            Viewer.Start(data);
            Assert.Equal("Katalogta Güncelleme Mevcut.", Viewer.TextOf("UpdateDurumText"));
            // Accepts the served update; the offline restart afterwards must keep the number and
            // the category.
            Viewer.Run("call CatalogActivationSystem.CatalogModeClick", "call CatalogActivationSystem.DownloadIzin 1");
            Viewer.WithoutServer(() => Viewer.Start(data));
            Assert.Equal("1234", PlayerPrefs.GetString("katalogNumaram"));
            Assert.Equal(new[] { "KategoriOzelKumas(Clone)" }, Catalogue.ActiveNames("CategoryItemTexture"));
            Assert.False(Viewer.Find("FirstLoadingPanel").activeSelf);

            Viewer.Start(data);
            // Choosing standard mode while a numbered catalogue is active shows the warning that
            // the existing catalogue will be deleted.
            Viewer.Run("call CatalogActivationSystem.OpenFirstPanel", "call CatalogActivationSystem.StandartModeClick");
            Assert.True(Viewer.Find("VarolanKatalogSilinecekText").activeSelf);
            System.DownloadIzin(1);
            // After accepting, exactly one file is expected in the cache folder.
            Assert.Single(Directory.GetFiles(Path.Combine(data, "cache")));
        });
    }

    [Fact]
    public void KeyPResetsToAFirstStart()
    {
        string data = Catalogue.ActivateStandard();
        // Key P must clear the activation flag and remove the whole cache folder.
        Viewer.Run("key P");
        Assert.Equal(0, PlayerPrefs.GetInt("katalogAktiveEdildiMi"));
        Assert.False(Directory.Exists(Path.Combine(data, "cache")));

        Viewer.Start(data);
        Assert.True(Viewer.Find("FirstStartPanel").activeSelf);
        // A first start after the reset shows the start panel without its close button.
        Assert.False(Viewer.Find("FirstPanelCloseButton").activeSelf);
    }
}
