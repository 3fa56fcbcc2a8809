/*
 * Drives a door's Animator through the "DoorOpenOrClose_int" parameter and toggles the door's
 * first child object.
 */
using UnityEngine;

public class OpenDoor : MonoBehaviour {
 
    private Animator anim;
    private int openOrCloseDoor;

    public int OpenOrCloseDoor_int
    {
        get { return openOrCloseDoor; }
        // The setter needs anim, which is fetched in Awake.
        set { openOrCloseDoor = value; anim.SetInteger("DoorOpenOrClose_int", openOrCloseDoor);}
    }

	// Use this for initialization
	void Awake () {
        anim = GetComponent<Animator>();
	}

    public void OpenOrCloseDoor(int CloseOpenDr)
    {
        OpenOrCloseDoor_int = CloseOpenDr;
    }

    public void ActiveOrDisableObj(int i)
    {
        // Zero hides the first child and any other value shows it.
        if(i == 0)
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }
	
}
