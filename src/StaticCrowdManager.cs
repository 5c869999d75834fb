/*
 * Shows the first count crowd members and hides the rest; with
 * NetworkedPlayerCounter.instance.count at 1 and three members, only crowd[0] shows.
 */
using UnityEngine;

public class StaticCrowdManager : MonoBehaviour
{
    public static StaticCrowdManager instance;
    public GameObject[] crowd;

    private void Awake()
    {
        instance = this;
    }

    public void UpdateCrowdFromPlayerCount()
    {
        for (int i = 0; i < crowd.Length; i++)
        {
            crowd[i].SetActive(i < NetworkedPlayerCounter.instance.count);
        }
    }
}
