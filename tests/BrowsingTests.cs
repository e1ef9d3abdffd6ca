/*
 * Drives the catalogue browser through viewer commands and checks which rows of TextureContent and
 * ObjectContent stay active, which breadcrumb text is shown and how the rows are laid out. Each
 * test first activates the standard catalogue and closes the first panel. It then clicks
 * categories, calls the back and panel methods of GUIScript, and reads the scene back through the
 * same Viewer lookups. Shown and AssertLaidOut both read the named content's direct children in
 * sibling order, so every name list below is order-sensitive.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BrowsingTests
{
    /// <summary>
    /// Returns the names of the content's direct children whose own activeSelf is true, in
    /// hierarchy order; an inactive parent does not hide a child here.
    /// </summary>
    static string[] Shown(string content)
    {
        return Viewer.Find(content).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
    }

    /// <summary>ResizeScrollRectContent: 40-unit rows, active ones first, content as tall as the active rows.</summary>
    static void AssertLaidOut(string content)
    {
        // The content object itself must carry a RectTransform, since its sizeDelta is read
        // through a cast.
        Transform t = Viewer.Find(content).transform;
        int active = Shown(content).Length;
        // With 2 active rows the content height must be 2 * 40 = 80.
        Assert.Equal(active * 40, ((RectTransform)t).sizeDelta.y);
        for (int i = 0; i < t.childCount; i++)
        {
            // Only a prefix of the children may be active: for 2 active rows, children 0 and 1
            // must be active and every later child inactive.
            Assert.Equal(i < active, t.GetChild(i).gameObject.activeSelf);
            // Row centres step down by 40 from -20: child 0 at -20, child 1 at -60, child 2 at
            // -100, inactive rows included.
            Assert.Equal(-20 - i * 40, ((RectTransform)t.GetChild(i)).anchoredPosition.y);
        }
    }

    /// <summary>
    /// Every browsing test starts from the activated standard catalogue with the first panel closed
    /// by a call command.
    /// </summary>
    static void StartWithCatalogue()
    {
        Catalogue.ActivateStandard();
        Viewer.Run("call CatalogActivationSystem.CloseFirstPanel");
    }

    [Fact]
    public void FabricCatalogueGoesDownAndBackUp()
    {
        StartWithCatalogue();
        // Döşemelik has subcategories, so a click goes one level down to its two subcategory rows
        // rather than straight to fabrics.
        Viewer.Run("click KategoriDosemelik(Clone)");
        Assert.Equal(new[] { "AltKategoriKadife(Clone)", "AltKategoriKeten(Clone)" }, Shown("TextureContent"));
        Assert.Equal("Döşemelik", Viewer.TextOf("TextureNavigationText"));
        AssertLaidOut("TextureContent");
        Viewer.Run("click AltKategoriKadife(Clone)");
        Assert.Equal(new[] { "KumasA(Clone)" }, Shown("TextureContent"));
        Assert.Equal("Kadife", Viewer.TextOf("TextureNavigationText"));
        AssertLaidOut("TextureContent");

        // Each back call climbs one level: from the Kadife fabric list to the Döşemelik
        // subcategories, then to the top category list.
        Viewer.Run("call GUIScript.BackCategoryTexture");
        Assert.Equal(new[] { "AltKategoriKadife(Clone)", "AltKategoriKeten(Clone)" }, Shown("TextureContent"));
        Assert.Equal("Döşemelik", Viewer.TextOf("TextureNavigationText"));
        Viewer.Run("call GUIScript.BackCategoryTexture");
        Assert.Equal(new[] { "KategoriDosemelik(Clone)", "KategoriPerdelik(Clone)" }, Shown("TextureContent"));
        Assert.Equal("Kumaş Kategorileri", Viewer.TextOf("TextureNavigationText"));
        AssertLaidOut("TextureContent");

        // Perdelik has no subcategory level, so one click lists its fabrics directly.
        Viewer.Run("click KategoriPerdelik(Clone)");
        Assert.Equal(new[] { "KumasC(Clone)", "KumasD(Clone)" }, Shown("TextureContent"));
        // Two backs from one level down must still land on the top list, so a back at the top
        // leaves the list as it is.
        Viewer.Run("call GUIScript.BackCategoryTexture", "call GUIScript.BackCategoryTexture");
        Assert.Equal(new[] { "KategoriDosemelik(Clone)", "KategoriPerdelik(Clone)" }, Shown("TextureContent"));
        Assert.Equal("Kumaş Kategorileri", Viewer.TextOf("TextureNavigationText"));
    }

    [Fact]
    public void FurnitureCatalogueGoesDownAndBackUp()
    {
        StartWithCatalogue();
        Viewer.Run("click KategoriOturma(Clone)");
        Assert.Equal(new[] { "AltKategoriBerjerler(Clone)" }, Shown("ObjectContent"));
        Assert.Equal("Oturma", Viewer.TextOf("ObjectNavigationText"));
        Viewer.Run("click AltKategoriBerjerler(Clone)");
        Assert.Equal(new[] { "UrunBerjer(Clone)" }, Shown("ObjectContent"));
        Assert.Equal("Berjerler", Viewer.TextOf("ObjectNavigationText"));
        Viewer.Run("call GUIScript.BackCategoryObject");
        Assert.Equal(new[] { "AltKategoriBerjerler(Clone)" }, Shown("ObjectContent"));
        Viewer.Run("call GUIScript.BackCategoryObject");
        Assert.Equal(new[] { "KategoriOturma(Clone)", "KategoriMasalar(Clone)" }, Shown("ObjectContent"));
        Assert.Equal("Obje Kategorileri", Viewer.TextOf("ObjectNavigationText"));
        AssertLaidOut("ObjectContent");

        Viewer.Run("click KategoriMasalar(Clone)");
        Assert.Equal(new[] { "UrunMasa(Clone)", "UrunSehpa(Clone)" }, Shown("ObjectContent"));
        // Masalar lists its products directly, so a single back returns to the top categories.
        Viewer.Run("call GUIScript.BackCategoryObject");
        Assert.Equal(new[] { "KategoriOturma(Clone)", "KategoriMasalar(Clone)" }, Shown("ObjectContent"));
    }

    [Fact]
    public void SelectedObjectShowsOnlyItsFabrics()
    {
        StartWithCatalogue();
        // Places the armchair from its item and taps the screen centre to select it.
        Viewer.Run("click KategoriOturma(Clone)", "click AltKategoriBerjerler(Clone)", "press UrunBerjer(Clone)", "tap 640 360");
        Assert.Equal("Berjer(Clone)", Viewer.Find("SceneObjects").GetComponent<TouchControl>().selectedObject.name);
        // While Berjer is selected, the fabric browser shows only the entries the test expects for
        // that piece: the Kadife subcategory alone, and KumasC alone under Perdelik.
        Viewer.Run("click KategoriDosemelik(Clone)");
        Assert.Equal(new[] { "AltKategoriKadife(Clone)" }, Shown("TextureContent"));
        Viewer.Run("call GUIScript.BackCategoryTexture", "click KategoriPerdelik(Clone)");
        Assert.Equal(new[] { "KumasC(Clone)" }, Shown("TextureContent"));

        // Tapping a corner clears the selection, after which Perdelik lists both its fabrics
        // again.
        Viewer.Run("tap 5 5", "click KategoriPerdelik(Clone)");
        Assert.False(Viewer.Find("SceneObjects").GetComponent<TouchControl>().IsObjectSelected);
        Assert.Equal(new[] { "KumasC(Clone)", "KumasD(Clone)" }, Shown("TextureContent"));

        // After the panel defaults are restored, clicking Perdelik is expected to leave no active
        // fabric rows.
        Viewer.Run("call GUIScript.SetRightPanelToDefaults", "click KategoriPerdelik(Clone)");
        Assert.Empty(Shown("TextureContent"));
    }

    [Fact]
    public void CommaListNamesTheFabricsOfTheNewSystem()
    {
        StartWithCatalogue();
        // Selecting the table instead of the armchair gives a different filter: Keten under
        // Döşemelik and KumasD under Perdelik.
        Viewer.Run("click KategoriMasalar(Clone)", "press UrunMasa(Clone)", "tap 640 360", "click KategoriDosemelik(Clone)");
        Assert.Equal(new[] { "AltKategoriKeten(Clone)" }, Shown("TextureContent"));
        Viewer.Run("call GUIScript.BackCategoryTexture", "click KategoriPerdelik(Clone)");
        Assert.Equal(new[] { "KumasD(Clone)" }, Shown("TextureContent"));
    }

    [Fact]
    public void RightPanelShowsOneContentPanelAtATime()
    {
        StartWithCatalogue();
        Animator animator = Viewer.Get<Animator>("RightPanel");
        // The first OpenRightPanel enables the animator but leaves its Open flag false. Open only
        // reads true after a close followed by another open.
        Viewer.Run("call GUIScript.OpenRightPanel");
        Assert.True(animator.enabled);
        Assert.False(animator.GetBool("Open"));
        Assert.False(Viewer.Find("MaskPanel").activeSelf);
        Viewer.Run("call GUIScript.CloseRightPanel", "call GUIScript.OpenRightPanel");
        Assert.True(animator.GetBool("Open"));

        string[] panels = { "ObjectsPanel", "TexturesPanel", "ScenesPanel", "ColorPalettePanel" };
        // Each mode must leave exactly its own panel active. The colour palette flag may be set
        // only in ColorPalette mode, and the tiling slider panel shown only in Textures mode.
        foreach (string mode in new[] { "Objects", "Textures", "Scenes", "ColorPalette" })
        {
            Viewer.Run("call GUIScript.SetRightPanelTo" + mode);
            Assert.Equal(new[] { mode + "Panel" }, panels.Where(p => Viewer.Find(p).activeSelf));
            Assert.Equal(mode == "ColorPalette", Viewer.Scripts.GetComponent<ColorPaletteScript>().isPanelOpen);
            Assert.Equal(mode == "Textures", Viewer.Find("TilingSliderPanel").activeSelf);
        }

        // Closing shows the mask and reactivates the first three content panels together, while
        // the colour palette panel stays closed.
        Viewer.Run("call GUIScript.CloseRightPanel");
        Assert.False(animator.GetBool("Open"));
        Assert.True(Viewer.Find("MaskPanel").activeSelf);
        Assert.All(panels.Take(3), p => Assert.True(Viewer.Find(p).activeSelf));
        Assert.False(Viewer.Scripts.GetComponent<ColorPaletteScript>().isPanelOpen);

        // Goes one level down in both browsers, then checks that SetRightPanelToDefaults returns
        // both to their top lists and breadcrumb texts.
        Viewer.Run("click KategoriDosemelik(Clone)", "click KategoriOturma(Clone)", "call GUIScript.SetRightPanelToDefaults");
        Assert.Equal(new[] { "KategoriDosemelik(Clone)", "KategoriPerdelik(Clone)" }, Shown("TextureContent"));
        Assert.Equal(new[] { "KategoriOturma(Clone)", "KategoriMasalar(Clone)" }, Shown("ObjectContent"));
        Assert.Equal("Kumaş Kategorileri", Viewer.TextOf("TextureNavigationText"));
        Assert.Equal("Obje Kategorileri", Viewer.TextOf("ObjectNavigationText"));
    }

    [Fact]
    public void ChangeSceneReplacesTheRoom()
    {
        StartWithCatalogue();
        GameObject startRoom = GameObject.FindWithTag("Scene");
        // Pressing a scene item opens only the confirmation panel. Cancelling it must keep the
        // very same room object.
        Viewer.Run("press SahneSalon(Clone)");
        Assert.True(Viewer.Find("AreYouSurePanel").activeSelf);
        Viewer.Run("call GUIScript.CloseAreYouSurePanel");
        Assert.Same(startRoom, GameObject.FindWithTag("Scene"));

        Viewer.Run("press SahneSalon(Clone)", "call GUIScript.ChangeScene");
        GameObject room = GameObject.FindWithTag("Scene");
        Assert.Equal("Salon(Clone)", room.name);
        Assert.Equal("SceneObjects", room.transform.parent.name);
        // Positions are compared through their printed form, not by exact float equality.
        Assert.Equal(new Vector3(17.5f, -12f, 15.6f).ToString(), room.transform.localPosition.ToString());
        // After the change the main camera's orbit target is the new room's transform.
        Assert.Same(room.transform, Camera.main.GetComponent<TBOrbit>().target);
        Assert.False(Viewer.Find("AreYouSurePanel").activeSelf);

        // Switching back to the start scene uses the same press-then-confirm path and its own
        // local position.
        Viewer.Run("press SahneBaslangic(Clone)", "call GUIScript.ChangeScene");
        Assert.Equal("StartScene(Clone)", GameObject.FindWithTag("Scene").name);
        Assert.Equal(new Vector3(7.2f, -8.5f, 8.1f).ToString(), GameObject.FindWithTag("Scene").transform.localPosition.ToString());
    }
}
