// Stand-in for UnityStandardAssets.ImageEffects DepthOfFieldDeprecated, ScreenSpaceAmbientOcclusion and BloomOptimized: camera effects that are only switched on and off.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    [RequireComponent(typeof(Camera))]
    public class DepthOfFieldDeprecated : MonoBehaviour
    {
    }

    [RequireComponent(typeof(Camera))]
    public class ScreenSpaceAmbientOcclusion : MonoBehaviour
    {
    }

    [RequireComponent(typeof(Camera))]
    public class BloomOptimized : MonoBehaviour
    {
    }
}
