using UnityEngine;

public class RotateMenu : MonoBehaviour {

public float a;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Spins about local y by a degrees every frame.
		transform.Rotate(0f, a, 0f);
	}
}
