/*
 * Checks how fabrics are shown, dragged onto furniture parts and walls, tiled and coloured. Most
 * tests place the armchair and open a fabric list through Room helpers. They then press an item to
 * start a drag and release it over a screen point that Room.At gives for a part. The results are
 * read back from the part's material: texture name, colour, mainTextureScale and offset. The
 * colour palette test follows the same press-and-release path with a swatch instead of a fabric.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FabricTests
{
    /// <summary>
    /// Compares each scale component rounded to 3 decimals, so 40 * 1.96 matches 78.4 despite float
    /// error.
    /// </summary>
    static void AssertScale(float x, float y, Material material)
    {
        Assert.Equal(x, material.mainTextureScale.x, 3);
        Assert.Equal(y, material.mainTextureScale.y, 3);
    }

    [Fact]
    public void DetailPanelShowsTheFabricAndLoadsItsMaterial()
    {
        Room.PlaceArmchair();
        Room.ShowFabrics("KategoriDosemelik", "AltKategoriKadife");
        Animator animator = Viewer.Get<Animator>("TextureDetailPanel");
        // A click opens the detail panel and fills its seven text fields from the fabric. It also
        // loads the fabric's material while touch control and camera yaw stay disabled.
        Viewer.Run("click KumasA(Clone)");
        Assert.True(animator.enabled);
        Assert.Equal(200, Viewer.Get<RectTransform>("TextureImage").sizeDelta.y, 3);
        Assert.Equal("KumasA", Viewer.Get<RawImage>("TextureImage").texture.name);
        Assert.Equal(new[] { "Seri Kadife", "KumasA Doku", "KD-101", "Kırmızı", "Döşemelik", "KumasA kumaşı", "Dokuma" },
            new[] { "SeriText", "DokuAdiText", "KoduText", "RengiText", "TuruText", "AciklamaText", "BrandNameText" }.Select(Viewer.TextOf));
        GameObject fabric = Viewer.Find("KumasA(Clone)");
        Assert.Same(fabric, Viewer.Scripts.GetComponent<GUIScript>().openedInfoTextureGO);
        Assert.False(Viewer.Get<Toggle>("UseTilingToggle").isOn);
        Assert.False(Viewer.Find("LoadingPanel").activeSelf);
        Assert.Equal("KumasA", fabric.GetComponent<TextureProperties>().material.name);
        Assert.False(Viewer.Get<TouchControl>("SceneObjects").enabled);
        Assert.Equal(0, Camera.main.GetComponent<TBOrbit>().yawSensitivity);
        Viewer.Run("click LinkToURL");
        Assert.Contains("Application.OpenURL: http://127.0.0.1:8642/urunler/kumasa.html", Viewer.Output);

        // Closing and clicking again sets Open to true; a further close sets it back to false.
        Viewer.Run("call GUIScript.CloseDetailPanel", "click KumasA(Clone)");
        Assert.True(animator.GetBool("Open"));
        Viewer.Run("call GUIScript.CloseDetailPanel");
        Assert.False(animator.GetBool("Open"));

        Room.ShowFabrics("KategoriDosemelik", "AltKategoriKeten");
        TextureProperties other = Viewer.Get<TextureProperties>("KumasB(Clone)");
        // With an empty product page, no listener is attached to the link button.
        other.urunSayfaURL = string.Empty;
        // A material address the server does not have shows NoInternetConnection, which is gone
        // again after 3.1 seconds.
        other.MaterialAddress = Viewer.Address + "materyaller/yok.unity3d";
        other.OpenTextureDetailPanel();
        Host.Step();
        Assert.Equal(0, Viewer.Get<Button>("LinkToURL").onClick.listenerCount);
        Assert.True(Viewer.Find("NoInternetConnection").activeSelf);
        Host.Wait(3.1f);
        Assert.False(Viewer.Find("NoInternetConnection").activeSelf);
    }

    [Fact]
    public void DroppingAFabricAppliesItToThePart()
    {
        GameObject piece = Room.PlaceArmchair();
        GameObject arm = Room.Part(piece, "Kol");
        Room.ShowFabrics("KategoriDosemelik", "AltKategoriKadife");
        Viewer.Get<Slider>("OffsetXSlider").value = 0.5f;
        Viewer.Get<Slider>("OffsetYSlider").value = 0.25f;
        // Pressing a fabric creates a preview clone under InGameGUI at half scale.
        Viewer.Run("press KumasA(Clone)");
        GameObject preview = Viewer.Find("KumasA(Clone)(Clone)");
        Assert.Equal("InGameGUI", preview.transform.parent.name);
        Assert.Equal(0.5f, preview.transform.localScale.x, 3);
        Vector3 before = preview.transform.position;
        Host.Tap(new Vector3(100, 100, 0));
        // Only checks that the preview moved closer to the tap, not that it reached it.
        Assert.True(Vector3.Distance(before, new Vector3(100, 100, 0)) > Vector3.Distance(preview.transform.position, new Vector3(100, 100, 0)));

        TBOrbit orbit = Camera.main.GetComponent<TBOrbit>();
        // Pinch zoom and panning are off while dragging and come back on after the release,
        // together with sensitivities of 80.
        Assert.False(orbit.allowPinchZoom || orbit.allowPanning);
        Viewer.Run("release " + Room.At(arm));
        Assert.Equal(80, orbit.yawSensitivity);
        Assert.Equal(80, orbit.pitchSensitivity);
        Assert.True(orbit.allowPinchZoom && orbit.allowPanning);
        Material material = Room.MaterialOf(arm);
        Assert.Equal("KumasA", material.mainTexture.name);
        Assert.Equal(new Color32(150, 150, 150, 255).ToString(), ((Color32)material.color).ToString());
        // The applied material takes KumasA's texture, a grey tint and a 2 by 4 tiling. Its offset
        // comes from the two offset sliders set before the press.
        AssertScale(2, 4, material);
        Assert.Equal(0.5f, material.mainTextureOffset.x, 3);
        Assert.Equal(0.25f, material.mainTextureOffset.y, 3);
        // Unity's overloaded equality makes a destroyed object compare equal to null, so this
        // checks the preview was destroyed.
        Assert.True(preview == null);
        Assert.True(Viewer.Get<TouchControl>("SceneObjects").enabled);
    }

    [Fact]
    public void EachLayerTakesItsFabricsWithTheirTiling()
    {
        GameObject piece = Room.PlaceArmchair();
        Room.ShowFabrics("KategoriPerdelik");
        // KumasD released over Sirt and then over Oturak leaves both on MobilyaDoku without an
        // exception, so a part can refuse a fabric.
        Viewer.Run("press KumasD(Clone)", "release " + Room.At(Room.Part(piece, "Sirt")));
        Assert.Equal("MobilyaDoku", Room.MaterialOf(Room.Part(piece, "Sirt")).mainTexture.name);
        Viewer.Run("release " + Room.At(Room.Part(piece, "Oturak")));
        Assert.Equal("MobilyaDoku", Room.MaterialOf(Room.Part(piece, "Oturak")).mainTexture.name);
        Assert.Equal(0, Debug.ExceptionCount);
        // The same parts accept other fabrics, each with its own tiling: KumasC on Sirt 40 by 40,
        // KumasD on Minder 1 by 2, KumasB on Oturak 1 by 0.5.
        Viewer.Run("press KumasC(Clone)", "release " + Room.At(Room.Part(piece, "Sirt")));
        Assert.Equal("KumasC", Room.MaterialOf(Room.Part(piece, "Sirt")).mainTexture.name);
        AssertScale(40, 40, Room.MaterialOf(Room.Part(piece, "Sirt")));
        Viewer.Run("press KumasD(Clone)", "release " + Room.At(Room.Part(piece, "Minder")));
        AssertScale(1, 2, Room.MaterialOf(Room.Part(piece, "Minder")));

        Room.ShowFabrics("KategoriDosemelik", "AltKategoriKeten");
        Viewer.Run("press KumasB(Clone)", "release " + Room.At(Room.Part(piece, "Oturak")));
        Assert.Equal("KumasB", Room.MaterialOf(Room.Part(piece, "Oturak")).mainTexture.name);
        AssertScale(1, 0.5f, Room.MaterialOf(Room.Part(piece, "Oturak")));
    }

    [Fact]
    public void SliderTilingAndWallsScaleTheFabric()
    {
        GameObject piece = Room.PlaceArmchair();
        Room.ShowFabrics("KategoriPerdelik");
        Viewer.Run("click KumasD(Clone)");
        // The toggle is set first and then passed on by SetUseTilingToggle, which stores it on the
        // fabric item.
        Viewer.Get<Toggle>("UseTilingToggle").isOn = true;
        Viewer.Run("call GUIScript.SetUseTilingToggle");
        Assert.True(Viewer.Get<TextureProperties>("KumasD(Clone)").useTilingToggle);
        Viewer.Get<Slider>("TilingSlider").value = 60;
        Viewer.Run("press KumasD(Clone)", "release " + Room.At(Room.Part(piece, "Minder")));
        // With the slider at 60, KumasD on Minder gets 30 by 60. This keeps the 1:2 ratio it gets
        // without the toggle, with y equal to the slider value.
        AssertScale(30, 60, Room.MaterialOf(Room.Part(piece, "Minder")));

        Viewer.Run("type KOdaxIF 400", "type KOdayIF 400", "call ScaleChange.CreateKRoom");
        // Builds a 400 by 400 room; the scene's third child is used as a wall.
        GameObject wall = GameObject.FindWithTag("Scene").transform.GetChild(2).gameObject;
        Viewer.Run("press KumasC(Clone)", "release " + Room.At(wall));
        // On that wall KumasC's 40 by 40 becomes 160 by 78.4: x is multiplied by 4 and y by 1.96.
        AssertScale(40 * 4, 40 * 1.96f, Room.MaterialOf(wall));
    }

    [Fact]
    public void ReleaseOverNothingOrWhileLoadingAppliesNothing()
    {
        GameObject piece = Room.PlaceArmchair();
        GameObject arm = Room.Part(piece, "Kol");
        Room.ShowFabrics("KategoriDosemelik", "AltKategoriKadife");
        // The release over empty screen ends the drag, so the second release applies nothing and
        // the preview is gone.
        Viewer.Run("press KumasA(Clone)", "release 5 5", "release " + Room.At(arm));
        Assert.Equal("MobilyaDoku", Room.MaterialOf(arm).mainTexture.name);
        Assert.Null(Viewer.Find("KumasA(Clone)(Clone)"));

        Viewer.Run("press KumasA(Clone)");
        // A release while the loading panel is active must not change the material either.
        Viewer.Find("LoadingPanel").SetActive(true);
        Viewer.Run("release " + Room.At(arm));
        Assert.Equal("MobilyaDoku", Room.MaterialOf(arm).mainTexture.name);
    }

    [Fact]
    public void TilingSlidersWriteTheirValues()
    {
        Viewer.Start();
        Viewer.Get<Slider>("TilingSlider").value = 3.14f;
        Viewer.Get<Slider>("OffsetXSlider").value = 0.25f;
        Viewer.Get<Slider>("OffsetYSlider").value = 1;
        // Each text shows one decimal: 3.14 gives "3.1", 0.25 gives "0.3" and 1 gives "1.0".
        Viewer.Run("call GUIScript.SetSliderValueText", "call GUIScript.SetSliderXValueText", "call GUIScript.SetSliderYValueText");
        Assert.Equal("3.1", Viewer.TextOf("SliderValueText"));
        Assert.Equal("0.3", Viewer.TextOf("SliderXValueText"));
        Assert.Equal("1.0", Viewer.TextOf("SliderYValueText"));
    }

    [Fact]
    public void ColourPaletteColoursTheSwatchAndAPart()
    {
        GameObject piece = Room.PlaceArmchair();
        // RGBUygula builds the swatch colour from the three input fields: 200, 100, 50 and full
        // alpha.
        Viewer.Run("call GUIScript.SetRightPanelToColorPalette", "type RIF 200", "type GIF 100", "type BIF 50", "call ColorPaletteScript.RGBUygula");
        RawImage swatch = Viewer.Get<RawImage>("ColorItemRawImg");
        Assert.Equal(new Color32(200, 100, 50, 255).ToString(), ((Color32)swatch.color).ToString());

        // Clicking the swatch starts a drag; releasing over Sirt copies its colour into that
        // part's material.
        Viewer.Run("call ColorPaletteScript.ClickTexture ColorItemRawImg", "release " + Room.At(Room.Part(piece, "Sirt")));
        Assert.Equal(swatch.color.ToString(), Room.MaterialOf(Room.Part(piece, "Sirt")).color.ToString());
        // The release over empty screen ends that drag, so Kol keeps white.
        Viewer.Run("call ColorPaletteScript.ClickTexture ColorItemRawImg", "release 5 5", "release " + Room.At(Room.Part(piece, "Kol")));
        Assert.Equal(Color.white.ToString(), Room.MaterialOf(Room.Part(piece, "Kol")).color.ToString());

        Viewer.Get<Image>("ColorRouletteImg").color = new Color32(10, 20, 30, 255);
        Viewer.Get<Slider>("OpacitySlider").value = 0.5f;
        // With true, the roulette image's colour is written back into the three fields as bytes,
        // and the opacity slider sets the swatch alpha.
        Viewer.Run("call ColorPaletteScript.PalettenSecAktifAyarla true");
        Assert.Equal(new[] { "10", "20", "30" }, new[] { "RIF", "GIF", "BIF" }.Select(f => Viewer.Get<InputField>(f).text));
        Assert.Equal(0.5f, swatch.color.a, 3);

        // 300 lies outside a Color32 channel's 0 to 255 range; the test expects an
        // OverflowException in the output.
        Viewer.Run("call ColorPaletteScript.PalettenSecAktifAyarla false", "type RIF 300", "call ColorPaletteScript.RGBUygula");
        Assert.Contains("OverflowException", Viewer.Output);
    }
}
