// Stand-in for Unity Standard Assets' aeroplane scripts: the older ItemsFunctions only switches them on and off.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Aeroplane
{
    public class AeroplaneController : MonoBehaviour { }
    public class AeroplaneControlSurfaceAnimator : MonoBehaviour { }
    public class AeroplaneAudio : MonoBehaviour { }
    public class AeroplaneUserControl2Axis : MonoBehaviour { }
}
