/*
 * Runs one session: sets the chat app id and the space data, switches fireworks on, clicks the
 * names switch, plays two seconds, then prints the room, toast and poster state.
 */
using System;
using Photon.Pun;

// What an admin sets, then two clicks.
PhotonNetwork.PhotonServerSettings.AppSettings.AppIdChat = "example";
Venue.Open("{'postersShown':true}");
NetworkedFireworksHelper.instance.ShowHideFireworks(true);
UnityEngine.Object.FindObjectOfType<NoNamesSwitch>().OnPointerUp(null);
Venue.Play(2);
Console.WriteLine($"Fireworks: {PhotonNetwork.CurrentRoom.CustomProperties["fw"]}; toast: {ToastManager.instance.toastText.text}; "
    + $"posters shown: {NetworkedPosterHelper.instance.posterContainer.gameObject.activeSelf}");
