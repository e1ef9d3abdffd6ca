/*
 * Checks the start sequence on a stepped clock: the splash level, the move to the viewer level,
 * the stored login flag, and the whichVIP value taken from the server or kept in player prefs. It
 * then checks the exit, help and log-out paths.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheSplashThenTheViewer()
    {
        // Host.Start is called directly here, so the download location that Viewer.Start would set
        // is set first.
        Assets.ObteNixConfiguration.DOWNLOAD_LOCATION = Viewer.Address;
        Host.Start(Viewer.NewData(), 0);
        // At 1.9 seconds the splash level is still loaded; by 2.4 seconds the viewer level has
        // replaced it.
        Host.Wait(1.9f);
        Assert.Equal(0, Application.loadedLevel);
        Assert.NotNull(GameObject.Find("SplashScreen"));

        Host.Wait(0.5f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Null(GameObject.Find("SplashScreen"));
        Assert.Null(GameObject.Find("PleaseWait"));
        Assert.Equal(1, PlayerPrefs.GetInt("girisYaptimMi"));
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        // The server's value reaches both the component and the player prefs.
        Assert.Equal(2, Viewer.Scripts.GetComponent<CatalogActivationSystem>().whichVIP);
        Assert.Equal(2, PlayerPrefs.GetInt("whichVIP"));
        Assert.True(Viewer.Find("FirstStartPanel").activeSelf);
        Assert.True(Viewer.Find("TurnOffControlsPanel").activeSelf);
        Assert.False(Viewer.Find("FirstPanelCloseButton").activeSelf);
        // No exception may be logged during the whole start.
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void WithoutTheServerTheViewerStartsAndKeepsTheStoredVip()
    {
        string data = Viewer.NewData();
        // The first start, with the server running, stores whichVIP in this data folder's prefs.
        Viewer.Start(data);
        // The second start reuses the same data folder but reaches no server.
        Viewer.WithoutServer(() => Viewer.Start(data));

        Assert.Equal(1, Application.loadedLevel);
        // Without the server the component stays at 0, while the stored pref keeps the 2 from the
        // first start.
        Assert.Equal(0, Viewer.Scripts.GetComponent<CatalogActivationSystem>().whichVIP);
        Assert.Equal(2, PlayerPrefs.GetInt("whichVIP"));
        Assert.True(Viewer.Find("FirstStartPanel").activeSelf);
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void LeavingQuitsOrLogsOut()
    {
        Viewer.Start();
        Viewer.Run("call GUIScript.CloseApplication");
        Assert.True(Viewer.Find("AreYouSureToExitPanel").activeSelf);
        Viewer.Run("call GUIScript.NoToQuitApplication");
        Assert.False(Viewer.Find("AreYouSureToExitPanel").activeSelf);
        Viewer.Run("call GUIScript.OpenHowToUsePanel");
        Assert.True(Viewer.Find("HowToUsePanel").activeSelf);
        Viewer.Run("call GUIScript.CloseHowToUsePanel");
        Assert.False(Viewer.Find("HowToUsePanel").activeSelf);

        // Logging out returns to the splash level and resets the flag; after 2.5 seconds the start
        // sequence has run again and set it back.
        Viewer.Run("call GUIScript.LogMeOut");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(0, PlayerPrefs.GetInt("girisYaptimMi"));
        Host.Wait(2.5f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("girisYaptimMi"));

        Viewer.Run("call GUIScript.YesToQuitApplication");
        // Quitting is recorded by the host and printed to the output.
        Assert.True(Host.QuitRequested);
        Assert.Contains("Application.Quit", Viewer.Output);
    }
}
