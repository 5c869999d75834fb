/*
 * Tells single from double clicks on this object: a release opens a 0.3-second window, a second
 * release inside it fires onDoubleClick, and Update fires onSingleClick once the window runs out.
 * Hovering shows message as a tooltip when it is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ObjectClickHelper : MonoBehaviour
{
    float threshold = .3f;
    [Header("Message to show")]
    public string message = "";

    public UnityEvent onSingleClick;
    public UnityEvent onDoubleClick;
    bool checkDoubleClick = false;
    float doubleClickStart = 0f;
    float elapsed = 0f;
    private void OnMouseEnter()
    {
        if (message != "" && message != null)
        {
            ToolTipHelper.instance.ShowToolTip(message);
        }
    }

    private void OnMouseExit()
    {
        ToolTipHelper.instance.HideWithDelay();
    }

    // Update is called once per frame
    void Update()
    {
        if (checkDoubleClick)
        {
            elapsed += Time.deltaTime;
            if (elapsed > threshold)
            {
                checkDoubleClick = false;
                if (onSingleClick != null)
                {
                    onSingleClick.Invoke();
                }
            }
        }
    }
    private void OnMouseUp()
    {

        // Releases at 2.0 s and 2.2 s differ by 0.2, under 0.3, so the double event fires and the
        // pending single is cancelled.
        if (Time.time - doubleClickStart < threshold)
        {
            onDoubleClick.Invoke();
            // With -1 stored, a third quick release opens a new window instead of counting as
            // another double.
            doubleClickStart = -1f;
            checkDoubleClick = false;
        } else
        {
            elapsed = 0f;
            doubleClickStart = Time.time;
            checkDoubleClick = true;
        }
        
    }



}
