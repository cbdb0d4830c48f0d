// Stand-in for the AdMob ad plugin: nothing is fetched; Load and Show only say that the banner was loaded and shown.
using System;
using UnityEngine;

public class AdMobPlugin : MonoBehaviour
{
    public void Load() => Console.WriteLine("banner loaded");

    public void Show() => Console.WriteLine("banner shown");
}
