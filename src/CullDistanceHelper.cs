/*
 * Copies its 32 per-layer cull distances to the same object's Camera whenever UpdateLayerCullDist
 * runs.
 */
using UnityEngine;

public class CullDistanceHelper : MonoBehaviour
{
    public float[] layerCullDistances = new float[32];

    public void UpdateLayerCullDist()
    {
        GetComponent<Camera>().layerCullDistances = layerCullDistances;
    }
}
