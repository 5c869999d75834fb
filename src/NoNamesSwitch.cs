/*
 * A button that hides or shows name labels by changing the cull distance of the "SuperSmall" layer
 * through a CullDistanceHelper, swapping two icons to match. Start looks up that layer and shows
 * names without a toast, and each pointer release flips the state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Unity.RemoteConfig;


public class NoNamesSwitch : MonoBehaviour, IPointerUpHandler
{
    public GameObject mutedIcon;
    public GameObject activeIcon;
    private int layerNum = 18;
    private bool isMuted = false;
    public CullDistanceHelper thisCullDistHelper;
    private void Awake()
    {
        // In single-player mode, forced by remote config or set on the app, the switch removes its
        // own object.
        if (ConfigManager.appConfig.GetBool("forceSinglePlayer", false) || AppManager.instance.singlePlayerMode)
        {
            GameObject.Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        layerNum = LayerMask.NameToLayer("SuperSmall");
        Unmute(true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!isMuted)
        {
            Mute();
        } else
        {
            Unmute();
        }
    }

    private void Mute()
    {
        isMuted = true;
        // A cull distance this small hides that layer at nearly any distance; Unmute restores 100.
        thisCullDistHelper.layerCullDistances[layerNum] = 0.0001f;
        thisCullDistHelper.UpdateLayerCullDist();
        ToastManager.instance.showToast("Hiding names");
        mutedIcon.SetActive(true);
        activeIcon.SetActive(false);
    }

    private void Unmute(bool silent = false)
    {
        isMuted = false;
        thisCullDistHelper.layerCullDistances[layerNum] = 100f;
        thisCullDistHelper.UpdateLayerCullDist();
        if (!silent)
        {
            ToastManager.instance.showToast("Showing names");
        }
        mutedIcon.SetActive(false);
        activeIcon.SetActive(true);
    }
}
