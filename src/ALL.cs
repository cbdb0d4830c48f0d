using UnityEngine;

public class ALL : MonoBehaviour {
	
	public static int score;
	public static int multiplier = 1; 
	public static int HP = 5;
	public static int coins;
	public static int levelM;
	public static int levelHP;
	public static int levelSC;
	public static int levelSEC;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	 
		// Clamped once per frame in Update, so a multiplier above 50 lasts until this runs.
		if(multiplier > 50)
		    multiplier = 50;
	}
}
