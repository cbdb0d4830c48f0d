using UnityEngine;

/// <summary>
/// Holds a GUIText reference only and has no behaviour of its own.
/// </summary>
public class HighScore : MonoBehaviour {

	public GUIText hs;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
