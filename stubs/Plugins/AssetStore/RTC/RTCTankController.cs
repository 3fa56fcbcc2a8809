// Stand-in for the Realistic Tank Controller's RTCTankController: drives the tank's Rigidbody plainly from the axes and the HUD's vehicle buttons.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class RTCTankController : MonoBehaviour
{
    public float maxSpeed = 10f;        // m/s forward, half of it in reverse
    public float acceleration = 4f;     // m/s per second
    public float brakeDeceleration = 8f;
    public float turnSpeed = 40f;       // degrees per second at full steer

    [HideInInspector] public float gasInput;
    [HideInInspector] public float steerInput;

    private Rigidbody m_Rigidbody;

    public void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
    }

    private void Update()
    {
        gasInput = CrossPlatformInputManager.GetAxis("Vertical");
        steerInput = CrossPlatformInputManager.GetAxis("Horizontal");
        if (PlayerCanvas.Instance != null)
        {
            gasInput += PlayerCanvas.Instance.y;
            steerInput += PlayerCanvas.Instance.x;
        }
        gasInput = Mathf.Clamp(gasInput, -1f, 1f);
        steerInput = Mathf.Clamp(steerInput, -1f, 1f);
    }

    private void FixedUpdate()
    {
        if (m_Rigidbody == null || m_Rigidbody.isKinematic) return;
        float dt = Time.deltaTime;

        float forwardSpeed = Vector3.Dot(m_Rigidbody.velocity, transform.forward);
        float target = gasInput >= 0f ? gasInput * maxSpeed : gasInput * maxSpeed * 0.5f;
        bool braking = gasInput == 0f || Mathf.Sign(target) != Mathf.Sign(forwardSpeed);
        forwardSpeed = Mathf.MoveTowards(forwardSpeed, target, (braking ? brakeDeceleration : acceleration) * dt);

        // Tracks turn on the spot too; steering flips when reversing, as on a car.
        float turn = steerInput * turnSpeed * dt * (forwardSpeed < -0.1f ? -1f : 1f);
        transform.Rotate(0f, turn, 0f, Space.World);

        Vector3 velocity = transform.forward * forwardSpeed;
        velocity.y = m_Rigidbody.velocity.y;
        m_Rigidbody.velocity = velocity;
    }
}
