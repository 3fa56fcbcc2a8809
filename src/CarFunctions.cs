/*
 * Lets a Transport vehicle be driven only while a driver sits in it: Awake caches its car
 * controller, input and audio components, and SitDownOrQuitInCar switches all three together.
 * Explode removes the vehicle.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class CarFunctions : Transport, IExplodable
{
    private CarController s_CarController;
    private CarUserControl s_CarUserControl;
    private CarAudio s_CarAudio;
    public Vector3 CameraTransformPivot = new Vector3(0, 0, 0);

    protected override void Awake()
    {
        base.Awake();
        // Each of the three must be on this GameObject, or the first driver change throws on a
        // null field.
        s_CarController = GetComponent<CarController>();
        s_CarUserControl = GetComponent<CarUserControl>();
        s_CarAudio = GetComponent<CarAudio>();
    }

    public override void SitDownOrQuitInCar(bool active, bool driver, GameObject owner)
    {
        base.SitDownOrQuitInCar(active, driver, owner);

        if (driver)
        {
            s_CarController.enabled = active;
            s_CarUserControl.enabled = active;
            s_CarAudio.enabled = active;
        }
    }

    public void Explode()
    {
        Destroy(gameObject);
    }
}
