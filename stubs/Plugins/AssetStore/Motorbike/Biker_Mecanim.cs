// Stand-in for the motorbike asset's Biker_Mecanim: passes the bike's speed and the rider's steering to the rider's Animator.
using UnityEngine;

public class Biker_Mecanim : MonoBehaviour
{
    public Animator myAnimator;
    public BikeController bikeController;

    private void Start()
    {
        if (myAnimator == null) myAnimator = GetComponent<Animator>();
        if (bikeController == null) bikeController = GetComponentInParent<BikeController>();
    }

    private void Update()
    {
        if (myAnimator == null || bikeController == null) return;
        myAnimator.SetFloat("Speed", bikeController.bikeSpeed);
        myAnimator.SetFloat("Steer", bikeController.outsideControls != null ? bikeController.outsideControls.Horizontal : 0f);
        myAnimator.SetBool("Crashed", bikeController.crashed);
    }
}
