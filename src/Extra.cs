/*
 * Once the game has started, counts a shared timer down and, near zero, spawns the chosen prefab
 * from ex at tr, then picks the next index at random and restarts the timer; OnGUI shows that
 * index's text with the seconds left.
 */
using UnityEngine;

public class Extra : MonoBehaviour {

	public GameObject[] ex;
	int n;
	public Transform tr;

	/// <summary>
	/// Static, so every Extra shares one countdown; this initializer reads levelSEC once, when the
	/// class first loads.
	/// </summary>
	public static float timer = 20f - ALL.levelSEC;
	public string powerup = "";
	Rect inf;
	public GUIStyle gui;

	// Use this for initialization
	void Start ()
	{
		gui.fontSize = Screen.height / 20;
		n = Random.Range(0, ex.Length);
		// Square of side height/2.5 at the lower left: at 1000 px high it is 400 px, top at 580,
		// ending 20 px above the bottom.
		inf = new Rect(20,Screen.height - Screen.height / 2.5f - 20,Screen.height / 2.5f, Screen.height / 2.5f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(TextMenu.started)
		{
			if(timer <= 21)
				timer -= Time.deltaTime;
			if(timer <= 0.2f)
			{
				Instantiate(ex[n], tr.position, tr.rotation);
				n = Random.Range(0, ex.Length);
				timer = 20f - ALL.levelSEC;
			}
		}
	}

	void OnGUI ()	
	{
		if(n == 0)
			powerup = "THIS POWERUP GIVES YOU INSTANTLY X2\nTO YOUR MULTIPLIER\nTHIS POWERUP IN : " + timer.ToString("f0") + " sec.";
		if(n == 1)
			powerup = "THIS POWERUP GIVES YOU INSTANTLY +1\nTO YOUR MULTIPLIER\nTHIS POWERUP IN : " + timer.ToString("f0") + " sec.";
		if(n == 2)
			powerup = "THIS POWERUP GIVES YOU INSTANTLY " + (XPowerUp.sc*ALL.multiplier) + "\nTO YOUR SCORE\nTHIS POWERUP IN : " + timer.ToString("f0") + " sec.";
		if(n == 3)
			powerup = "THIS POWERUP GIVES YOU INSTANTLY +1\nTO YOUR HP\nTHIS POWERUP IN : " + timer.ToString("f0") + " sec.";
		if(TextMenu.started)
			GUI.Box(inf, powerup, gui);
	}
}
