/*
 * Builds rooms from sizes typed into the room-creation panel and checks the room that replaces the
 * one tagged Scene. The checks cover its parent, its position, the camera's orbit target, and the
 * scale and position of each numbered child. Other tests check the input rules, which keep the old
 * room when fields are empty, below 100, or when a and b are not smaller than x and y.
 */
using UnityEngine;
using Xunit;

public class RoomTests
{
    /// <summary>
    /// Each axis is compared to three decimal places, which absorbs float rounding in the computed
    /// transforms.
    /// </summary>
    static void AssertVector(float x, float y, float z, Vector3 actual)
    {
        Assert.Equal(x, actual.x, 3);
        Assert.Equal(y, actual.y, 3);
        Assert.Equal(z, actual.z, 3);
    }

    [Fact]
    public void CreateLRoomBuildsTheRoomFromItsSizes()
    {
        Viewer.Start();
        GameObject oldRoom = GameObject.FindWithTag("Scene");
        // x, y, a and b are typed as 500, 400, 300 and 200.
        Viewer.Run("call ScaleChange.OpenRoomCreatePanel", "call ScaleChange.OpenLOdaPanel",
            "type LOdaxIF 500", "type LOdayIF 400", "type LOdaaIF 300", "type LOdabIF 200", "call ScaleChange.CreateLRoom");

        GameObject room = GameObject.FindWithTag("Scene");
        // Compared with == so that Unity's destroyed-object check applies: the previous room must
        // be destroyed, not merely replaced in the tag lookup.
        Assert.True(oldRoom == null);
        Assert.Equal("LOda(Clone)", room.name);
        Assert.Equal("SceneObjects", room.transform.parent.name);
        AssertVector(17.5f, -12f, 15.6f, room.transform.localPosition);
        // The orbit camera's target must be the new room's first child.
        Assert.Same(room.transform.GetChild(0), Camera.main.GetComponent<TBOrbit>().target);
        Transform t = room.transform;
        // The expected scales equal the typed sizes over 100: 400 gives 4, 300 gives 3, 500 gives
        // 5 and 200 gives 2, while 500-300 and 400-200 both give the 2 of children 6 and 7.
        AssertVector(4, 1, 1, t.GetChild(2).localScale); AssertVector(0, 0, 25, t.GetChild(2).localPosition);
        AssertVector(3, 1, 1, t.GetChild(3).localScale); AssertVector(-20, 0, 10, t.GetChild(3).localPosition);
        AssertVector(5, 1, 1, t.GetChild(4).localScale); AssertVector(20, 0, 0, t.GetChild(4).localPosition);
        AssertVector(2, 1, 1, t.GetChild(5).localScale); AssertVector(-10, 0, -5, t.GetChild(5).localPosition);
        AssertVector(2, 1, 1, t.GetChild(6).localScale); AssertVector(0, 0, -15, t.GetChild(6).localPosition);
        AssertVector(2, 1, 1, t.GetChild(7).localScale); AssertVector(10, 0, -25, t.GetChild(7).localPosition);
        AssertVector(4, 1, 3, t.GetChild(8).localScale); AssertVector(0, -5, 10, t.GetChild(8).localPosition);
        AssertVector(2, 1, 2, t.GetChild(9).localScale); AssertVector(10, -5, -15, t.GetChild(9).localPosition);
        // A successful build clears the size fields.
        Assert.Equal("", Viewer.Get<UnityEngine.UI.InputField>("LOdaxIF").text);
        Assert.False(Viewer.Find("RoomCreatePanel").activeSelf);
        Assert.True(Viewer.Find("RoomFirstPanel").activeSelf);
    }

    [Fact]
    public void CreateKRoomCollapsesTheCutOut()
    {
        Viewer.Start();
        // Only x and y are typed, 600 and 300.
        Viewer.Run("call ScaleChange.OpenRoomCreatePanel", "type KOdaxIF 600", "type KOdayIF 300", "call ScaleChange.CreateKRoom");

        Transform t = GameObject.FindWithTag("Scene").transform;
        AssertVector(3, 1, 1, t.GetChild(2).localScale); AssertVector(0, 0, 30, t.GetChild(2).localPosition);
        AssertVector(6, 1, 1, t.GetChild(3).localScale); AssertVector(-15, 0, 0, t.GetChild(3).localPosition);
        // With no cut-out given, children 6 and 9 get zero width and child 8 spans the full 3 by
        // 6.
        AssertVector(0, 1, 1, t.GetChild(6).localScale);
        AssertVector(3, 1, 6, t.GetChild(8).localScale);
        AssertVector(0, 1, 0, t.GetChild(9).localScale);
    }

    [Fact]
    public void RoomSizesAreChecked()
    {
        Viewer.Start();
        GameObject startRoom = GameObject.FindWithTag("Scene");
        // Only x is filled, so the empty-field check fires first.
        Viewer.Run("call ScaleChange.OpenRoomCreatePanel", "type LOdaxIF 500", "call ScaleChange.CreateLRoom");
        Assert.Equal("Ölçü Alanları Boş Bırakılamaz !", Viewer.TextOf("WarningText"));

        // LOdaxIF still holds 500 from the previous attempt; a is 90, under the 100 minimum.
        Viewer.Run("type LOdayIF 400", "type LOdaaIF 90", "type LOdabIF 200", "call ScaleChange.CreateLRoom");
        Assert.Equal("100cm Altında Değer Girilemez !", Viewer.TextOf("WarningText"));
        // A below-minimum rejection clears the fields, which is why all four are typed again next.
        Assert.Equal("", Viewer.Get<UnityEngine.UI.InputField>("LOdaxIF").text);

        // a=450 is not smaller than y=400, so the proportion check rejects it.
        Viewer.Run("type LOdaxIF 500", "type LOdayIF 400", "type LOdaaIF 450", "type LOdabIF 200", "call ScaleChange.CreateLRoom");
        Assert.Equal("a,b Değerleri x,y Değerlerinden Küçük Olmalıdır !", Viewer.TextOf("WarningText"));
        // After all three rejections, the room from the start is still the one tagged Scene and
        // the panel stays open.
        Assert.Same(startRoom, GameObject.FindWithTag("Scene"));
        Assert.True(Viewer.Find("RoomCreatePanel").activeSelf);
    }
}
