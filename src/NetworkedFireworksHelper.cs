/*
 * Keeps a fireworks display in step across a room through a room custom property stored under
 * "fw". Start applies any value already in the room, OnRoomPropertiesUpdate applies changes sent
 * by any client, and ShowHideFireworks writes a new value. ShowHideFireworks does not touch the
 * container or toggle itself; they change only through OnRoomPropertiesUpdate.
 */
using System.Collections;
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine.UI;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class NetworkedFireworksHelper : MonoBehaviourPunCallbacks
{
    public static NetworkedFireworksHelper instance;
    public GameObject fireworksContainer;
    private bool showingFireworks = false;

    private const string fireworksFlagname = "fw";

    [Header("UI")]
    public Toggle fireworksToggle;

    void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        instance = null;
        fireworksContainer = null;
    }

    void Start()
    {
        if (PhotonNetwork.CurrentRoom.CustomProperties.ContainsKey(fireworksFlagname))
        {
            showingFireworks = (bool)PhotonNetwork.CurrentRoom.CustomProperties[fireworksFlagname];
        }

        fireworksContainer.SetActive(showingFireworks);
        // Setting the toggle without notify keeps its listeners from running when the state comes
        // from the room.
        fireworksToggle.SetIsOnWithoutNotify(showingFireworks);
    }

    /// <summary>
    /// Reused buffer for outgoing property sets, cleared before each use.
    /// </summary>
    Hashtable hash = new Hashtable();



    public override void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
    {
        if (propertiesThatChanged.ContainsKey(fireworksFlagname))
        {
            showingFireworks = (bool)propertiesThatChanged[fireworksFlagname];
        }

        fireworksContainer.SetActive(showingFireworks);
        fireworksToggle.SetIsOnWithoutNotify(showingFireworks);

    }

    public void ShowHideFireworks (bool state)
    {
        hash.Clear();
        hash.Add(fireworksFlagname, state);
        PhotonNetwork.CurrentRoom.SetCustomProperties(hash);
    }

}
