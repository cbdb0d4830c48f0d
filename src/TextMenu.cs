/*
 * Runs the main menu, the upgrade shop, the in-game HUD, the pause menu and the bullet spawning of
 * a play session. Update turns touches and keys into flags and state changes. OnGUI draws
 * whichever screen the isOnShop, started and paused flags select, and menu labels are hidden by
 * moving them a full screen away. Coins and upgrade levels are loaded from PlayerPrefs into the
 * static ALL fields in Start, bought in GuiShop, and read when a run starts to set multiplier, HP
 * and Extra.timer. A run ends in OnGUI when HP reaches zero, which banks coins and the high score.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class TextMenu : MonoBehaviour
{
    public Texture2D monn;
    public Texture2D moff;
    public GUITexture plusM;
    public GUITexture plusHP;
    public GUITexture plusScore;
    public GUITexture minusSec;
    public GUIText Back;
    public GUIText Coins;
    public GUIText Pr;
    public GUIText v;
    public GUIText sg;
    public GUIText Q;
    public GUIText shop;
    public GUIText hs;
    public GUITexture fon;

    public Animation anim;
    /// <summary>
    /// Set by a touch on sg or shop and consumed in Update once no animation is playing.
    /// </summary>
    private bool startTapped;
    private bool shopTapped;
    /// <summary>
    /// True while the shop screen is shown; OnGUI draws or hides the shop controls from it, and the
    /// menu layout is skipped while it is set.
    /// </summary>
    private bool isOnShop;

    public GameObject bullet;
    public Transform[] positions;
    private int r;
    private bool music = true;
    private bool connected;

    /// <summary>
    /// Static so other classes can read whether a run is active or paused; paused also stops
    /// spawning and scoring in Update.
    /// </summary>
    public static bool started;
    public static bool paused = false;

    public GUITexture buy;

    /// <summary>
    /// Seconds until the next bullet spawns; Update counts it down from 2 and resets it after each
    /// spawn.
    /// </summary>
    private float t = 2;

    public GUIStyle gs;
    public GUIStyle gs1;
    public GUIStyle gs2;
    public GUIStyle gs3;
    public GUIStyle gsforpause;
    public GUIStyle mon;

    public AudioSource aos;

    // Use this for initialization
    void Start()
    {
        mon.normal.background = monn;

        // Inset at the screen's width and height with size 1, used below to keep the four shop
        // icons out of view until GuiShop places them.
        Rect r=new Rect(Screen.width,Screen.height,1,1);



        // The backdrop is shifted ten screen widths to the left, out of view; GuiPause moves it to
        // -Screen.width to show it behind the pause buttons.
        fon.pixelInset = new Rect(-10 * Screen.width, -Screen.height, 2 * Screen.width, 2 * Screen.height);
        // Saved progress is loaded into the static ALL fields; PlayerPrefs.GetInt returns 0 for a
        // missing key, so a first launch starts with no coins and no upgrades.
        ALL.multiplier = 1;
        hs.text = "HIGHSCORE " + PlayerPrefs.GetInt("HighScore");
        ALL.coins = PlayerPrefs.GetInt("Coins");
        ALL.levelM = PlayerPrefs.GetInt("LevelM");
        ALL.levelHP = PlayerPrefs.GetInt("LevelHP");
        ALL.levelSC = PlayerPrefs.GetInt("LevelSC");
        ALL.levelSEC = PlayerPrefs.GetInt("LevelSEC");

        // Font sizes scale with screen height; at 720 pixels tall, gs gets 45, gs1 80 and gs2 180.
        gs.fontSize = Screen.height / 16;
        gs1.fontSize = Screen.height / 9;
        gs2.fontSize = Screen.height/4;
        gs3.fontSize = Screen.height/16;
        gsforpause.fontSize = Screen.height/10;
        Pr.fontSize = (int)(Screen.height / 7.5f);
        v.fontSize = (int)(Screen.height / 15f);
        sg.fontSize = (int)(Screen.height / 9f);
        Q.fontSize = (int)(Screen.height / 9f);
        shop.fontSize = (int)(Screen.height / 9f);
        hs.fontSize = (int)(Screen.height / 9f);
        Back.fontSize = (int)(Screen.height / 9f);
        Coins.fontSize = (int)(Screen.height / 14f);

        plusM.pixelInset = r;
        plusHP.pixelInset = r;
        plusScore.pixelInset = r;
        minusSec.pixelInset = r;


        // Back and Coins start hidden; GuiShop moves them into view and GuiShopOff hides them
        // again.
        Back.pixelOffset = new Vector2(Screen.width , Screen.width);
        Coins.pixelOffset = new Vector2(Screen.width, Screen.width);


    }


    // Update is called once per frame
    void Update()
    {
        if (music)
        {
           aos.enabled=true;
         
        }
        else if (!music)
        {
            aos.enabled = false;

        }

        // The P key leaves the shop at once, without the AnForShop2 animation that the Back label
        // plays.
        if (isOnShop&&Input.GetKeyDown(KeyCode.P))
        {
            isOnShop = false;
        }

      
        // A touch only sets the startTapped or shopTapped flag; the flag stays set until the
        // animation stops, so a tap during an animation still acts once it ends.
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch t = Input.touches[i];
            // A tap that begins on the buy texture opens a store page.
            if (Input.GetTouch(i).phase == TouchPhase.Began && buy.HitTest(t.position))
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.dodgegame.pv");
            }

            if (Input.GetTouch(i).phase == TouchPhase.Began && sg.HitTest(t.position))
            {
                startTapped = true;
            }
            // A cancelled touch over the label clears the flag, so a touch the system aborts does
            // not start a run.
            if (Input.GetTouch(i).phase == TouchPhase.Canceled && sg.HitTest(t.position))
            {
                startTapped = false;
            }

            if (Input.GetTouch(i).phase == TouchPhase.Began && shop.HitTest(t.position))
            {
                shopTapped = true;
            }
            if (Input.GetTouch(i).phase == TouchPhase.Canceled && shop.HitTest(t.position))
            {
                shopTapped = false;
            }
            if (Input.GetTouch(i).phase == TouchPhase.Began && Q.HitTest(t.position))
            {
                // A tap that begins on the Q label quits the application.
                Application.Quit();
            }

            // Back only acts when no animation is playing, so it cannot cut into the shop-opening
            // animation.
            if (Input.GetTouch(i).phase == TouchPhase.Began && Back.HitTest(t.position)&&!anim.isPlaying)
            {
                isOnShop = false;
                anim.Play("AnForShop2");


            }
           



        }




        // The A key starts a run like a tap on sg; the start waits until any animation has
        // finished and then sets up the run from the bought upgrade levels.
        if (startTapped||Input.GetKeyDown(KeyCode.A))
        {
            if (!anim.isPlaying)
            {
                // For example, with levelM 2, levelHP 1, levelSEC 3 and no connection, a run
                // starts with multiplier 3, HP 6 and Extra.timer 17.
                t = 2;
                ALL.score = 0;
                if (connected)
                    ALL.multiplier = 3 + ALL.levelM;
                else
                    ALL.multiplier = 1 + ALL.levelM;
                ALL.HP = 5 + ALL.levelHP;
                Extra.timer = 20 - ALL.levelSEC;
                anim.Play("AnimForCamera");
                started = true;
                startTapped = false;
                // Moving the menu labels a full screen away hides them; the layout block below
                // only runs while no run is active and the shop is closed, so they stay hidden.
                Pr.pixelOffset = new Vector2(Screen.width, Screen.height);
                v.pixelOffset = new Vector2(Screen.width, Screen.height);
                sg.pixelOffset = new Vector2(Screen.width, Screen.height);
                shop.pixelOffset = new Vector2(Screen.width, Screen.height);
                Q.pixelOffset = new Vector2(Screen.width, Screen.height);
                hs.pixelOffset = new Vector2(Screen.width, Screen.height);
            }
        }
        // The Q key also opens the shop; isOnShop makes OnGUI draw the shop from the next GUI
        // pass.
        if (shopTapped||Input.GetKeyDown(KeyCode.Q))
        {
            if (!anim.isPlaying)
            {
                isOnShop = true;
                anim.Play("AnForShop1");
                shopTapped = false;
                Pr.pixelOffset = new Vector2(Screen.width, Screen.height);
                v.pixelOffset = new Vector2(Screen.width, Screen.height);
                sg.pixelOffset = new Vector2(Screen.width, Screen.height);
                shop.pixelOffset = new Vector2(Screen.width, Screen.height);
                Q.pixelOffset = new Vector2(Screen.width, Screen.height);
                hs.pixelOffset = new Vector2(Screen.width, Screen.height);
            }
        }

        // The menu layout is reapplied every frame, with offsets as fractions of the screen so it
        // fits any resolution.
        if (!started&&!isOnShop)
        {
            Pr.pixelOffset = new Vector2(-Screen.width / 8f, Screen.height / 2.4f);
            v.pixelOffset = new Vector2(-Screen.width / 43, Screen.height / 3.3f);
            sg.pixelOffset = new Vector2(Screen.width / 5f, -Screen.height / 5.2f);
            shop.pixelOffset = new Vector2(-Screen.width / 2.2f, -Screen.height / 5.2f);
            Q.pixelOffset = new Vector2(Screen.width / 5f, -Screen.height / 3.4f);
            hs.pixelOffset= new Vector2(-Screen.width / 2.2f, -Screen.height / 3.4f);
           
        }
        // While t lies in (0, 2] it counts down. Once it drops to 0 or below, a bullet spawns at
        // one of positions 0 to 7, because Random.Range with int arguments excludes 8, so
        // positions needs at least eight entries. A bullet thus comes about every two seconds.
        if (started && !paused)
        {
            if (t <= 2 && t > 0)
                t -= Time.deltaTime;
            if (t <= 0)
            {
                r = Random.Range(0, 8);
                Instantiate(bullet, positions[r].position, positions[r].rotation);
                t = 2;
            }
        }
        // Score grows by multiplier + levelSC per frame, so the rate depends on frame rate; with
        // multiplier 3 and levelSC 1, 60 frames add 240.
        if(started&&!paused)
        ALL.score += ALL.multiplier+ALL.levelSC;



    }
    /// <summary>
    /// Called from OnGUI on every GUI event while paused. It holds Time.timeScale at 0, which
    /// freezes Time.deltaTime-based timers. RESUME, RESTART and BACK TO MENU set timeScale back to
    /// 1.
    /// </summary>
    void GuiPause()
    {
        Time.timeScale = 0;
        fon.pixelInset = new Rect(-Screen.width, -Screen.height, 2 * Screen.width, 2 * Screen.height);
        Rect rec = new Rect(Screen.width / 1.4f, Screen.height / 4.2f, Screen.width / 4, Screen.height / 9);
        if (GUI.Button(rec, "RESUME",gsforpause))
        {
            Time.timeScale = 1;
            fon.pixelInset = new Rect(-10 * Screen.width, -Screen.height, 2 * Screen.width, 2 * Screen.height);
            paused = false;
        }
        rec = new Rect(Screen.width / 1.4f, Screen.height / 2.9f, Screen.width / 4, Screen.height / 9);
        if (GUI.Button(rec, "RESTART", gsforpause))
        {
            // Every Bullet and PowerUp in flight is removed, so none reaches the new run.
            foreach (GameObject o in GameObject.FindGameObjectsWithTag("Bullet"))
                Destroy(o);
            foreach (GameObject o in GameObject.FindGameObjectsWithTag("PowerUp"))
                Destroy(o);
            fon.pixelInset = new Rect(-10 * Screen.width, -Screen.height, 2 * Screen.width, 2 * Screen.height);
            paused = false;
            Time.timeScale = 1;
            // RESTART resets the run in place: started stays true, so spawning and scoring go on
            // with a fresh score, HP and timer.
            ALL.score = 0;

            if (connected)
                ALL.multiplier = 3;
            else
                ALL.multiplier = 1+ALL.levelM;

            ALL.HP = 5+ALL.levelHP;
            Extra.timer = 20 - ALL.levelSEC;
            t = 2;
        }
        rec = new Rect(Screen.width / 1.4f, Screen.height / 2.2f, Screen.width / 4, Screen.height / 9);
        // The click is ignored while an animation plays; the button is still drawn because
        // GUI.Button is evaluated first.
        if (GUI.Button(rec, "BACK TO MENU", gsforpause) && !anim.isPlaying)
        {
            foreach (GameObject o in GameObject.FindGameObjectsWithTag("Bullet"))
                Destroy(o);
            foreach (GameObject o in GameObject.FindGameObjectsWithTag("PowerUp"))
                Destroy(o);
            Time.timeScale = 1;
            fon.pixelInset = new Rect(-10*Screen.width, -Screen.height, 2 * Screen.width, 2 * Screen.height);
            paused = false;
            started = false;
            // Clearing started brings the menu layout back in Update, and AnForC plays the return
            // animation.
            anim.Play("AnForC");

        }
        rec = new Rect(Screen.width / 1.4f, Screen.height / 1.77f, Screen.width / 4, Screen.height / 9);
        if (GUI.Button(rec, "QUIT", gsforpause))
        {
            Application.Quit();
        }
    }
    /// <summary>
    /// Drawn on each GUI event while isOnShop is true; it places the shop labels and icons, then
    /// one buy button per upgrade.
    /// </summary>
    void GuiShop()
    {
        Coins.text = " COINS : " + ALL.coins;
        Back.pixelOffset = new Vector2(-Screen.width / 2.2f, Screen.height / 2.3f);
        Coins.pixelOffset = new Vector2(-Screen.width / 2.2f, Screen.height / 3f);
        Rect rec = new Rect(-Screen.width / 2.2f, -Screen.height / 8, Screen.width / 5, Screen.width / 5);
        plusM.pixelInset = rec;
        rec = new Rect(-Screen.width / 4.5f, -Screen.height / 8, Screen.width / 5, Screen.width / 5);
        plusHP.pixelInset = rec;
        rec = new Rect(Screen.width / 50, -Screen.height / 8, Screen.width / 5, Screen.width / 5);
        plusScore.pixelInset = rec;
        rec = new Rect(Screen.width / 4f, -Screen.height / 8, Screen.width / 5, Screen.width / 5);
        minusSec.pixelInset = rec;

        // Each upgrade costs (level + 1) times a base price and is paid only if coins cover it.
        // GUI.Button is evaluated first, so the button is drawn even when coins fall short. The
        // multiplier upgrade has four levels at 150, 300, 450 and 600 coins.
        rec = new Rect(Screen.width / 18f, Screen.height/1.57f , Screen.width / 5, Screen.width/20);
        if (ALL.levelM < 4)
        {
            if (GUI.Button(rec, "BUY (COST " + (ALL.levelM + 1)*150 + ")", gs) && ALL.coins >= (ALL.levelM + 1) * 150)
            {
                ALL.coins -= (ALL.levelM + 1) * 150;
                ALL.levelM++;
                // Level and coins are saved together after each purchase, so a restart keeps both.
                PlayerPrefs.SetInt("LevelM", ALL.levelM);
                PlayerPrefs.SetInt("Coins", ALL.coins);
            }
        }
        else
        {
            GUI.Label(rec, "UPGRADED!", gs);
        }


        rec = new Rect(Screen.width /3.5f, Screen.height/1.57f , Screen.width / 5, Screen.width/20);
        // The HP upgrade has a single level costing 800 coins.
        if (ALL.levelHP < 1)
        {
            if (GUI.Button(rec, "BUY (COST " + (ALL.levelHP + 1) * 800 + ")", gs) && ALL.coins >= (ALL.levelHP + 1) * 800)
            {
                ALL.coins -= (ALL.levelHP + 1) * 800;
                ALL.levelHP++;
                PlayerPrefs.SetInt("LevelHP", ALL.levelHP);
                PlayerPrefs.SetInt("Coins", ALL.coins);
            }
        }
        else
        {
            GUI.Label(rec, "UPGRADED!", gs);
        }

        rec = new Rect(Screen.width /1.9f, Screen.height /1.57f , Screen.width / 5, Screen.width / 20);
        // Three levels at 200, 400 and 600 coins; each adds 1 to the per-frame score gain.
        if (ALL.levelSC < 3)
        {
            if (GUI.Button(rec, "BUY (COST " + (ALL.levelSC + 1) * 200 + ")", gs) && ALL.coins >= (ALL.levelSC + 1) * 200)
            {
                ALL.coins -= (ALL.levelSC + 1) * 200;
                ALL.levelSC++;
                PlayerPrefs.SetInt("LevelSC", ALL.levelSC);
                PlayerPrefs.SetInt("Coins", ALL.coins);
            }
        }
        else
        {
            GUI.Label(rec, "UPGRADED!", gs);
        }

       rec = new Rect(Screen.width / 1.315f, Screen.height / 1.57f, Screen.width / 5, Screen.width / 20);
        // Three levels at 250, 500 and 750 coins; each takes 1 off the starting Extra.timer value
        // of 20.
        if (ALL.levelSEC < 3)
        {
            if (GUI.Button(rec, "BUY (COST " + (ALL.levelSEC + 1) * 250 + ")", gs)&&ALL.coins>=(ALL.levelSEC+1)*250)
            {
                ALL.coins -= (ALL.levelSEC + 1) * 250;
                ALL.levelSEC++;
                PlayerPrefs.SetInt("LevelSEC", ALL.levelSEC);
                PlayerPrefs.SetInt("Coins", ALL.coins);
            }
        }
        else
        {
            GUI.Label(rec, "UPGRADED!", gs);
        }
    }
    /// <summary>
    /// Hides the shop labels and icons by moving them a full screen away; OnGUI calls it whenever
    /// the shop is closed.
    /// </summary>
    void GuiShopOff()
    {
        Back.pixelOffset = new Vector2(Screen.width, Screen.height);
        Coins.pixelOffset = new Vector2(Screen.width, Screen.height);
        Rect rec = new Rect(Screen.width, Screen.height, Screen.width / 5, Screen.width / 5);
        plusM.pixelInset = rec;
        plusHP.pixelInset = rec;
        plusScore.pixelInset = rec;
        minusSec.pixelInset = rec;
    }

    void OnGUI()
    { 
        if (isOnShop)
        {
            GuiShop();
        }
        if (!isOnShop)
        {
            GuiShopOff();
        }

        if (!started)
        {
            // The buy texture is shown in the menu and moved out of view during a run.
            buy.pixelInset = new Rect(-Screen.width / 2 + 10, Screen.height / 2 - 10 - Screen.height / 2.7f, Screen.height / 2.7f, Screen.height / 2.7f);
            
        }

        if (started)
        {
            buy.pixelInset=new Rect(Screen.width,Screen.height,Screen.height / 2.7f, Screen.height / 2.7f);
            // Score and multiplier go at the top left, the pause button at the top right, and HP
            // at the bottom right.
            Rect r = new Rect(20, Screen.height / 50, Screen.width / 5, Screen.width / 25);
            GUI.Box(r, ALL.score.ToString(), gs);
            Rect rr = new Rect(20, Screen.height / 15, Screen.width / 25, Screen.width / 25);
            GUI.Box(rr, "X"+ALL.multiplier,gs1);
            Rect rrr = new Rect(Screen.width-20-Screen.width/25, 20, Screen.width / 25, Screen.width / 25);
            Rect rrrr = new Rect(Screen.width-20-Screen.width/10,Screen.height - 20 - Screen.width / 7, Screen.width/10, Screen.width / 7);

            GUI.Box(rrrr,ALL.HP + string.Empty, gs2);

            // The pause button is drawn on every pass but only sets paused when the game is not
            // already paused.
            if (GUI.Button(rrr, "|| ||",gs)&&!paused)
            {
                paused = true;
            }
            if (paused)
            {
                GuiPause();
            }

            // A run ends only when HP is exactly 0 and no animation is playing. The high score is
            // saved if beaten, and coins are awarded as multiplier * 10 + score / 1000 with
            // integer division, so multiplier 3 and score 45600 earn 30 + 45 = 75.
            if (ALL.HP == 0 && !anim.isPlaying)
            {
                if (ALL.score > PlayerPrefs.GetInt("HighScore"))
                    PlayerPrefs.SetInt("HighScore", ALL.score);
                ALL.coins += ALL.multiplier * 10 + ALL.score / 1000;
                PlayerPrefs.SetInt("Coins", ALL.coins);
                hs.text = "HIGHSCORE " + PlayerPrefs.GetInt("HighScore");
                started = false;
                anim.Play("AnForC");
            }
        }
    }
}
