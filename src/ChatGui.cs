/*
 * Connects a Photon Chat client with settings that GetChatSettings builds from PUN's app settings,
 * subscribes to ChannelsToJoinOnConnect once connected, and adds one ChannelSelector button per
 * subscribed channel under ChannelList. Chat callbacks arrive only while Service runs, which
 * happens every Update. ShowChannel makes a channel the selected one and prints its whole history;
 * an incoming message redraws the text only when it is for the selected channel.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon.Chat;
using Photon.Pun;

public class ChatGui : MonoBehaviour, IChatClientListener
{
    public string[] ChannelsToJoinOnConnect;
    public Transform ChannelList;
    public Text CurrentChannelText;
    private ChatClient chatClient;
    private string selectedChannelName;

    void Start()
    {
        chatClient = new ChatClient(this);
        chatClient.ConnectUsingSettings(PhotonNetwork.PhotonServerSettings.AppSettings.GetChatSettings());
    }

    void Update()
    {
        chatClient.Service();
    }

    public void OnConnected()
    {
        chatClient.Subscribe(ChannelsToJoinOnConnect);
    }

    public void OnSubscribed(string[] channels, bool[] results)
    {
        foreach (string channel in channels)
        {
            GameObject button = new GameObject(channel);
            button.transform.SetParent(ChannelList);
            button.AddComponent<Text>();
            button.AddComponent<ChannelSelector>().SetChannel(channel);
        }
    }

    public void OnGetMessages(string channelName, string[] senders, object[] messages)
    {
        if (channelName == selectedChannelName)
        {
            ShowChannel(channelName);
        }
    }

    public void ShowChannel(string channelName)
    {
        // An unknown channel name leaves both the selection and the text unchanged.
        if (chatClient.TryGetChannel(channelName, out ChatChannel channel))
        {
            selectedChannelName = channelName;
            CurrentChannelText.text = channel.ToStringMessages();
        }
    }
}
