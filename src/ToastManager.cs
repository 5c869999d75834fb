/*
 * Shows a message in toastText for three seconds of time; a new toast cancels the previous hide,
 * so the latest message always gets its full three seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ToastManager : MonoBehaviour
{
    public static ToastManager instance;
    public Text toastText;

    private void Awake()
    {
        instance = this;
    }

    public void showToast(string message)
    {
        StopAllCoroutines();
        toastText.text = message;
        toastText.gameObject.SetActive(true);
        StartCoroutine(HideLater());
    }

    IEnumerator HideLater()
    {
        yield return new WaitForSecondsRealtime(3f);
        toastText.gameObject.SetActive(false);
    }
}
