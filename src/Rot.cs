using UnityEngine;

public class Rot : MonoBehaviour {

	/// <summary>
	/// Random spin on each axis, up to 1.5 degrees per frame, fixed when the object starts.
	/// </summary>
	Vector3 v;
	
	// Use this for initialization
	void Start ()
	{
		v = new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-1.5f, 1.5f), Random.Range(-1.5f, 1.5f));
	}
	
	// Update is called once per frame
	void Update ()
	{
        gameObject.transform.Rotate(v);
	}
}
