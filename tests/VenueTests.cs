/*
 * Runs the venue end to end through Venue.Open and the stubbed engine, one behaviour per test.
 * Open resets the database node and rebuilds the scenes, but static state such as the Photon
 * rooms, the chat clients, the chat app id and QualitySettings carries over, so tests that need a
 * chat app id set it themselves. The helpers at the top reach posters through the scene rather
 * than through fields.
 */
using Photon.Chat;
using Photon.Pun;
using UnityEngine;
using Xunit;
using static UnityEngine.Object;
using static Venue;

public class VenueTests
{
    static NetworkedPosterHelper Posters => NetworkedPosterHelper.instance;
    /// <summary>
    /// Passes includeInactive so posters are found while the container is hidden; index 0 is p1.
    /// </summary>
    static NetworkedPDFPosterScript Poster(int i) => Posters.posterContainer.GetComponentsInChildren<NetworkedPDFPosterScript>(true)[i];
    static Material Shows(int i) => Poster(i).GetComponent<Renderer>().material;

    [Fact]
    public void AppJoinsTheRoomAndLoadsTheVenue()
    {
        Open();
        // The fireworks helper exists only once the venue is filled, so this checks that the whole
        // connect, join and load chain ran inside Open's frames.
        Assert.NotNull(NetworkedFireworksHelper.instance);
    }

    [Fact]
    public void FireworksFollowTheRoom()
    {
        Open();
        NetworkedFireworksHelper.instance.ShowHideFireworks(true);
        Assert.True(NetworkedFireworksHelper.instance.fireworksToggle.isOn);
        // The rebuild gives a new helper and toggle, but the joined room and its custom properties
        // persist, so the toggle must come back on from that shared state.
        Open();
        Assert.True(NetworkedFireworksHelper.instance.fireworksToggle.isOn);
    }

    [Fact]
    public void CrowdFollowsThePlayerCount()
    {
        Open();
        NetworkedPlayerCounter.instance.AddPlayer();
        // Expects a count of 1 after one AddPlayer, which shows crowd[0] only.
        Assert.True(StaticCrowdManager.instance.crowd[0].activeSelf && !StaticCrowdManager.instance.crowd[1].activeSelf);
    }

    [Fact]
    public void PostersShowAsTheDatabaseSays()
    {
        // p1 gets a file URI to an empty temp file, which the stubbed request reads synchronously;
        // p2 is hidden; p3 has no data. postersShown is absent, so the container starts hidden.
        Open("{'posters':{'p1':{'iURL':'" + new System.Uri(System.IO.Path.GetTempFileName()) + "'},'p2':{'hidden':true}}}");
        Assert.False(Posters.posterContainer.gameObject.activeSelf);
        // Writing the flag and then calling the change handler stands for an admin switching
        // posters on.
        Firebase.Database.FirebaseDatabase.DefaultInstance.GetReference("spaces/venue/postersShown").SetRawJsonValueAsync("true");
        Posters.OnAllPosterShowHideChanged();
        // Gives the poster download coroutine frames to finish.
        Play(1.5f);
        Assert.NotNull(Shows(0).mainTexture);
        // p2 is hidden and so transparent; p3 is visible with no image URL and so stays white.
        Assert.Equal(new[] { Posters.transMaterial, Posters.whiteMat }, new[] { Shows(1), Shows(2) });
    }

    [Fact]
    public void EditedPosterIsWrittenAndFetched()
    {
        Open();
        Posters.EditThisPoster(Poster(1));
        Posters.posterVisibleToggle.isOn = false;
        // Unchecking visibility must mark p2 hidden, write it and read it back, so that Refresh
        // gives it the transparent material.
        Posters.PosterEditDone();
        Assert.Same(Posters.transMaterial, Shows(1));
    }

