using UnityEngine;

public class Fail : MonoBehaviour {

	public ParticleSystem ps;
	public AudioSource crash;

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
			crash.Play();
			GameObject bullet = c.gameObject;
			ps.transform.position = bullet.transform.position;
			Destroy(bullet);
			ps.Play();
			// Each bullet hit costs exactly one HP, with the crash sound and particles at the hit
			// point.
			ALL.HP --;
		}	
	}
}
