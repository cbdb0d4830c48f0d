using UnityEngine;

/// <summary>
/// Start, and so Load and Show, also run in the editor.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(AdMobPlugin))]
public class AdMobPluginDebug : MonoBehaviour
{
	private AdMobPlugin plugin;
	private string lastError;
	public AdMobPluginDebugRects rectangles = new AdMobPluginDebugRects();
	
	void Start()
	{
		// set up members
		plugin = GetComponent<AdMobPlugin>();
		// load initial banner
		plugin.Load();
		// show it
		plugin.Show();
	}

	void OnGUI()
	{
	}
}
