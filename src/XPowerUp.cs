/*
 * Applies power-ups that touch this object's trigger, chosen by the clone's name, and plays a
 * short particle burst where each one was picked up. OnTriggerEnter moves the emitter and sets tim
 * to 1. Update keeps emitting while tim counts down to 0.1, about 0.9 seconds.
 */
using UnityEngine;

public class XPowerUp : MonoBehaviour {

    public static int sc=1000;

    private float tim;

    public ParticleEmitter ps;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	 if(tim>=0.1f)
     {
         tim -= Time.deltaTime;
         ps.emit = true;
     }
     else
         ps.emit = false;
	}

    void OnTriggerEnter(Collider c)
    {
        // Instantiated objects carry "(Clone)" after the prefab name, so only spawned copies
        // match.
        if (c.gameObject.name.Equals("+X(Clone)"))
        {
            GameObject o = c.gameObject;
            ps.transform.position = o.transform.position;
            tim = 1;



            Destroy(o);

            ALL.multiplier ++;
        }

        if (c.gameObject.name.Equals("X2(Clone)"))
        {
            GameObject o = c.gameObject;
            ps.transform.position = o.transform.position;
            tim = 1;
            Destroy(o);

            ALL.multiplier *= 2;
        }
        if (c.gameObject.name.Equals("+Score(Clone)"))
        {
            GameObject o = c.gameObject;
            ps.transform.position = o.transform.position;
            tim = 1;


            Destroy(o);
            // With multiplier 3, a +Score pickup adds 3 * 1000 = 3000 points.
            ALL.score += sc * ALL.multiplier;
        }

        if (c.gameObject.name.Equals("+HP(Clone)"))
        {  GameObject o = c.gameObject;
            ps.transform.position = o.transform.position;
            tim = 1;
            Destroy(o);

            ALL.HP += 1;
        }


    }
}
