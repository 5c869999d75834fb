/*
 * Chains Photon's callbacks: Start connects, reaching the master joins or creates roomName, and
 * joining the room loads venueSceneName.
 */
using UnityEngine;
using Photon.Pun;

// The first scene's object: joins the room, loads the venue and stays.
public class AppManager : MonoBehaviourPunCallbacks
{
    public static AppManager instance;
    public bool singlePlayerMode = false;
    public string roomName = "venue";
    public string venueSceneName = "Venue";

    private void Awake()
    {
        instance = this;
        // Keeps the object through the venue load, so instance and singlePlayerMode stay reachable
        // there.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        PhotonNetwork.ConnectUsingSettings();
    }

    public override void OnConnectedToMaster()
    {
        PhotonNetwork.JoinOrCreateRoom(roomName, null, null);
    }

    public override void OnJoinedRoom()
    {
        PhotonNetwork.LoadLevel(venueSceneName);
    }
}
