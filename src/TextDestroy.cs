using UnityEngine;

public class TextDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Removes the whole object that carries this text.
    /// </summary>
    private void DestroyText()
    {
        Destroy(gameObject);
    }

}
