// Stand-in for UnityEngine.Camera and Screen: a perspective camera computed from its own transform, fieldOfView and the fixed screen size.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] float m_FieldOfView = 60f;

        // The newest enabled one tagged MainCamera, as Unity's tag lookup finds the latest first (a spawned player's camera
        // before the scene camera it replaces, which goes only at the end of the frame).
        public static Camera main
        {
            get { return Host.Live<Camera>().LastOrDefault(c => c.enabled && c.gameObject.CompareTag("MainCamera")); }
        }

        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }

        float aspect { get { return (float)Screen.width / Screen.height; } }

        // Viewport (0..1, 0..1) at distance z in front of the camera.
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return transform.position + ViewportDirection(position.x, position.y) * position.z;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 dir = ViewportDirection(position.x / Screen.width, position.y / Screen.height);
            return new Ray(transform.position, dir.normalized);
        }

        // Direction whose component along forward is 1, through the given viewport point.
        Vector3 ViewportDirection(float vx, float vy)
        {
            float halfHeight = Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
            float halfWidth = halfHeight * aspect;
            return transform.forward
                + transform.right * ((vx - 0.5f) * 2f * halfWidth)
                + transform.up * ((vy - 0.5f) * 2f * halfHeight);
        }

        public string Describe()
        {
            return "Camera " + name + (enabled ? "" : " (disabled)") + " fov " + m_FieldOfView + " at " + transform.position + " looking " + transform.forward;
        }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }
}
