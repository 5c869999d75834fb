/*
 * Manages the posters under one container, loading their data from the database and keeping
 * clients in step through RPCs. Start gathers the poster scripts, and SetupAllPosters checks
 * whether posters are shown before downloading all poster data. EditThisPoster fills the edit
 * panel and PosterEditDone writes it back; after a successful database write an RPC makes every
 * client download that one poster again. posterList is the shared state that matches downloaded
 * data to posters by posterID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;
using Newtonsoft.Json;
using TMPro;
using UnityEngine.UI;
using System.Linq;
using Managers;

public class NetworkedPosterHelper : MonoBehaviourPunCallbacks
{
    public static NetworkedPosterHelper instance;

    public Transform posterContainer; // show hide everything
    /// <summary>
    /// Last result of FetchAllPosters keyed by posterID, or an empty dictionary when that download
    /// returned null.
    /// </summary>
    public Dictionary<string, Serializables.PosterData> fetchedPosters;
    public Material transMaterial;
    public Material standMat;
    public Material whiteMat;

    /// <summary>
    /// The poster the edit panel is showing; PosterEditDone does nothing while it is null.
    /// </summary>
    private NetworkedPDFPosterScript editingThisPoster; // set this on button press

    public GameObject posterEditCanvas;
    public Toggle posterVisibleToggle;
    public TMP_InputField imageURLIF;
    public TMP_InputField pdfURLIF;
    public TMP_InputField externalURLIF;
    public TextMeshProUGUI editPanelTitle;

    private List<NetworkedPDFPosterScript> posterList = new List<NetworkedPDFPosterScript>();

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        instance = null;
        transMaterial = null;
        posterContainer = null;
        fetchedPosters = null;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Passing true includes posters on inactive objects, so hidden posters are still found and
        // can be filled later.
        posterList = posterContainer.GetComponentsInChildren<NetworkedPDFPosterScript>(true).ToList();
        posterEditCanvas.SetActive(false);
        // With no posters there is nothing to fill, so no database query is made.
        if (posterList == null || posterList.Count == 0)
        {
            return;
        }

        // populate hidden posters
        SetupAllPosters();
    }

    // UI for overall poster settings
    public void OnShowHidePosterToggled()
    {
        // The call carries no arguments, only the request to act, and it runs on every client
        // including this one.
        photonView.RPC("ShowHideDanceRPC", RpcTarget.All);
    }

    [PunRPC]
    public void ShowHideDanceRPC()
    {
        GARRANEXDanceFloorScript.instance.ShowHideFromDB();
    }

    // UI for Poster settings
    public void OnAllPosterShowHideChanged()
    {
        // Every client, the sender included, reruns SetupAllPosters and so queries the database
        // itself.
        photonView.RPC("PosterShowHideChangeRPC", RpcTarget.All);
    }

    public void OnThisPosterChanged(string posterID)
    {
        // The posterID is the only argument; each client downloads that poster's data when the
        // call arrives.
        photonView.RPC("UpdateThisPosterRPC", RpcTarget.All, new object[] { posterID });
    }

    #region PosterNetworking

    [PunRPC]
    private void PosterShowHideChangeRPC()
    {
        Debug.Log("poster shjow hid change");
        SetupAllPosters();
    }

    [PunRPC]
    private void UpdateThisPosterRPC(string posterID)
    {
        SetupThisPoster(posterID);
    }

    // This downloads the data from DB per poster
    private void SetupThisPoster(string posterID)
    {
        FetchThisPoster(posterID);
    }

    public void RefreshAllHiddenPosters()
    {
        for (int i = 0; i < posterList.Count; i++)
        {
            if (posterList[i].myPosterData.hidden)
            {
                posterList[i].Refresh();
            }
        }
    }

    public void SetupAllPosters()
    {
        // The callback gets whether posters are shown: true makes the container active and
        // downloads all poster data, false deactivates it and downloads nothing.
        Managers.FirebaseManager.Instance.spaceDataManager.GetPostersShown((state) =>
        {
            if (state)
            {
                posterContainer.gameObject.SetActive(true);
                FetchAllPosters();
            }
            else
            {
                posterContainer.gameObject.SetActive(false);
            }
        }, (error) =>
        {
            Debug.Log("Space data error: " + error);
        });
    }
    #endregion

    public void EditThisPoster(NetworkedPDFPosterScript thisPosterScript)
    {
        editingThisPoster = thisPosterScript;
        // The toggle means visible, the inverse of the stored hidden flag, and the panel is filled
        // without firing change events.
        posterVisibleToggle.SetIsOnWithoutNotify(!thisPosterScript.myPosterData.hidden);
        imageURLIF.SetTextWithoutNotify(thisPosterScript.myPosterData.iURL);
        pdfURLIF.SetTextWithoutNotify(thisPosterScript.myPosterData.pdfURL);
        externalURLIF.SetTextWithoutNotify(thisPosterScript.myPosterData.extURL);
        editPanelTitle.text = "Poster " + thisPosterScript.posterNum;

        posterEditCanvas.SetActive(true);

    }

    public void PosterEditDone()
    {
        if (editingThisPoster == null)
        {
            return;
        }

        // copy over data
        editingThisPoster.myPosterData.iURL = imageURLIF.text;
        // These fields are written into the poster's own data before the database write, so this
        // client keeps them even if that write fails.
        editingThisPoster.myPosterData.pdfURL = pdfURLIF.text;
        editingThisPoster.myPosterData.extURL = externalURLIF.text;
        editingThisPoster.myPosterData.hidden = !posterVisibleToggle.isOn;

        SetPosterDataOnDB(editingThisPoster.posterID, editingThisPoster.myPosterData);

        posterEditCanvas.SetActive(false);
    }


    public void FetchThisPoster(string posterID)
    {
        // A null result is logged and dropped; otherwise every poster with a matching posterID
        // takes the data and refreshes, so duplicate IDs all receive it.
        Managers.FirebaseManager.Instance.spaceDataManager.DownloadThisPosterData(posterID, (p) =>
        {
            if (p == null)
            {
                GARRANEXDebug.Log("GOT NULL POSTER DATA");
                return;
            }
            // put image or whatever
            for (int i = 0; i < posterList.Count; i++)
            {
                if (posterList[i].posterID == posterID)
                {
                    posterList[i].myPosterData = p;
                    posterList[i].Refresh();
                }
            }
        }, (error) =>
        {
            GARRANEXDebug.LogError("Poster data download error " + error);
        });
    }

    public void FetchAllPosters()
    {
        Managers.FirebaseManager.Instance.spaceDataManager.DownloadAllPosterData((posters) =>
        {
            fetchedPosters = posters;

            // An empty dictionary in place of null lets UpdateAllPosters run its ContainsKey
            // checks, refreshing each poster with the data it already had.
            if (fetchedPosters == null)
            {
                fetchedPosters = new Dictionary<string, Serializables.PosterData>();
            }

            // show
            StartCoroutine(UpdateAllPosters());

        }, (error) =>
        {
            GARRANEXDebug.LogError("Poster all download error " + error);
        });
    }

    /// <summary>
    /// Swaps in downloaded data where the posterID has an entry and refreshes every poster either
    /// way, half a second of unscaled time apart; with ten posters the last refresh comes about 4.5
    /// seconds after the first.
    /// </summary>
    IEnumerator UpdateAllPosters()
    {
        for (int i = 0; i < posterList.Count; i++)
        {
            if (fetchedPosters.ContainsKey(posterList[i].posterID))
            {
                posterList[i].myPosterData = fetchedPosters[posterList[i].posterID];
            }
            posterList[i].Refresh();
            yield return new WaitForSecondsRealtime(.5f);
        }
    }


    public void SetPosterDataOnDB(string id, Serializables.PosterData data)
    {
        // The change is broadcast only on success, so clients download the poster after the
        // database holds the new data; failures are only logged.
        Managers.FirebaseManager.Instance.spaceDataManager.SetThisPosterData(id, data,
            () =>
        {
            OnThisPosterChanged(id);
        }, (error) =>
        {
            GARRANEXDebug.LogError("Failed to set poster data " + error);
        });
    }

}
