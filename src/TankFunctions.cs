/*
 * Adds tank parts to a Transport. When a driver enters or leaves, it turns the tank's audio,
 * movement and gun controllers on or off. Explode removes the whole object.
 */
using UnityEngine;

public class TankFunctions : Transport, IExplodable
{
    public Vector3 CameraTransformPivot = new Vector3(0, 0, 0);
    public Transform Gun;

    private RTCTankAudio s_RTCTankAudio;
    private RTCTankController s_RTCTankController;
    [HideInInspector]
    public RTCTankGunController s_RTCTankGunController;

    protected override void Awake()
    {
        base.Awake();
        s_RTCTankAudio = GetComponent<RTCTankAudio>();
        s_RTCTankController = GetComponent<RTCTankController>();
        // The gun controller sits on the Gun transform rather than on this object, so Gun must be
        // assigned.
        s_RTCTankGunController = Gun.GetComponent<RTCTankGunController>();
    }

    public override void SitDownOrQuitInCar(bool active, bool driver, GameObject owner)
    {
        base.SitDownOrQuitInCar(active, driver, owner);

        if (driver)
        {
            s_RTCTankAudio.enabled = active;
            s_RTCTankController.enabled = active;
            s_RTCTankGunController.enabled = active;
        }
    }
    public void Explode()
    {
        Destroy(gameObject);
    }
    public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        base.OnPhotonSerializeView(stream, info);
    }
}
