/*
 * Moves the bullet along its negative local z axis each unpaused frame, and speeds it up as the
 * shared multiplier grows.
 */
using UnityEngine;

public class BulletMove : MonoBehaviour {

	public float speed = 0.5f;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!TextMenu.paused)
			transform.Translate(0f,0f, -speed);

		// Below 10 no branch matches, so the speed keeps its last value.
		if(ALL.multiplier >= 10 && ALL.multiplier <= 20)
			speed = 0.7f;

		if(ALL.multiplier >20 && ALL.multiplier <= 30)
			speed = 1f;

		if(ALL.multiplier > 30 && ALL.multiplier <= 50)
			speed = 1.2f;

		if(ALL.multiplier > 50 && ALL.multiplier <= 70)
			speed = 1.4f;

		if(ALL.multiplier > 70)
			speed = 1.8f;
	}
}
