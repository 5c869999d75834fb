/*
 * Shows one poster from myPosterData. Refresh gives hidden posters the transparent material and
 * visible ones the white material, and for a visible poster with an image URL it downloads the
 * texture into a fresh copy of the white material. Both materials come from
 * NetworkedPosterHelper.instance.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class NetworkedPDFPosterScript : MonoBehaviour
{
    public string posterID;
    public int posterNum;
    /// <summary>
    /// A new poster counts as visible with no image until its data is set.
    /// </summary>
    public Serializables.PosterData myPosterData = new Serializables.PosterData();

    public void Refresh()
    {
        // Stopping a pending download first keeps an older, slower one from overwriting this
        // result.
        StopAllCoroutines();
        GetComponent<Renderer>().material = myPosterData.hidden ? NetworkedPosterHelper.instance.transMaterial : NetworkedPosterHelper.instance.whiteMat;
        if (!myPosterData.hidden && !string.IsNullOrEmpty(myPosterData.iURL))
        {
            StartCoroutine(DownloadImage(myPosterData.iURL));
        }
    }

    IEnumerator DownloadImage(string url)
    {
        UnityWebRequest request = UnityWebRequestTexture.GetTexture(url);
        yield return request.SendWebRequest();
        if (request.result != UnityWebRequest.Result.Success)
        {
            GARRANEXDebug.LogError("Poster image download error " + url);
            yield break;
        }
        // A copy, so the shared white material never carries one poster's texture.
        Material posterMaterial = new Material(NetworkedPosterHelper.instance.whiteMat);
        posterMaterial.mainTexture = DownloadHandlerTexture.GetContent(request);
        GetComponent<Renderer>().material = posterMaterial;
    }
}
