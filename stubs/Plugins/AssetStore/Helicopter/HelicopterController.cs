// Stand-in for the helicopter asset's HelicopterController: engine force lifts the Rigidbody; the axes and the HUD's vehicle buttons fly and turn it.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class HelicopterController : MonoBehaviour
{
    public AudioSource HelicopterSound;
    public Rigidbody HelicopterModel;

    public float MaxEngineForce = 20f;     // upward acceleration at full engine, m/s^2
    public float EngineChangeSpeed = 8f;   // engine force change per second while climbing or sinking
    public float ForwardSpeed = 15f;       // m/s at full forward input
    public float ForwardAcceleration = 5f;
    public float TurnSpeed = 60f;          // degrees per second at full turn input

    public float _engineForce;

    public float EngineForce
    {
        get { return _engineForce; }
        set
        {
            _engineForce = Mathf.Clamp(value, 0f, MaxEngineForce);
            if (HelicopterSound != null)
            {
                HelicopterSound.pitch = Mathf.Clamp(_engineForce / (MaxEngineForce * 0.5f), 0f, 1.2f);
            }
        }
    }

    private void Start()
    {
        if (HelicopterModel == null) HelicopterModel = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        // Jump climbs, the left shift key sinks; the engine holds its force in between.
        float lift = (CrossPlatformInputManager.GetButton("Jump") ? 1f : 0f) - (Input.GetKey(KeyCode.LeftShift) ? 1f : 0f);
        EngineForce = _engineForce + lift * EngineChangeSpeed * Time.deltaTime;

        if (HelicopterSound != null)
        {
            if (_engineForce > 0f && !HelicopterSound.isPlaying) HelicopterSound.Play();
            if (_engineForce <= 0f && HelicopterSound.isPlaying) HelicopterSound.Stop();
        }

        if (HelicopterModel == null || HelicopterModel.isKinematic || _engineForce <= 0f) return;
        float dt = Time.deltaTime;

        float forward = CrossPlatformInputManager.GetAxis("Vertical");
        float turn = CrossPlatformInputManager.GetAxis("Horizontal");
        if (PlayerCanvas.Instance != null)
        {
            forward = Mathf.Clamp(forward + PlayerCanvas.Instance.y, -1f, 1f);
            turn = Mathf.Clamp(turn + PlayerCanvas.Instance.x, -1f, 1f);
        }

        transform.Rotate(0f, turn * TurnSpeed * dt, 0f, Space.World);

        Vector3 flatForward = Vector3.Scale(transform.forward, new Vector3(1f, 0f, 1f)).normalized;
        Vector3 velocity = HelicopterModel.velocity;
        Vector3 horizontal = Vector3.MoveTowards(new Vector3(velocity.x, 0f, velocity.z), flatForward * forward * ForwardSpeed, ForwardAcceleration * dt);
        float vertical = velocity.y + _engineForce * dt;
        HelicopterModel.velocity = new Vector3(horizontal.x, vertical, horizontal.z);
    }
}
