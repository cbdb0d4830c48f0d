using UnityEngine;

public class Destroy : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Removes the bullet on contact without scoring, sound or particles.
	/// </summary>
	void OnTriggerEnter(Collider c)
	{
		if(c.gameObject.tag == "Bullet")
		{
			Destroy(c.gameObject);
		}
	}
}
