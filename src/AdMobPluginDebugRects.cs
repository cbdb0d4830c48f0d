using System;

/// <summary>
/// The rectangles AdMobPluginDebug keeps; none are used yet.
/// </summary>
[Serializable]
public class AdMobPluginDebugRects
{
}
