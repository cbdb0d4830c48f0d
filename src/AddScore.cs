using UnityEngine;

public class AddScore : MonoBehaviour {

	public ParticleSystem ps;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnTriggerEnter(Collider c)
	{
		ps.Stop();
		if(c.gameObject.tag == "Bullet")
		{
			GameObject bullet = c.gameObject;
			// Each hit adds 100 per multiplier step; multiplier 3 adds 300.
			ALL.score += 100 * ALL.multiplier;
			ps.transform.position = bullet.transform.position;
			Destroy(bullet);
			ps.Play();
		}	
	}
}
