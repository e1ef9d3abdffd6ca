/*
 * Checks placing, showing, turning and deleting furniture pieces, plus camera zoom and several
 * small scene behaviours. Pieces are placed by pressing a catalogue item, which loads a bundle and
 * adds an object tagged SceneObject. Placed finds those objects anew on each read, so counts
 * reflect the latest press or delete. Tests that turn ARMode off restore it in a finally block,
 * because later tests expect it on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FurnitureTests
{
    /// <summary>
    /// The TouchControl on SceneObjects holds the current selection used by the rotate and delete
    /// tests.
    /// </summary>
    static TouchControl Touch { get { return Viewer.Get<TouchControl>("SceneObjects"); } }

    /// <summary>
    /// Looked up by tag on every read, so it includes pieces placed since the last read.
    /// </summary>
    static GameObject[] Placed { get { return GameObject.FindGameObjectsWithTag("SceneObject"); } }

    [Fact]
    public void DetailPanelShowsThePieceAndItsLinks()
    {
        Room.ShowArmchairItem();
        Animator animator = Viewer.Get<Animator>("ObjectsDetailPanel");
        // A click opens the detail panel with its animator enabled but not yet open, and fills
        // seven text fields.
        Viewer.Run("click UrunBerjer(Clone)");
        Assert.True(animator.enabled);
        Assert.False(animator.GetBool("Open"));
        Assert.Equal("OnizlemeBerjer", Viewer.Get<RawImage>("ObjectImageDetail").texture.name);
        Assert.Equal(new[] { "Mobilya", "Berjer M1", "Berjer", "BR-01", "Oturma", "Berjer açıklaması", "Bej" },
            new[] { "BrandNameObjectText", "ModelObjectText", "DokuAdiObjectText", "KoduObjectText", "TuruObjectText", "AciklamaObjectText", "RengiObjectText" }.Select(Viewer.TextOf));
        Viewer.Run("click LinkToURLOBJECT");
        Assert.Contains("Application.OpenURL: http://127.0.0.1:8642/urunler/berjer.html", Viewer.Output);
        // The second link button gets no listener for this item.
        Assert.Equal(0, Viewer.Get<Button>("LinkToURLOBJECT2").onClick.listenerCount);

        // The panel's Download button places one piece, like pressing the item.
        Viewer.Run("click Download");
        Assert.Single(Placed);
        Viewer.Run("call GUIScript.CloseObjectDetailPanel", "click UrunBerjer(Clone)");
        Assert.True(animator.GetBool("Open"));
        Viewer.Run("call GUIScript.CloseObjectDetailPanel");
        Assert.False(animator.GetBool("Open"));
    }

    [Fact]
    public void PressingAnItemPlacesThePieceInTheRoom()
    {
        Room.ShowArmchairItem();
        // Invokes the item's first EventTrigger callback with null event data. The loading panel
        // must be up until two steps later.
        Host.Guard(() => Viewer.Find("UrunBerjer(Clone)").GetComponentInChildren<UnityEngine.EventSystems.EventTrigger>().delegates[0].callback.Invoke(null));
        Assert.True(Viewer.Find("LoadingPanel").activeSelf);
        Host.Step(2);
        Assert.False(Viewer.Find("LoadingPanel").activeSelf);
        GameObject piece = Placed.Single();
        Assert.Equal("Berjer(Clone)", piece.name);
        Assert.Equal("StartScene", piece.transform.parent.name);
        Assert.Equal(Vector3.zero.ToString(), piece.transform.localPosition.ToString());
        // Outside a built room the piece sits at the start scene's origin with a scale of 101. Its
        // name, code and unit price come from the item's ObjectProperties.
        Assert.Equal(new Vector3(101, 101, 101).ToString(), piece.transform.localScale.ToString());
        ObjectProperties properties = piece.GetComponent<ObjectProperties>();
        Assert.Equal("Berjer", properties.objeninIsmi);
        Assert.Equal("BR-01", properties.kodu);
        Assert.Equal(2500, properties.birimFiyat);

        // A second press places a second copy without exceptions.
        Viewer.Run("press UrunBerjer(Clone)");
        Assert.Equal(2, Placed.Length);
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void ABundleWithFabricItemsPlacesThePieceOnce()
    {
        string file = System.IO.Path.Combine(Viewer.Downloads, "mobilya", "sehpa.unity3d");
        Newtonsoft.Json.Linq.JObject bundle = Newtonsoft.Json.Linq.JObject.Parse(System.IO.File.ReadAllText(file));
        ((Newtonsoft.Json.Linq.JArray)bundle["gameObjects"]).Add(new Newtonsoft.Json.Linq.JObject { ["name"] = "KumasSehpa", ["tag"] = "ContentItemTexture" });
        Catalogue.WithServed("mobilya/sehpa.unity3d", bundle.ToString(), () =>
        {
            Catalogue.ActivateStandard();
            Viewer.Run("click KategoriMasalar(Clone)");
            // Gives the item a target for its fabric items, which must end up under TextureContent
            // while only one table is placed.
            Viewer.Get<ObjectProperties>("UrunSehpa(Clone)").textureContentGO = Viewer.Find("TextureContent");
            Viewer.Run("press UrunSehpa(Clone)");
        });
        Assert.Equal("Sehpa(Clone)", Placed.Single().name);
        Assert.Equal("TextureContent", Viewer.Find("KumasSehpa(Clone)").transform.parent.name);
    }

    [Fact]
    public void PiecesGoUnderChildOneOfABuiltRoomAndKeepTheirScaleOutsideAR()
    {
        Room.ShowArmchairItem();
        Viewer.Run("type KOdaxIF 400", "type KOdayIF 400", "call ScaleChange.CreateKRoom");
        // With ARMode off and a built room, the piece goes under the room's second child and keeps
        // a scale of one.
        Assets.ObteNixConfiguration.ARMode = false;
        try { Viewer.Run("press UrunBerjer(Clone)"); }
        finally { Assets.ObteNixConfiguration.ARMode = true; }
        GameObject piece = Placed.Single();
        Assert.Same(GameObject.FindWithTag("Scene").transform.GetChild(1), piece.transform.parent);
        Assert.Equal(Vector3.one.ToString(), piece.transform.localScale.ToString());
    }

    [Fact]
    public void AnAddressTheServerLacksShowsNoConnectionForThreeSeconds()
    {
        Room.ShowArmchairItem();
        // Points the item's urunSayfaURL at a bundle path the server lacks.
        Viewer.Get<ObjectProperties>("UrunBerjer(Clone)").urunSayfaURL = Viewer.Address + "mobilya/yok.unity3d";
        Viewer.Run("press UrunBerjer(Clone)");
        Assert.True(Viewer.Find("NoInternetConnection").activeSelf);
        Assert.False(Viewer.Find("LoadingPanel").activeSelf);
        // The message is still up at 2.5 seconds and gone at 3.1; the loading panel stays hidden
        // and nothing is placed.
        Host.Wait(2.5f);
        Assert.True(Viewer.Find("NoInternetConnection").activeSelf);
        Host.Wait(0.6f);
        Assert.False(Viewer.Find("NoInternetConnection").activeSelf);
        Assert.Empty(Placed);
    }

    [Fact]
    public void SelectedPieceTurnsAndIsDeleted()
    {
        Room.ShowArmchairItem();
        // Called before anything is selected; the piece placed next still reads 45 after one turn.
        Viewer.Run("call GUIScript.Rotate90 0");
        Viewer.Run("press UrunBerjer(Clone)", "tap 640 360");
        GameObject piece = Touch.selectedObject;
        Assert.Same(Placed.Single(), piece);
        Viewer.Run("call GUIScript.Rotate90 0");
        Assert.Equal(45, piece.transform.localEulerAngles.y, 3);
        // Each call turns the selected piece 45 degrees, index 0 one way and 1 the other: 45 - 2 *
        // 45 = -45, which reads back as 315.
        Viewer.Run("call GUIScript.Rotate90 1", "call GUIScript.Rotate90 1");
        Assert.Equal(315, piece.transform.localEulerAngles.y, 3);

        // Delete releases the constraints and gravity lock, pushes the piece up with force and
        // torque, disables its collider and clears the selection.
        Viewer.Run("call GUIScript.DeleteObject");
        Rigidbody body = piece.GetComponent<Rigidbody>();
        Assert.Equal(RigidbodyConstraints.None, body.constraints);
        Assert.False(body.isKinematic);
        Assert.Equal(new Vector3(0, 7000, 0).ToString(), body.addedTorque.ToString());
        Assert.Equal(new Vector3(0, 1000, 0).ToString(), body.addedForce.ToString());
        Assert.False(piece.GetComponent<Collider>().enabled);
        Assert.False(Touch.IsObjectSelected);
        Assert.Null(Touch.selectedObject);
        // The piece still exists after 1.5 seconds and is destroyed by 1.9.
        Host.Wait(1.5f);
        Assert.True(piece != null);
        Host.Wait(0.4f);
        Assert.True(piece == null);
    }

    [Fact]
    public void ZoomMovesTheOrbitWhileAllowed()
    {
        Viewer.Start();
        TBOrbit mono = Viewer.Get<TBOrbit>("MonoCamera"), main = Camera.main.GetComponent<TBOrbit>();
        float start = mono.IdealDistance;
        Viewer.Run("call GUIScript.ZoomIn");
        // One ZoomIn call reduces the mono camera's ideal distance by 0.6 (0.2 times 3).
        Assert.Equal(start - 0.2f * 3, mono.IdealDistance, 3);
        // After ZoomNotOK, five further steps leave the distance unchanged; ZoomOut with ZoomOK
        // moves it back out by 0.6.
        Viewer.Run("call GUIScript.ZoomNotOK");
        float stopped = mono.IdealDistance;
        Host.Step(5);
        Assert.Equal(stopped, mono.IdealDistance, 3);
        Viewer.Run("call GUIScript.ZoomOut", "call GUIScript.ZoomOK");
        Assert.Equal(stopped + 0.2f * 3, mono.IdealDistance, 3);
        // The mono camera must sit at its ideal distance from its target.
        Assert.Equal(mono.IdealDistance, Vector3.Distance(mono.transform.position, mono.target.position), 2);
        Assert.Equal(300, main.IdealDistance, 3);

        Assets.ObteNixConfiguration.ARMode = false;
        // The main orbit starts at 300 and only changes while ARMode is off, reaching 300.4 after
        // two steps.
        try { Host.Step(2); }
        finally { Assets.ObteNixConfiguration.ARMode = true; }
        Assert.Equal(300.4f, main.IdealDistance, 3);

        Viewer.Get<Slider>("ZoomSlider").value = 30;
        // A slider value of 30 must give a field of view of 45.
        Viewer.Run("call GUIScript.Zoom");
        Assert.Equal(45, Camera.main.fieldOfView, 3);
    }

    [Fact]
    public void CamerasAndSmallBehavioursFollowTheirRules()
    {
        Room.ShowArmchairItem();
        Transform mono = Viewer.Find("MonoCamera").transform;
        // The mono camera copies the main camera's local position and pitch. It turns inactive
        // once a piece is selected.
        Assert.Equal(mono.localPosition.ToString(), Camera.main.transform.localPosition.ToString());
        Assert.Equal(mono.localEulerAngles.x, Camera.main.transform.rotation.eulerAngles.x, 2);
        Viewer.Run("press UrunBerjer(Clone)", "tap 640 360");
        Assert.False(mono.gameObject.activeSelf);

        Transform label = Viewer.Find("RoomLabel").transform;
        Vector3 toCamera = (Camera.main.transform.position - label.position).normalized;
        // The dot product of the label's forward with the unit direction to the camera is 1, so
        // the label faces the camera.
        Assert.Equal(1, toCamera.x * label.forward.x + toCamera.y * label.forward.y + toCamera.z * label.forward.z, 3);

        Viewer.Find("LoadingPanel").SetActive(true);
        Transform loader = Viewer.Find("Loader").transform;
        float before = loader.localEulerAngles.z;
        Host.Step();
        // While loading, the loader turns by -5 degrees per step, wrapping through 360: 0 becomes
        // 355.
        Assert.Equal((before + 355) % 360, loader.localEulerAngles.z, 2);

        Animator top = Viewer.Get<Animator>("WallTopPanel");
        Viewer.Run("call WallUIScript.OpenTopUIPanel");
        Assert.Equal(1, top.GetInteger("state"));
        // After a second top call and a left call, the top panel reads state 0 and the left panel
        // state 1.
        Viewer.Run("call WallUIScript.OpenTopUIPanel", "call WallUIScript.OpenLeftUIPanel");
        Assert.Equal(0, top.GetInteger("state"));
        Assert.Equal(1, Viewer.Get<Animator>("WallLeftPanel").GetInteger("state"));
        // The edit-mode calls switch the flag that getEditMode reports.
        Viewer.Run("call WallInformation.editModeStarted");
        Assert.True(Viewer.Get<WallInformation>("WallUI").getEditMode());
        Viewer.Run("call WallInformation.editModeFinished");
        Assert.False(Viewer.Get<WallInformation>("WallUI").getEditMode());

        PointCloudGestureRenderer outline = Viewer.Get<PointCloudGestureRenderer>("GestureOutline");
        LineRenderer line = Viewer.Get<LineRenderer>("GestureOutline");
        Assert.False(line.useWorldSpace);
        // The outline line is in local space with four points, the third at (1, 1, 0).
        Assert.Equal(4, line.positions.Length);
        Assert.Equal(new Vector3(1, 1, 0).ToString(), line.positions[2].ToString());
        PointCloudGestureTemplate single = new PointCloudGestureTemplate();
        single.points.Add(new Vector2(5, 5));
        // A one-point template is rejected and leaves the four existing points.
        Assert.False(outline.Render(single));
        Assert.Equal(4, line.positions.Length);
        // Blink plays the outline's animation exactly once.
        Viewer.Run("call PointCloudGestureRenderer.Blink");
        Assert.True(Viewer.Get<Animation>("GestureOutline").isPlaying);
        Assert.Equal(1, Viewer.Get<Animation>("GestureOutline").playCount);
    }
}
