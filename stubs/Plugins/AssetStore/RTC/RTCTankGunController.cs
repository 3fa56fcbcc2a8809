// Stand-in for the Realistic Tank Controller's RTCTankGunController: turns the turret and barrel with the look axes and fires a shell with recoil.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class RTCTankGunController : MonoBehaviour
{
    public GameObject barrel;             // child pitched up and down
    public Transform barrelOut;           // where the shell leaves
    public GameObject bullet;             // shell prefab with a Rigidbody
    public float bulletVelocity = 250f;
    public float recoilForce = 2f;        // m/s given back to the tank
    public float reloadTime = 3f;
    public float rotationSpeed = 2f;      // degrees per unit of look input
    public float maximumAngle = 20f;      // barrel elevation limit
    public float minimumAngle = 5f;       // barrel depression limit

    private Rigidbody m_MainRigidbody;
    private float m_TurretYaw;
    private float m_BarrelPitch;
    private float m_LoadingTime;

    public void Start()
    {
        m_MainRigidbody = GetComponentInParent<Rigidbody>();
        m_TurretYaw = transform.localEulerAngles.y;
        m_LoadingTime = reloadTime;
    }

    private void Update()
    {
        m_TurretYaw += CrossPlatformInputManager.GetAxis("Mouse X") * rotationSpeed;
        transform.localRotation = Quaternion.Euler(0f, m_TurretYaw, 0f);

        if (barrel != null)
        {
            m_BarrelPitch = Mathf.Clamp(m_BarrelPitch - CrossPlatformInputManager.GetAxis("Mouse Y") * rotationSpeed, -maximumAngle, minimumAngle);
            barrel.transform.localRotation = Quaternion.Euler(m_BarrelPitch, 0f, 0f);
        }

        m_LoadingTime += Time.deltaTime;
        bool fire = CrossPlatformInputManager.GetButtonDown("Fire1")
                    || (PlayerCanvas.Instance != null && PlayerCanvas.Instance.fireTankButton);
        if (fire && m_LoadingTime >= reloadTime)
        {
            Fire();
        }
    }

    private void Fire()
    {
        m_LoadingTime = 0f;
        Transform muzzle = barrelOut != null ? barrelOut : transform;
        if (bullet != null)
        {
            GameObject shell = Instantiate(bullet, muzzle.position, muzzle.rotation);
            Rigidbody shellBody = shell.GetComponent<Rigidbody>();
            if (shellBody != null) shellBody.velocity = muzzle.forward * bulletVelocity;
        }
        if (m_MainRigidbody != null && !m_MainRigidbody.isKinematic)
        {
            m_MainRigidbody.AddForce(-muzzle.forward * recoilForce, ForceMode.VelocityChange);
        }
    }
}
