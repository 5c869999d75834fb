/*
 * Runs every frame, in the editor too, checking the server settings for a chat AppId; Description
 * shows a red warning while it is null or empty and is cleared otherwise.
 */
using ExitGames.Client.Photon;
using Photon.Pun;

[UnityEngine.ExecuteInEditMode]
public class ChatAppIdCheckerUI : UnityEngine.MonoBehaviour
{
    public UnityEngine.UI.Text Description;

    public void Update()
    {
        if (string.IsNullOrEmpty(PhotonNetwork.PhotonServerSettings.AppSettings.AppIdChat))
        {
            if (this.Description != null)
            {
                this.Description.text = "<Color=Red>WARNING:</Color>\nPlease setup a Chat AppId in the PhotonServerSettings file.";
            }
        }
        else if (this.Description != null)
        {
            this.Description.text = string.Empty;
        }
    }
}
