// Stand-in for UnityStandardAssets.Vehicles.Car.CarUserControl: feeds the cross-platform axes (and the HUD's car buttons) to CarController.Move.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Vehicles.Car
{
    [RequireComponent(typeof(CarController))]
    public class CarUserControl : MonoBehaviour
    {
        private CarController m_Car;

        private void Awake()
        {
            m_Car = GetComponent<CarController>();
        }

        private void FixedUpdate()
        {
            float h = CrossPlatformInputManager.GetAxis("Horizontal");
            float v = CrossPlatformInputManager.GetAxis("Vertical");
            // Unlike Standard Assets, this adds PlayerCanvas x and y to the axes, clamped to
            // -1..1.
            if (PlayerCanvas.Instance != null)
            {
                h = Mathf.Clamp(h + PlayerCanvas.Instance.x, -1f, 1f);
                v = Mathf.Clamp(v + PlayerCanvas.Instance.y, -1f, 1f);
            }
            float handbrake = CrossPlatformInputManager.GetButton("Jump") ? 1f : 0f;
            m_Car.Move(h, v, v, handbrake);
        }
    }
}
