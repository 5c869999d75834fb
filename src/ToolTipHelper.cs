/*
 * Shows tooltip text that HideWithDelay hides half a second later. ShowToolTip cancels a pending
 * hide, so moving onto another target within that half second keeps the tooltip up with the new
 * text.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ToolTipHelper : MonoBehaviour
{
    public static ToolTipHelper instance;
    public Text toolTipText;

    private void Awake()
    {
        instance = this;
    }

    public void ShowToolTip(string message)
    {
        StopAllCoroutines();
        toolTipText.text = message;
        toolTipText.gameObject.SetActive(true);
    }

    public void HideWithDelay()
    {
        StopAllCoroutines();
        StartCoroutine(HideAfterDelay());
    }

    IEnumerator HideAfterDelay()
    {
        yield return new WaitForSecondsRealtime(.5f);
        toolTipText.gameObject.SetActive(false);
    }
}
