/*
 * Holds a scene-wide player count reached through the static instance; each add or remove changes
 * it by one and asks the crowd manager to update from the new count.
 */
using UnityEngine;

public class NetworkedPlayerCounter : MonoBehaviour
{
    public static NetworkedPlayerCounter instance;

    [HideInInspector]
    public int count = 0;
    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        instance = null;
    }

    public void AddPlayer()
    {
        count += 1;
        StaticCrowdManager.instance.UpdateCrowdFromPlayerCount();
    }

    public void RemovePlayer()
    {
        count -= 1;
        StaticCrowdManager.instance.UpdateCrowdFromPlayerCount();
    }
}
