// Stand-in for the Realistic Tank Controller's RTCCamera: orbits behind the tank at a set distance and height, turned by the look axes.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class RTCCamera : MonoBehaviour
{
    public Transform tank;
    public float distance = 10f;
    public float height = 4f;
    public float orbitSpeed = 2f;    // degrees per unit of look input
    public float followSpeed = 5f;   // how fast the camera closes on its place

    private float m_OrbitYaw;

    private void LateUpdate()
    {
        if (tank == null) return;

        m_OrbitYaw += CrossPlatformInputManager.GetAxis("Mouse X") * orbitSpeed;
        Quaternion around = Quaternion.Euler(0f, tank.eulerAngles.y + m_OrbitYaw, 0f);
        Vector3 wanted = tank.position - around * Vector3.forward * distance + Vector3.up * height;

        transform.position = Vector3.Lerp(transform.position, wanted, Mathf.Clamp01(followSpeed * Time.deltaTime));
        transform.LookAt(tank.position + Vector3.up * (height * 0.5f));
    }
}
