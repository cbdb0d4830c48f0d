using UnityEngine;

public class PowerMove : MonoBehaviour {

public float speed ;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Moves along local -y by speed every frame, so speed depends on frame rate.
		transform.Translate(0f,-speed,0f);
	}
}
