using UnityEngine;

public class Rot : MonoBehaviour {

	/// <summary>
	/// Random spin on each axis, up to 1.5 degrees per frame, fixed when the object is created.
	/// </summary>
	Vector3 v = new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-1.5f, 1.5f), Random.Range(-1.5f, 1.5f));
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
        gameObject.transform.Rotate(v);
	}
}
