// Stand-in for Unity's standard-assets image effect (not its code): nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour
    {
    }
}
