/*
 * A clickable UI item that holds a channel name, shows it in its child Text, and asks the scene's
 * ChatGui to show that channel when clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class ChannelSelector : MonoBehaviour, IPointerClickHandler
{
    public string Channel;

    public void SetChannel(string channel)
    {
        this.Channel = channel;
        this.GetComponentInChildren<UnityEngine.UI.Text>().text = this.Channel;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        UnityEngine.Object.FindObjectOfType<ChatGui>().ShowChannel(this.Channel);
    }
}
