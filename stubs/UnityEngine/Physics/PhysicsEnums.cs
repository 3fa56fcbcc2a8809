// Stand-in for UnityEngine.ForceMode, RigidbodyConstraints and RigidbodyInterpolation: Unity's values.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2,
    }

    [System.Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeRotation = 112,
    }

    /// <summary>
    /// Only Interpolate here, unlike Unity, which also has None (0) and Extrapolate.
    /// </summary>
    public enum RigidbodyInterpolation
    {
        Interpolate = 1,
    }
}
