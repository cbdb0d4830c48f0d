// Stand-in for the Unity engine: what the scripts draw and play; it is recorded or printed, never drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Texture2D { }

public class GUIStyleState
{
    public Texture2D background;
}

public class GUIStyle
{
    public int fontSize;
    public GUIStyleState normal = new GUIStyleState();
}

/// <summary>Records what a frame drew; a button is pressed by that frame's touch.</summary>
public static class GUI
{
    public static List<(string kind, string text, Rect rect)> drawn = new List<(string, string, Rect)>();

    public static void Box(Rect r, string text, GUIStyle style) => drawn.Add(("box", text, r));

    public static void Label(Rect r, string text, GUIStyle style) => drawn.Add(("label", text, r));

    public static bool Button(Rect r, string text, GUIStyle style)
    {
        drawn.Add(("button", text, r));
        return Input.touches.Any(t => r.Contains(new Vector2(t.position.x, Screen.height - t.position.y)));
    }
}

/// <summary>Placed at its transform position, from 0 to 1 of the screen, plus its pixel offset or inset.</summary>
public abstract class GUIElement : Behaviour
{
    public abstract Rect GetScreenRect();

    public bool HitTest(Vector2 point) => GetScreenRect().Contains(point);
}

public class GUIText : GUIElement
{
    public string text = "";
    public int fontSize;
    public Vector2 pixelOffset;

    public override Rect GetScreenRect() => new Rect(transform.position.x * Screen.width + pixelOffset.x,
        transform.position.y * Screen.height + pixelOffset.y - fontSize, 0.6f * fontSize * text.Length, fontSize);
}

public class GUITexture : GUIElement
{
    public Rect pixelInset;

    public override Rect GetScreenRect() => new Rect(transform.position.x * Screen.width + pixelInset.x,
        transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
}

/// <summary>Every clip lasts 1 s of scaled time.</summary>
public class Animation : Behaviour
{
    float end = -1;
    public bool isPlaying => Time.time < end;

    public void Play(string clip)
    {
        end = Time.time + 1;
        Console.WriteLine("animation " + clip);
    }
}

public class AudioSource : Behaviour
{
    public void Play() => Console.WriteLine("sound " + gameObject.name);
}

public class ParticleSystem : Component
{
    public void Play() => Console.WriteLine("particles " + gameObject.name);

    public void Stop() { }
}

public class ParticleEmitter : Component
{
    bool on;

    public bool emit
    {
        get => on;
        set
        {
            if (value != on)
                Console.WriteLine((value ? "particles on " : "particles off ") + gameObject.name);
            on = value;
        }
    }
}
