/*
 * Spins the object around its forward axis while loading is set, at speed degrees per second, and
 * can force a uniform scale every frame.
 */
using UnityEngine;

public class ConnectingFX : MonoBehaviour
{
	[Range(100f, 500f)]
	public float speed;
	[Range(0.2f, 1f)]
	public float size;
	public bool loading;
	public bool useSize;


	void Update ()
	{
		if (loading)
		{
			transform.Rotate (Vector3.forward * speed * Time.deltaTime);
		}

		if (useSize)
		{
			transform.localScale = new Vector3 (size, size, size);
		}
	}
}
