// Stand-in for the Unity engine: values, time, screen, input, saved preferences and the application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;
}

/// <summary>GUI rectangles count y from the top of the screen; touches and GUI elements from the bottom.</summary>
public struct Rect(float x, float y, float width, float height)
{
    public float x = x, y = y, width = width, height = height;

    public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
}

/// <summary>Like Unity's, it throws when called while a component is constructed, as in a field initializer.</summary>
public static class Random
{
    internal static bool constructing;
    static System.Random generator = new System.Random();
    static System.Random random => constructing ? throw new InvalidOperationException("Random is not allowed in a constructor or field initializer; call it in Start") : generator;

    public static int Range(int min, int max) => random.Next(min, max);

    public static float Range(float min, float max) => min + (max - min) * random.Next(16777217) / 16777216f;
}

public static class Time
{
    public static float deltaTime, time, timeScale = 1;
}

public static class Screen
{
    public static int width = 1280, height = 720;
}

public enum KeyCode { A, P, Q }

public enum TouchPhase { Began, Canceled }

public struct Touch
{
    public TouchPhase phase;
    public Vector2 position;
}

/// <summary>What the host feeds the next frame: keys pressed and touches begun.</summary>
public static class Input
{
    public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
    public static Touch[] touches = new Touch[0];
    public static int touchCount => touches.Length;

    public static Touch GetTouch(int i) => touches[i];

    public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
}

/// <summary>Saved at once to a text file, a key and its value a line.</summary>
public static class PlayerPrefs
{
    public static string path = "playerprefs.txt";

    static Dictionary<string, int> Read() => File.Exists(path)
        ? File.ReadLines(path).Select(l => l.Split(' ')).ToDictionary(p => p[0], p => int.Parse(p[1]))
        : new Dictionary<string, int>();

    public static int GetInt(string key) => Read().GetValueOrDefault(key);

    public static void SetInt(string key, int value)
    {
        var prefs = Read();
        prefs[key] = value;
        File.WriteAllLines(path, prefs.Select(p => p.Key + " " + p.Value));
    }
}

public static class Application
{
    public static void OpenURL(string url) => Console.WriteLine("open " + url);

    public static void Quit()
    {
        Console.WriteLine("quit");
        Host.quit = true;
    }
}
