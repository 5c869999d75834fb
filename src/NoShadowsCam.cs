/*
 * Turns shadows off only while this camera renders, saving the quality setting before and
 * restoring it after.
 */
using UnityEngine;

public class NoShadowsCam : MonoBehaviour
{
    private ShadowQuality _cachedShadowQuality;
    private void OnPreRender()
    {
        _cachedShadowQuality = QualitySettings.shadows;
        QualitySettings.shadows = ShadowQuality.Disable;
    }

    private void OnPostRender()
    {
        QualitySettings.shadows = _cachedShadowQuality;
    }

}
