// Stand-in for Unity's Standard Assets image effects (UnityStandardAssets.ImageEffects): camera effects that
// keep their settings and can be switched on and off; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class VignetteAndChromaticAberration : MonoBehaviour
    {
        public float intensity = 0.036f;
        public float chromaticAberration = 0.2f;
    }

    public class BloomOptimized : MonoBehaviour
    {
    }

    public class BlurOptimized : MonoBehaviour
    {
    }
}
