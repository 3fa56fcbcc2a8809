/*
 * Adds a helicopter controller to the Transport vehicle: seating a driver switches flight control,
 * an explosion removes the object, and the controller's engine force travels with the base network
 * state.
 */
using UnityEngine;

public class HelicopterFunctions : Transport, IExplodable {
    private HelicopterController s_HelicopterController;
    public Vector3 CameraTransformPivot = new Vector3(0f, 0f, 0f);

    protected override void Awake()
    {
        base.Awake();
        s_HelicopterController = GetComponent<HelicopterController>();
    }
    
    public override void SitDownOrQuitInCar(bool active, bool driver, GameObject owner)
    {
        base.SitDownOrQuitInCar(active, driver, owner);
        // Only the driver seat changes the controller; passengers leave it as it is.
        if (driver) s_HelicopterController.enabled = active;
    }

    //Fuctions for MineScript and ProjectileScreipt
    public void Explode()
    {
        Destroy(gameObject);
    }

    public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        base.OnPhotonSerializeView(stream, info);
        if (stream.isWriting)
        {
            // Written after the base class's values, so the read order must match.
            stream.SendNext(s_HelicopterController.EngineForce);
        }
        else
        {
            s_HelicopterController.EngineForce = (float)stream.ReceiveNext();
        }
    }
}
