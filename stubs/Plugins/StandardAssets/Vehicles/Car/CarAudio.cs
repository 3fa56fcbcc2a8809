// Stand-in for UnityStandardAssets.Vehicles.Car.CarAudio: one looping engine AudioSource whose pitch follows the car's speed.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    [RequireComponent(typeof(CarController))]
    public class CarAudio : EngineSound
    {
        protected override float EngineRatio()
        {
            CarController car = GetComponent<CarController>();
            return car != null && car.MaxSpeed > 0f ? Mathf.Abs(car.CurrentSpeed) / car.MaxSpeed : 0f;
        }
    }
}
