// Stand-in for the motorbike asset's controlHub: the bike's inputs, filled each frame from the axes (and the HUD's car buttons), the Jump button and the C (reverse) and R (restart) keys.
using UnityEngine;

public class controlHub : MonoBehaviour
{
    public float Vertical;              // throttle (+) and front brake (-)
    public float Horizontal;            // steering
    public float VerticalMassShift;     // rider leaning forward (+) or back (-); no input moves it
    public float HorizontalMassShift;   // rider leaning right (+) or left (-); no input moves it
    public bool rearBrakeOn;
    public bool reverse;                // latched by a press; the bike clears it when it takes it
    public bool restartBike;
    public bool fullRestartBike;        // restart at the fixed spawn point; no input sets it

    private void Update()
    {
        Vertical = Input.GetAxis("Vertical");
        Horizontal = Input.GetAxis("Horizontal");
        if (PlayerCanvas.Instance != null)
        {
            Vertical = Mathf.Clamp(Vertical + PlayerCanvas.Instance.y, -1f, 1f);
            Horizontal = Mathf.Clamp(Horizontal + PlayerCanvas.Instance.x, -1f, 1f);
        }
        rearBrakeOn = Input.GetButton("Jump");
        if (Input.GetKeyDown(KeyCode.C)) reverse = true;
        restartBike = Input.GetKey(KeyCode.R);
    }
}