    [Fact]
    public void OnlyHiddenPostersAreRefreshed()
    {
        Open();
        Poster(0).myPosterData.hidden = true;
        Posters.RefreshAllHiddenPosters();
        // Poster p2 was not refreshed, so its Renderer still holds no material; only p1, now
        // hidden, gets the transparent one.
        Assert.Equal(new[] { Posters.transMaterial, null }, new[] { Shows(0), Shows(1) });
    }

    [Fact]
    public void DanceFloorFollowsTheDatabase()
    {
        Open("{'danceFloorShown':false,'postersShown':true}");
        // Expects the poster toggle to also apply danceFloorShown, here false.
        Posters.OnShowHidePosterToggled();
        Assert.False(GARRANEXDanceFloorScript.instance.danceFloor.activeSelf);
    }

    [Fact]
    public void NamesSwitchHidesAndShowsNames()
    {
        Open();
        FindObjectOfType<NoNamesSwitch>().OnPointerUp(null);
        Assert.Equal((0.0001f, "Hiding names"), (FindObjectOfType<Camera>().layerCullDistances[18], ToastManager.instance.toastText.text));
        AppManager.instance.singlePlayerMode = true;
        // A venue reload in single-player mode must leave no NoNamesSwitch active.
        PhotonNetwork.LoadLevel("Venue");
        Assert.Null(FindObjectOfType<NoNamesSwitch>());
    }

    [Fact]
    public void NoShadowsWhileTheCameraRenders()
    {
        Open();
        // Sent by hand, since the stubbed engine never renders.
        FindObjectOfType<Camera>().gameObject.SendMessage("OnPreRender");
        Assert.Equal(ShadowQuality.Disable, QualitySettings.shadows);
    }

    [Fact]
    public void ObjectClicksAndTooltip()
    {
        Open();
        ObjectClickHelper stage = FindObjectOfType<ObjectClickHelper>();
        string clicks = "";
        stage.onSingleClick.AddListener(() => clicks += "1");
        stage.onDoubleClick.AddListener(() => clicks += "2");
        // The first two mouse-ups are expected to form one double click and the third a single
        // click, and the enter shows the tooltip.
        foreach (string message in new[] { "OnMouseUp", "OnMouseUp", "OnMouseUp", "OnMouseEnter" })
            stage.gameObject.SendMessage(message);
        // 0.4 s of frames lets the pending single click fire.
        Play(.4f);
        Assert.Equal("21The stage", clicks + ToolTipHelper.instance.toolTipText.text);
    }

    [Fact]
    public void ChannelButtonShowsThatChannelsMessages()
    {
        PhotonNetwork.PhotonServerSettings.AppSettings.AppIdChat = "chat";
        Open();
        // A second client in the same process publishes to help; ChatGui's client gets the message
        // on its next Service, in the following frame.
        new ChatClient(null) { UserId = "bob" }.PublishMessage("help", "hi");
        Engine.PlayFrame(.1f);
        // Index 1 is the help button, created after venue's in subscription order.
        FindObjectsOfType<ChannelSelector>()[1].OnPointerClick(null);
        Assert.Equal("bob: hi\n", FindObjectOfType<ChatGui>().CurrentChannelText.text);
    }

    [Fact]
    public void WarningWhileNoChatAppIdIsSet()
    {
        // With no chat app id ConnectUsingSettings returns false, so ChatGui never subscribes and
        // no channel button appears.
        PhotonNetwork.PhotonServerSettings.AppSettings.AppIdChat = null;
        Open();
        Assert.Contains("WARNING", FindObjectOfType<ChatAppIdCheckerUI>().Description.text);
        Assert.Null(FindObjectOfType<ChannelSelector>());
    }

    [Fact]
    public void ChatSettingsComeFromThePunSettings()
    {
        // Expects the chat id and fixed region to carry over while an unset Server stays null.
        ChatAppSettings chat = new Photon.Realtime.AppSettings { AppIdChat = "chat", FixedRegion = "eu" }.GetChatSettings();
        Assert.Equal(("chat", "eu", null), (chat.AppIdChat, chat.FixedRegion, chat.Server));
    }
}
