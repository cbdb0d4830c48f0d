// The scene that Unity would load for these scripts, built in code with the fields its inspector would set,
// and the host's commands that play it.
using System;
using System.Linq;
using UnityEngine;

public static class Scene
{
    /// <summary>Builds the scene and gives back the camera, which holds TextMenu, Extra and ALL.</summary>
    public static GameObject Build()
    {
        var camera = new GameObject("Camera");
        var menu = camera.AddComponent<TextMenu>();
        menu.anim = camera.AddComponent<Animation>();
        menu.aos = camera.AddComponent<AudioSource>();
        camera.AddComponent<ALL>();
        var extra = camera.AddComponent<Extra>();
        camera.AddComponent<AdMobPlugin>();
        camera.AddComponent<AdMobPluginDebug>();

        menu.monn = new Texture2D();
        menu.moff = new Texture2D();
        menu.gs = new GUIStyle();
        menu.gs1 = new GUIStyle();
        menu.gs2 = new GUIStyle();
        menu.gs3 = new GUIStyle();
        menu.gsforpause = new GUIStyle();
        menu.mon = new GUIStyle();
        extra.gui = new GUIStyle();
        menu.Pr = Text("TITLE");
        menu.v = Text("VERSION 1.0");
        menu.sg = Text("START");
        menu.Q = Text("QUIT");
        menu.shop = Text("SHOP");
        menu.hs = Text("HIGHSCORE");
        menu.hs.gameObject.AddComponent<HighScore>().hs = menu.hs;
        menu.Back = Text("BACK");
        menu.Coins = Text("COINS");
        menu.plusM = Picture("plusM");
        menu.plusHP = Picture("plusHP");
        menu.plusScore = Picture("plusScore");
        menu.minusSec = Picture("minusSec");
        menu.buy = Picture("buy");
        menu.fon = Picture("fon");

        // Prefabs. Bullets fly along -z from z = 20: from the first two spawn points onto the player,
        // from the others onto the score target; the wall behind both takes whatever passes.
        menu.bullet = Prefab("Bullet", "Bullet");
        menu.bullet.AddComponent<BulletMove>();
        extra.ex = new[] { "X2", "+X", "+Score", "+HP" }.Select(name => Prefab(name, "PowerUp")).ToArray();
        foreach (var powerUp in extra.ex)
            powerUp.AddComponent<PowerMove>().speed = 0.2f;
        menu.positions = Enumerable.Range(0, 8).Select(i => Place("Spawn point", i < 2 ? 0 : 10, i * 0.1f, 20).transform).ToArray();

        var player = Solid(Place("Player", 0, 0, 0), 2);
        var fail = player.AddComponent<Fail>();
        fail.crash = Place("Crash", 0, 0, 0).AddComponent<AudioSource>();
        fail.ps = Place("Crash particles", 0, 0, 0).AddComponent<ParticleSystem>();
        player.AddComponent<XPowerUp>().ps = Place("Power-up particles", 0, 0, 0).AddComponent<ParticleEmitter>();
        Solid(Place("Score target", 10, 0, 0), 2).AddComponent<AddScore>().ps = Place("Score particles", 10, 0, 0).AddComponent<ParticleSystem>();
        var wall = Place("Wall", 5, 0, -10);
        wall.AddComponent<Collider>().size = new Vector3(100, 100, 1);
        wall.AddComponent<Destroy>();
        extra.tr = Place("Power-up drop", 0, 10, 0).transform;
        Place("Menu decoration", 0, 0, 30).AddComponent<RotateMenu>().a = 1;
        Place("Spinning decoration", 5, 0, 30).AddComponent<Rot>();
        return camera;
    }

    static GameObject Place(string name, float x, float y, float z)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    static GameObject Solid(GameObject o, float size)
    {
        o.AddComponent<Collider>().size = new Vector3(size, size, size);
        return o;
    }

    static GameObject Prefab(string name, string tag)
    {
        var o = Solid(new GameObject(name) { tag = tag }, 1);
        Host.scene.Remove(o);
        return o;
    }

    static GUIText Text(string text)
    {
        var t = Place(text, 0.5f, 0.5f, 0).AddComponent<GUIText>();
        t.text = text;
        return t;
    }

    static GUITexture Picture(string name) => Place(name, 0.5f, 0.5f, 0).AddComponent<GUITexture>();

    /// <summary>Carries out one command: tap X Y, key K or wait S; false when it can't be read.</summary>
    public static bool Do(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 3 && w[0] == "tap" && float.TryParse(w[1], out var x) && float.TryParse(w[2], out var y))
            Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) } };
        else if (w.Length == 2 && w[0] == "key" && Enum.TryParse(w[1], out KeyCode key) && Enum.IsDefined(key))
            Input.keys.Add(key);
        else if (w.Length == 2 && w[0] == "wait" && float.TryParse(w[1], out var seconds))
        {
            for (int i = 0; i < seconds * 60 && !Host.quit; i++)
                Host.Frame();
            return true;
        }
        else
            return false;
        Host.Frame();
        return true;
    }

    /// <summary>Prints the last frame's GUI, the GUI elements on screen and the objects the game put in, y from the bottom.</summary>
    public static void Show()
    {
        foreach (var (kind, text, r) in GUI.drawn)
            Line(kind, text, new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height));
        foreach (var e in Host.scene.Select(o => o.GetComponent<GUIElement>()).Where(e => e != null))
        {
            var r = e.GetScreenRect();
            if (r.x < Screen.width && r.x + r.width > 0 && r.y < Screen.height && r.y + r.height > 0)
                Line(e is GUIText ? "text" : "texture", (e as GUIText)?.text ?? e.gameObject.name, r);
        }
        foreach (var o in Host.scene.Where(o => o.name.EndsWith("(Clone)")))
            Console.WriteLine($"{o.name} at {o.transform.position.x:0.#} {o.transform.position.y:0.#} {o.transform.position.z:0.#}");
        Console.WriteLine("--");
    }

    static void Line(string kind, string text, Rect r) =>
        Console.WriteLine($"{kind} \"{text.Replace('\n', ' ')}\" at {r.x:0} {r.y:0}, {r.width:0} x {r.height:0}");
}
