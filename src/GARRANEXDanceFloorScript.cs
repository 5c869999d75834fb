/*
 * Shows or hides danceFloor from the space's danceFloorShown value, read anew on each
 * ShowHideFromDB call. A missing value arrives as false and hides the floor; a read error is
 * logged and leaves it as it was.
 */
using UnityEngine;

public class GARRANEXDanceFloorScript : MonoBehaviour
{
    public static GARRANEXDanceFloorScript instance;
    public GameObject danceFloor;

    private void Awake()
    {
        instance = this;
    }

    public void ShowHideFromDB()
    {
        Managers.FirebaseManager.Instance.spaceDataManager.GetDanceFloorShown((state) =>
        {
            danceFloor.SetActive(state);
        }, (error) =>
        {
            GARRANEXDebug.LogError("Dance floor data error " + error);
        });
    }
}
