// The two levels the player loads, built as the editor's scenes would hold them: level 0 the
// splash, level 1 the viewer with every object the scripts find by name or tag, their public fields
// wired, and the prefabs they instantiate. No art: plain objects and blank textures.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Fills Host's level table with builders, each of which creates a level's objects from nothing
    /// with the helpers below; every helper parents with local coordinates and adds components in
    /// the order given.
    /// </summary>
    public static class Levels
    {
        /// <summary>
        /// Program calls this before Host.Start with level 0, so the splash builder is in place
        /// when the first level loads.
        /// </summary>
        public static void Register()
        {
            Host.Levels[0] = BuildSplash;
            Host.Levels[1] = BuildViewer;
        }

        /// <summary>A scene object with a RectTransform (UI) or a plain Transform, under parent.</summary>
        static GameObject Make(string name, GameObject parent, bool ui, params Type[] components)
        {
            // Passing RectTransform to the constructor makes it the object's transform, so UI
            // objects get a RectTransform in place of the plain Transform; the listed components
            // are added afterwards, in order.
            GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            // worldPositionStays false keeps local position, rotation and scale at their defaults
            // relative to the parent, so each child starts at its parent's origin; a null parent
            // leaves the object at the scene root.
            if (parent != null) go.transform.SetParent(parent.transform, false);
            foreach (Type type in components) go.AddComponent(type);
            return go;
        }
        /// <summary>
        /// With no extra component this makes a bare RectTransform holder, used below for panels
        /// and content roots.
        /// </summary>
        static GameObject UI(string name, GameObject parent, params Type[] components) { return Make(name, parent, true, components); }
        /// <summary>
        /// This helper, Label, Field and NewSlider return the added component rather than the
        /// GameObject, so callers can assign it straight to a script's typed field.
        /// </summary>
        static T Widget<T>(string name, GameObject parent) where T : Component { return UI(name, parent, typeof(T)).GetComponent<T>(); }
        static Text Label(string name, GameObject parent) { return UI(name, parent, typeof(Text)).GetComponent<Text>(); }
        static InputField Field(string name, GameObject parent) { return UI(name, parent, typeof(InputField)).GetComponent<InputField>(); }
        static Slider NewSlider(string name, GameObject parent, float value) { Slider s = UI(name, parent, typeof(Slider)).GetComponent<Slider>(); s.value = value; return s; }
        /// <summary>
        /// An inactive panel still gets children, which keep activeSelf true but are inactive in
        /// the hierarchy until the panel is turned on; Program's show reports this as under an
        /// inactive parent.
        /// </summary>
        static GameObject Panel(string name, GameObject parent, bool active) { GameObject go = UI(name, parent); go.SetActive(active); return go; }
        static GameObject AnimatedPanel(string name, GameObject parent)
        {
            GameObject go = UI(name, parent, typeof(Animator));
            // The Animator is left disabled, so it does not update the panel until a script
            // enables it.
            go.GetComponent<Animator>().enabled = false;
            return go;
        }
        /// <summary>
        /// Adds a Text child named after the panel plus "Text", e.g. MailSendReportPanel gets
        /// MailSendReportPanelText, and returns the panel itself so the call can wrap Panel.
        /// </summary>
        static GameObject WithText(GameObject panel) { Label(panel.name + "Text", panel); return panel; }

        static void BuildSplash()
        {
            // The splash level is a single root object carrying SplashScreenScript.
            Make("SplashScreen", null, false, typeof(SplashScreenScript));
        }

        /// <summary>The room prefab: child 0 the orbit target, child 1 the furniture holder, 2 to 9 walls, ceiling and floor.</summary>
        static GameObject RoomPrefab(string name)
        {
            // The child indices in the summary come from creation order: the two holders made
            // first become children 0 and 1, and the walls follow.
            GameObject room = Host.Prefab(name);
            room.tag = "Scene";
            Make("Merkez", room, false);
            Make("Objeler", room, false);
            // i runs from 2 to 9, giving eight walls named Duvar2 to Duvar9, so each wall's number
            // equals its child index.
            for (int i = 2; i < 10; i++)
            {
                GameObject wall = Make("Duvar" + i, room, false, typeof(Renderer), typeof(Collider));
                wall.tag = "CustomRoomWall";
                // Layer 9 is the lowest layer in BuildViewer's dropLayers mask, which covers
                // layers 9 to 20, so the walls fall inside it.
                wall.layer = 9;
            }
            return room;
        }

        /// <summary>
        /// Builds the viewer in dependency order: first the script holders, then each UI group,
        /// whose objects go into those scripts' public fields, and the cameras last.
        /// </summary>
        static void BuildViewer()
        {
            // The room and the scripts' holders.
            GameObject sceneObjects = Make("SceneObjects", null, false, typeof(TouchControl));
            // The start room is tagged Scene like the room prefabs, and both cameras orbit it; it
            // sits at the world origin because neither it nor SceneObjects is moved.
            GameObject startRoom = Make("StartScene", sceneObjects, false);
            startRoom.tag = "Scene";
            Make("NotSleep", null, false, typeof(NotSleep));
            UI("PleaseWait", null);

            // All these scripts share the one object named SCRIPTS, which TouchControl and
            // myEmailTemplateString reach with GameObject.Find("SCRIPTS"); that call finds only
            // active objects, so this object's name and active state must stay as they are.
            GameObject scripts = Make("SCRIPTS", null, false, typeof(GUIScript), typeof(CatalogActivationSystem), typeof(OfferSystem),
                typeof(TexturesOnMyObjectScript), typeof(ColorPaletteScript), typeof(ScaleChange), typeof(myEmailTemplateString), typeof(myEmailTemplateStringOffer));
            GUIScript gui = scripts.GetComponent<GUIScript>();
            CatalogActivationSystem catalog = scripts.GetComponent<CatalogActivationSystem>();
            OfferSystem offer = scripts.GetComponent<OfferSystem>();
            ColorPaletteScript palette = scripts.GetComponent<ColorPaletteScript>();
            ScaleChange rooms = scripts.GetComponent<ScaleChange>();
            // (1 << 21) - 1 sets bits 0 to 20, and & ~((1 << 9) - 1) clears bits 0 to 8. The
            // result is 2096640, the twelve layers 9 through 20.
            LayerMask dropLayers = ((1 << 21) - 1) & ~((1 << 9) - 1);

            // The in-game canvas.
            GameObject canvas = UI("InGameGUI", null);
            // Chained assignment gives GUIScript and ColorPaletteScript the same object; the next
            // two lines do the same with the touch control and the layer mask.
            gui.InGameGUIGO = palette.InGameGUIGO = canvas;
            gui.touchControlScript = palette.touchControlScript = sceneObjects.GetComponent<TouchControl>();
            gui.icerdekiLayerlar = palette.icerdekiLayerlar = dropLayers;
            gui.NoInternetConnection = Panel("NoInternetConnection", canvas, false);
            gui.LoadingPanel = Panel("LoadingPanel", canvas, false);
            // The loader is a child of LoadingPanel, so it shows only while that panel is active.
            UI("Loader", gui.LoadingPanel, typeof(loaderRotate));
            gui.areYouSurePanelGO = Panel("AreYouSurePanel", canvas, false);
            gui.areYouSureToExitPanel = Panel("AreYouSureToExitPanel", canvas, false);
            gui.howToUsePanel = Panel("HowToUsePanel", canvas, false);
            gui.zoomSlider = NewSlider("ZoomSlider", canvas, 60);
            // This button, like several below, goes into no field; scripts and Program's click
            // command reach it by name.
            UI("InfoTexturesInObjectButton", canvas, typeof(Button));
            catalog.objectsButton = UI("ObjectsButton", canvas, typeof(Button)).GetComponent<Button>();
            catalog.texturesButton = UI("TexturesButton", canvas, typeof(Button)).GetComponent<Button>();
            catalog.scenesButton = UI("ScenesButton", canvas, typeof(Button)).GetComponent<Button>();
            // Unlike the three buttons above, roomcreateButton receives the GameObject, not its
            // Button component.
            catalog.roomcreateButton = UI("RoomCreateButton", canvas, typeof(Button));
            catalog.katalogIsmiText = Label("KatalogIsmiText", canvas);
            catalog.updateDurumText = Label("UpdateDurumText", canvas);
            catalog.guncellemeVarTextGO = Panel("GuncellemeVarText", canvas, false);
            catalog.FirstLoadingPanel = Panel("FirstLoadingPanel", canvas, false);
            catalog.turnOffControlsPanelGO = Panel("TurnOffControlsPanel", canvas, false);

            // The right panel with its three catalogues, the tiling sliders and the colour palette.
            GameObject rightPanel = AnimatedPanel("RightPanel", canvas);
            gui.rightPanelGO = rightPanel;
            gui.maskPanelGO = UI("MaskPanel", canvas);
            // An assignment expression yields the assigned object, so one line stores the panel in
            // GUIScript and also keeps it as the parent of the following controls.
            GameObject tiling = gui.tilingSliderPanelGO = UI("TilingSliderPanel", rightPanel);
            gui.tilingSlider = NewSlider("TilingSlider", tiling, 1);
            gui.offsetXSlider = NewSlider("OffsetXSlider", tiling, 0);
            gui.offsetYSlider = NewSlider("OffsetYSlider", tiling, 0);
            gui.sliderValueText = Label("SliderValueText", tiling);
            gui.sliderXValueText = Label("SliderXValueText", tiling);
            gui.sliderYValueText = Label("SliderYValueText", tiling);
            GameObject textures = gui.texturesPanelGO = UI("TexturesPanel", rightPanel);
            // One label serves both GUIScript and CatalogActivationSystem as the fabric navigation
            // text.
            gui.texturesNavigationText = catalog.texturesNavigationText = Label("TextureNavigationText", textures);
            catalog.textureContentGO = UI("TextureContent", textures, typeof(ResizeScrollRectContent));
            // The three content holders get the tags TextureContentContainer,
            // ObjectContentContainer and SceneContentContainer, so each can be reached by tag.
            catalog.textureContentGO.tag = "TextureContentContainer";
            GameObject objects = gui.objectsPanelGO = UI("ObjectsPanel", rightPanel);
            catalog.objectNavigationText = Label("ObjectNavigationText", objects);
            catalog.objectContentGO = UI("ObjectContent", objects, typeof(ResizeScrollRectContent));
            catalog.objectContentGO.tag = "ObjectContentContainer";
            GameObject scenes = gui.scenesPanelGO = UI("ScenesPanel", rightPanel);
            catalog.sceneContentGO = UI("SceneContent", scenes, typeof(ResizeScrollRectContent));
            catalog.sceneContentGO.tag = "SceneContentContainer";
            // The palette starts inactive, so its image, fields and slider stay hidden in the
            // hierarchy until it is switched on, although each is active itself.
            GameObject colors = gui.colorPalettePanelGO = Panel("ColorPalettePanel", rightPanel, false);
            palette.colorRouletteImg = Widget<Image>("ColorRouletteImg", colors);
            palette.ColorItemRawImg = Widget<RawImage>("ColorItemRawImg", colors);
            palette.rIF = Field("RIF", colors);
            palette.gIF = Field("GIF", colors);
            palette.bIF = Field("BIF", colors);
            palette.opacitySlider = NewSlider("OpacitySlider", colors, 1);

            // The detail panels of a fabric and of a piece of furniture.
            GameObject textureDetail = AnimatedPanel("TextureDetailPanel", canvas);
            // The fabric image is the only element given a size, 400 by 400 in sizeDelta; every
            // other RectTransform keeps the default.
            UI("TextureImage", textureDetail, typeof(RawImage)).GetComponent<RectTransform>().sizeDelta = new Vector2(400, 400);
            // These labels go into no field and are reached only by their names.
            foreach (string name in new[] { "SeriText", "DokuAdiText", "KoduText", "RengiText", "TuruText", "AciklamaText", "BrandNameText" }) Label(name, textureDetail);
            gui.useTilingToggle = Widget<Toggle>("UseTilingToggle", textureDetail);
            UI("LinkToURL", textureDetail, typeof(Button));
            GameObject objectDetail = AnimatedPanel("ObjectsDetailPanel", canvas);
            UI("ObjectImageDetail", objectDetail, typeof(RawImage));
            foreach (string name in new[] { "BrandNameObjectText", "ModelObjectText", "DokuAdiObjectText", "KoduObjectText", "TuruObjectText", "AciklamaObjectText", "RengiObjectText" }) Label(name, objectDetail);
            foreach (string name in new[] { "LinkToURLOBJECT", "LinkToURLOBJECT2", "Download" }) UI(name, objectDetail, typeof(Button));

            // The fabrics of the selected piece, with the fabric-list mail form.
            GameObject objectTextures = gui.objectTexturesPanel = AnimatedPanel("ObjectTexturesPanel", canvas);
            // The inner UI call runs first and makes ScrollRect a child of the fabrics panel, so
            // the content object sits two levels below ObjectTexturesPanel.
            UI("SelectedObjectTexturesContent", UI("ScrollRect", objectTextures), typeof(ResizeScrollRectContentDetail));
            UI("ObjPreviewRawImg", objectTextures, typeof(RawImage));
            // myEmailTemplateString reads these seven labels with GameObject.Find, which finds
            // only active objects; the panel is created active, so the labels are found while
            // nothing hides it.
            foreach (string name in new[] { "ObjDetailModelText", "ObjDetailUrunAdiText", "ObjDetailMarkaText", "ObjDetailKoduText", "ObjDetailRenkText", "ObjDetailTurText", "ObjDetailAciklamaText" }) Label(name, objectTextures);
            gui.toMailInputField = Field("toMailInputField", objectTextures);
            // The report panel starts hidden and carries the MailSendReportPanelText label made by
            // WithText.
            gui.mailsendreportPanel = WithText(Panel("MailSendReportPanel", objectTextures, false));
            // Row template for the fabric list. DetailText in myEmailTemplateString looks up these
            // label names with FindChild, which checks direct children only, so the labels must
            // stay directly under the row.
            GameObject detailRow = Host.Prefab("TextureDetailItem", true);
            detailRow.AddComponent<TextureDetailItemURL>();
            UI("TexturePreviewRawImg", detailRow, typeof(RawImage));
            foreach (string name in new[] { "TextrDetailSeriText", "TextrDetailDokuAdiText", "TextrDetailMarkaText", "TextrDetailKoduText", "TextrDetailRenkText", "TextrDetailTurText", "TextrDetailAciklamaText" }) Label(name, detailRow);
            scripts.GetComponent<TexturesOnMyObjectScript>().textureDetailItem = detailRow;

            // The quote, with its mail form.
            GameObject offerPanel = offer.offerPanelGO = Panel("OfferPanel", canvas, false);
            UI("OfferedObjectsContent", offerPanel, typeof(ResizeScrollRectContentOffer));
            Label("OfferTotalPriceText", offerPanel);
            // The five quote input fields are reached by name only.
            foreach (string name in new[] { "IFHazirlayan", "IFTeklifNo", "IFMusteriAdi", "IFTelefon", "IFAciklama" }) Field(name, offerPanel);
            gui.toMailInputFieldOffer = Field("toMailInputFieldOffer", offerPanel);
            gui.mailsendreportPanelOffer = WithText(Panel("MailSendReportPanelOffer", offerPanel, false));
            offer.offerWarningPanelGO = Panel("OfferWarningPanel", canvas, false);
            // Row template for the quote, with its seven labels directly under it, handed to
            // OfferSystem as offerItem.
            GameObject offerRow = Host.Prefab("OfferItem", true);
            foreach (string name in new[] { "OfferObjectNameText", "OfferObjectMarkaText", "OfferObjectModelText", "OfferObjectAciklamaText", "OfferObjectCountText", "OfferPriceText", "OfferCountyPriceText" }) Label(name, offerRow);
            offer.offerItem = offerRow;

            // Catalogue activation.
            GameObject first = catalog.firstStartPanel = Panel("FirstStartPanel", canvas, false);
            catalog.firstPanelCloseButtonGO = UI("FirstPanelCloseButton", first, typeof(Button));
            catalog.checkInternetText = Panel("CheckInternetText", first, false);
            catalog.SunucuHatasiText = Panel("SunucuHatasiText", first, false);
            catalog.guncellemeVarTextStandartGO = Panel("GuncellemeVarTextStandart", first, false);
            catalog.guncellemeVarTextCatalogGO = Panel("GuncellemeVarTextCatalog", first, false);
            GameObject sure = catalog.AreYouSureToDownloadPanel = Panel("AreYouSureToDownloadPanel", canvas, false);
            catalog.downloadSizeText = Label("DownloadSizeText", sure);
            catalog.updateinfotext = Label("UpdateInfoText", sure);
            catalog.varolanKatalogSilinecekText = Panel("VarolanKatalogSilinecekText", sure, false);
            GameObject progress = catalog.progressPanel = Panel("ProgressPanel", canvas, false);
            catalog.currentPackageText = Label("CurrentPackageText", progress);
            catalog.totalPackageText = Label("TotalPackageText", progress);
            catalog.percentageSlider = NewSlider("PercentageSlider", progress, 0);
            catalog.percentageText = Label("PercentageText", progress);
            catalog.progressCompletedPanel = Panel("ProgressCompletedPanel", canvas, false);
            GameObject entry = catalog.catalogEntryPanel = Panel("CatalogEntryPanel", canvas, false);
            catalog.catalogNumberInput = Field("CatalogNumberInput", entry);
            catalog.chectCatalogText = Panel("ChectCatalogText", entry, false);

            // Building a room from sizes.
            GameObject roomPanel = rooms.RoomCreatePanel = Panel("RoomCreatePanel", canvas, false);
            // Unlike the L and square panels below, RoomFirstPanel is created active, though it
            // stays hidden while RoomCreatePanel is off.
            rooms.FirstPanel = UI("RoomFirstPanel", roomPanel);
            GameObject lPanel = rooms.LOdaPanel = Panel("LOdaPanel", roomPanel, false);
            rooms.LOdaxIF = Field("LOdaxIF", lPanel);
            rooms.LOdayIF = Field("LOdayIF", lPanel);
            rooms.LOdaaIF = Field("LOdaaIF", lPanel);
            rooms.LOdabIF = Field("LOdabIF", lPanel);
            GameObject kPanel = rooms.KareOdaPanel = Panel("KareOdaPanel", roomPanel, false);
            rooms.KOdaxIF = Field("KOdaxIF", kPanel);
            rooms.KOdayIF = Field("KOdayIF", kPanel);
            rooms.warningText = Label("WarningText", roomPanel);
            rooms.areYouSureRoomCreatePanelL = Panel("AreYouSureRoomCreatePanelL", canvas, false);
            rooms.areYouSureRoomCreatePanelK = Panel("AreYouSureRoomCreatePanelK", canvas, false);
            // Both room prefabs come from RoomPrefab, so they share the eight-wall layout and
            // differ only in name.
            rooms.LOdaPrefab = RoomPrefab("LOda");
            rooms.KOdaPrefab = RoomPrefab("KOda");

            // The wall editor, the facing label and the gesture outline.
            WallUIScript wallUI = Make("WallUI", canvas, true, typeof(WallUIScript), typeof(WallInformation)).GetComponent<WallUIScript>();
            // These two panels keep their Animators enabled, unlike those made with AnimatedPanel,
            // which disables its Animator.
            wallUI.leftPanel = UI("WallLeftPanel", wallUI.gameObject, typeof(Animator));
            wallUI.topPanel = UI("WallTopPanel", wallUI.gameObject, typeof(Animator));
            WallInformation wallInformation = wallUI.GetComponent<WallInformation>();
            wallInformation.thickness = Label("WallThicknessText", wallUI.gameObject);
            wallInformation.width = Label("WallWidthText", wallUI.gameObject);
            wallInformation.height = Label("WallHeightText", wallUI.gameObject);
            wallInformation.bitti = UI("WallBittiButton", wallUI.gameObject, typeof(Button)).GetComponent<Button>();
            // RoomLabel gets a plain Transform under the start room, so it sits in the world with
            // the room rather than on the canvas.
            Make("RoomLabel", startRoom, false, typeof(LookAtMe));
            // The template is the four corners of a unit square in order, (0,0), (1,0), (1,1),
            // (0,1), so its PointCount is 4.
            PointCloudGestureTemplate gesture = new PointCloudGestureTemplate { name = "Kare" };
            gesture.points.AddRange(new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) });
            GameObject gestureOutline = Make("GestureOutline", canvas, true, typeof(Animation));
            // The renderer is added after Make so its GestureTemplate can be set on the returned
            // component in the same line.
            gestureOutline.AddComponent<PointCloudGestureRenderer>().GestureTemplate = gesture;

            // The cameras come last, so that the scripts' Update reads the pose of the frame before,
            // the one a player sees.
            GameObject mainCamera = Make("Main Camera", null, false, typeof(Camera), typeof(TBOrbit), typeof(CameraSync));
            mainCamera.tag = "MainCamera";
            // The mono camera has no CameraSync and is not tagged MainCamera, so Camera.main, used
            // by TouchControl and Program's show, is the main camera.
            GameObject monoCamera = Make("MonoCamera", null, false, typeof(Camera), typeof(TBOrbit));
            foreach (GameObject camera in new[] { mainCamera, monoCamera })
            {
                // With a 15 degree pitch, TBOrbit's LateUpdate places the camera 300 units back
                // along its forward from the start room at the origin. Forward is about (0,
                // -0.259, 0.966), so the camera lands near (0, 77.6, -289.8), looking down at the
                // room.
                camera.transform.localRotation = Quaternion.Euler(15, 0, 0);
                camera.GetComponent<TBOrbit>().target = startRoom.transform;
                camera.GetComponent<TBOrbit>().IdealDistance = 300;
            }
            // In AR mode the mono camera's orbit drives the view, and CameraSync copies it to the main camera.
            mainCamera.GetComponent<TBOrbit>().enabled = !Assets.ObteNixConfiguration.ARMode;
            CameraSync cameraSync = mainCamera.GetComponent<CameraSync>();
            cameraSync.touchControlScript = sceneObjects.GetComponent<TouchControl>();
            cameraSync.mainCamera = mainCamera;
            cameraSync.MonoCamera = monoCamera;
            // The scripts get the main camera's TBOrbit even in AR mode, where that component is
            // disabled.
            gui.orbitScript = palette.orbitScript = mainCamera.GetComponent<TBOrbit>();
            gui.monoCamera = monoCamera;
        }
    }
}
