// Stand-in for the motorbike asset's BikeSound: one looping engine AudioSource whose pitch follows the bike's engine rpm.
using UnityEngine;

public class BikeSound : EngineSound
{
    public BikeSound() { pitchMin = 0.8f; pitchMax = 2.5f; }

    protected override float EngineRatio()
    {
        BikeController bike = GetComponent<BikeController>();
        return bike != null && bike.MaxEngineRPM > 0f ? bike.EngineRPM / bike.MaxEngineRPM : 0f;
    }
}
