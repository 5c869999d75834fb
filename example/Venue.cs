/*
 * Builds every scene in code. The static constructor hooks Fill to sceneLoaded, so each LoadScene,
 * including the venue load that AppManager triggers, ends in Fill for that scene's name. Open
 * resets the database node, drops the kept AppManager and loads "Start", where Fill adds a fresh
 * AppManager. The frames Play then runs call that AppManager's Start, which connects, joins the
 * room and loads the venue. Fill then creates the venue's objects and wires the fields their
 * scripts read.
 */
using Photon.Pun;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host: scenes are not written, so the first one gets AppManager and the venue every script.
public static class Venue
{
    /// <summary>
    /// Runs before Venue is first used, so Fill is subscribed before Open's first LoadScene.
    /// </summary>
    static Venue()
    {
        SceneManager.sceneLoaded += Fill;
    }

    // Starts the app anew, with the space's data that an admin set in the database.
    public static void Open(string spaceData = "{}")
    {
        // Replaces the whole spaces/venue node, so data from an earlier Open does not carry over;
        // the default leaves an empty object.
        Firebase.Database.FirebaseDatabase.DefaultInstance.GetReference("spaces/venue").SetRawJsonValueAsync(spaceData);
        // The old AppManager is kept across loads; left alive, it would also get the connection
        // callbacks and load the venue again.
        if (AppManager.instance != null) Object.Destroy(AppManager.instance.gameObject);
        SceneManager.LoadScene("Start");
        // The first of the two frames starts AppManager and so fills the venue; the second runs
        // the venue scripts' Start.
        Play(.1f);
    }

    public static void Play(float seconds)
    {
        // Steps 0.05 s frames while the summed time is below seconds, so .1 gives two frames and 2
        // gives about forty.
        for (float t = 0; t < seconds; t += .05f) Engine.PlayFrame(.05f);
    }

    static GameObject New(Component parent = null)
    {
        GameObject gameObject = new("");
        // With no parent the object is a scene root, which the next LoadScene destroys.
        gameObject.transform.SetParent(parent?.transform);
        return gameObject;
    }

    static T Add<T>(Component parent = null) where T : Component, new() => New(parent).AddComponent<T>();

    static void Fill(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "Start")
        {
            Add<AppManager>();
            return;
        }
        // Added first so the names switch's CullDistanceHelper lives on the camera's object, where
        // its GetComponent<Camera> finds it.
        Camera camera = Add<Camera>();
        camera.gameObject.AddComponent<NoShadowsCam>();
        Add<ToastManager>().toastText = Add<Text>();
        Add<ToolTipHelper>().toolTipText = Add<Text>();
        NoNamesSwitch namesSwitch = Add<NoNamesSwitch>();
        namesSwitch.mutedIcon = New();
        namesSwitch.activeIcon = New();
        namesSwitch.thisCullDistHelper = camera.gameObject.AddComponent<CullDistanceHelper>();
        Add<NetworkedPlayerCounter>().gameObject.AddComponent<StaticCrowdManager>().crowd = new[] { New(), New(), New() };

        Add<Managers.FirebaseManager>();
        NetworkedFireworksHelper fireworks = Add<NetworkedFireworksHelper>();
        fireworks.fireworksContainer = New();
        fireworks.fireworksToggle = Add<Toggle>();
        // PhotonView.RPC reaches only components on its own object, so the poster helper shares
        // that object.
        NetworkedPosterHelper posters = Add<PhotonView>().gameObject.AddComponent<NetworkedPosterHelper>();
        posters.transMaterial = new Material("Transparent");
        posters.whiteMat = new Material("White");
        posters.posterContainer = New().transform;
        for (int i = 1; i <= 3; i++)
        {
            // Each poster needs a Renderer on its object for Refresh; ids run p1 to p3 in the
            // order they sit under the container.
            NetworkedPDFPosterScript poster = Add<Renderer>(posters.posterContainer).gameObject.AddComponent<NetworkedPDFPosterScript>();
            poster.posterID = "p" + i;
            poster.posterNum = i;
        }
        posters.posterEditCanvas = New();
        posters.posterVisibleToggle = Add<Toggle>();
        posters.imageURLIF = Add<TMP_InputField>();
        posters.pdfURLIF = Add<TMP_InputField>();
        posters.externalURLIF = Add<TMP_InputField>();
        posters.editPanelTitle = Add<TextMeshProUGUI>();
        Add<GARRANEXDanceFloorScript>().danceFloor = New();

        Add<ObjectClickHelper>().message = "The stage";
        ChatGui chat = Add<ChatGui>();
        chat.ChannelsToJoinOnConnect = new[] { "venue", "help" };
        chat.ChannelList = New().transform;
        chat.CurrentChannelText = Add<Text>();
        Add<ChatAppIdCheckerUI>().Description = Add<Text>();
    }
}
