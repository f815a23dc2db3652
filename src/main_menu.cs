/*
 * Draws the start menu as screens chosen by boolean flags. OnGUI scales a 1280 by 800 layout to
 * the real screen and draws the first set flag among play, help, quit, first name, first country,
 * second name, second country and versus. Buttons move forward by clearing one flag and setting
 * the next. Update steps backward on Escape or on backClick, which the Back buttons set. Names,
 * countries and mode go into Global's static fields, names also into PlayerPrefs, and
 * showLoadingLevels then loads the play scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class main_menu : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Reference resolution that every Rect below is written in; OnGUI scales it to the actual
    /// screen.
    /// </summary>
    float native_width = 1280;
    float native_height = 800;
    public bool isVS = true;
    /// <summary>
    /// OnGUI's else-if chain draws only the first set flag, in the order play, help, quit, then the
    /// two-player steps.
    /// </summary>
    bool isplay,isquit,ishelp, backClick;

    /// <summary>
    /// Two-player setup steps in order: first name, first country, second name, second country,
    /// then the versus screen.
    /// </summary>
    bool naam1, c1, naam2, c2, vs;
    /// <summary>
    /// Seconds spent on the versus screen, used as the interpolation factor of its slide-in.
    /// </summary>
    float vs_time;

    public GUIStyle labelStyle;

    public GUIStyle AustraliaStyle, BelgiumStyle, BrazilStyle, ChinaStyle, EnglandStyle, GermanyStyle, IrelandStyle, ScotlandStyle, ThailandStyle, WalesStyle, close, BeatTheClockStyle, TwoPlayerStyle,share,music_off,music_on,sound_on,sound_off,help,yes,NoStyle,tbox1,tbox2,next,back;
    public Texture title, bg, playerbg, flagbg, vs_tex, quit_bg, help_bg;
    /// <summary>
    /// Indexed by Global.Player1Country and Player2Country, so it needs ten entries in the order
    /// the flag buttons assign, Australia 0 through Wales 9.
    /// </summary>
    public Texture[] flags = new Texture[10];
    public AudioClip bg_music, click_sound;


    public virtual void  Start()
    {
        isVS = true;
            // The ad key starts as NO here; the mode buttons set it to Yes before loading play.
            PlayerPrefs.SetString ("ShowAdmobInterstitial", "NO");      //      Admob   //
            PlayerPrefs.SetInt ("GamePause", 0);                        //      Admob   //
        // Restores normal time, since ball.endShot sets timeScale to 0 when a game is won;
        // WaitForSeconds in showLoadingLevels would never elapse at 0.
        Time.timeScale = 1;                        //      Admob   //
            print ("Showing Banner at main menu...");                   //      Admob   //
            AdsManager.ShowBanner ();                                   //      Admob   //
            AdsManager.ShowAdmobInterstitial ();                                   //      Admob   //
        // Music preference 0 means on, and a missing key also reads as 0, so music plays by
        // default; sound uses the same convention.
        if (PlayerPrefs.GetInt("music") == 0)
        {
            audio.loop = true;
            audio.clip = bg_music;

            audio.Play();
        }

        // Names saved by an earlier setup prefill the text fields, and the empty default keeps
        // them non-null for the Length checks in OnGUI.
        Global.name1 = PlayerPrefs.GetString("p1n", "");
        Global.name2 = PlayerPrefs.GetString("p2n", "");
        isplay = true;
    }

    /// <summary>
    /// Escape and the on-screen Back step back one screen: a step clears the current flag and sets
    /// the previous screen's, which comes earlier in the chain, so no step runs twice in one Update.
    /// </summary>
    public virtual void  Update()
    {
        // Back buttons set backClick in OnGUI and it is handled here on the next Update, so both
        // inputs share one step-back path.
        if (Input.GetKeyDown(KeyCode.Escape) || backClick)
        {
            // From the main screen, stepping back opens the quit prompt, since isquit is normally
            // false here and the toggle turns it on.
            if (isplay)
            {
                if(PlayerPrefs.GetInt("sound") == 0)
                audio.PlayOneShot(click_sound);
                isplay = false;
                isquit = !isquit;
            }

            if (ishelp)
            {
                ishelp = false;
                isplay = true;
            }

            if (naam1)
            {
                naam1 = false;
                isplay = true;
            }
            if (c1)
            {
                c1 = false;
                naam1 = true;
            }
            if (naam2)
            {
                naam2 = false;
                c1 = true;
            }
            if (c2)
            {
                c2 = false;
                naam2 = true;
            }
            // Leaving vs also rewinds its slide-in for the next visit.
            if (vs)
            {
                vs = false;
                c2 = true;
                vs_time = 0;
            }

            // Cleared even when no screen flag matched, so an old click cannot step back later.
            backClick = false;
        }
    }

    public virtual void  OnGUI()
    {
        // Example: on a 1920 by 1200 screen both ratios are 1.5, so the two-player button at (450,
        // 395, 340, 90) is drawn at (675, 592.5, 510, 135).
        float widthRatio = Screen.width / native_width;
        float heightRatio = Screen.height / native_height;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(widthRatio, heightRatio, 1));

        if (isplay)
        {
            GUI.DrawTexture(new Rect(0, 0, native_width, native_height), bg);

            GUI.DrawTexture(new Rect(200, 80, 890, 230), title);
            // Share only stores 1 under the Share key; nothing else happens here.
            if (GUI.Button(new Rect(20, 550, 110, 110), "", share))
                PlayerPrefs.SetInt("Share", 1);
            // Each toggle shows the current state. With music on, the music_on button is drawn and
            // pressing it saves 1 and stops playback. The off button saves 0 and restarts the
            // looping clip.
            if(PlayerPrefs.GetInt("music") == 0)  {   
                if (GUI.Button(new Rect(1150, 550, 110, 110), "", music_on))                            
                {
                    if(PlayerPrefs.GetInt("sound") == 0)
                    audio.PlayOneShot(click_sound);
                    PlayerPrefs.SetInt("music", 1);
                    audio.Stop();
                }
            }
            else{
                if (GUI.Button(new Rect(1150, 550, 110, 110), "", music_off))
                {
                    if(PlayerPrefs.GetInt("sound") == 0)
                    audio.PlayOneShot(click_sound);
                    PlayerPrefs.SetInt("music", 0);
                    audio.loop = true;
                    audio.clip = bg_music;

                    audio.Play();
                }
            }

            if(PlayerPrefs.GetInt("sound") == 0){
                if (GUI.Button (new Rect (1150, 675, 110, 110), "", sound_on))                
                    PlayerPrefs.SetInt ("sound", 1);
            }
            else{
                if (GUI.Button (new Rect (1150, 675, 110, 110), "", sound_off))
                {
                    if(PlayerPrefs.GetInt("sound") == 0)
                    audio.PlayOneShot(click_sound);
                    PlayerPrefs.SetInt ("sound", 0);
                }
            }

            // Help also clears isquit so the help screen is the one drawn next.
            if (GUI.Button(new Rect(20, 675, 110, 110), "", help))
            {
                if(PlayerPrefs.GetInt("sound") == 0)
                audio.PlayOneShot(click_sound);
                    isplay = false;
                    isquit = false;
                    ishelp = true;
            }

            // Two-player starts the name entry chain; mode is set to 0 only when Next is pressed
            // on the versus screen.
            if (GUI.Button(new Rect(450, 395, 340, 90), "", TwoPlayerStyle))
            {
                if(PlayerPrefs.GetInt("sound") == 0)
                audio.PlayOneShot(click_sound);
                naam1 = true;
                isplay = false;
            }

            // Beat The Clock skips the name and country screens: it sets mode 1 and loads play
            // directly.
            if (GUI.Button(new Rect(435, 530, 340, 90), "", BeatTheClockStyle))
            {
                if(PlayerPrefs.GetInt("sound") == 0)
                audio.PlayOneShot(click_sound);

                Global.mode = 1;
                print ("loading play...Beat The Cock Mode...");                    //      Admob   //
                print ("Showing admob interstitial at Beat The Clock mode..");     //      Admob   //
                PlayerPrefs.SetString ("ShowAdmobInterstitial", "Yes");             //      Admob   //
                StartCoroutine (showLoadingLevels ());                              //      Admob   //
            }
        }

        else if (ishelp)
        {
            GUI.DrawTexture(new Rect(0, 0, native_width, native_height), flagbg);
            GUI.DrawTexture(new Rect(40, 0, 1200, 700), help_bg);
            // Close returns to the main screen and clears both overlay flags.
            if (GUI.Button(new Rect(1180, 10, 85, 85), "", close))
            {
                if(PlayerPrefs.GetInt("sound") == 0)
                audio.PlayOneShot(click_sound);
                isplay = true;
                ishelp = isquit = false;
            }
        }

        //QUIT

        else if (isquit)
        {
            GUI.DrawTexture(new Rect(0, 0, native_width, native_height), bg);
            // Centres the quit panel in the 1280 by 800 layout using the texture's own pixel size.
            GUI.DrawTexture(new Rect((native_width / 2) - (quit_bg.width / 2), (native_height / 2) - (quit_bg.height / 2), quit_bg.width, quit_bg.height), quit_bg);
            if (GUI.Button(new Rect(730, 440, 200, 70), "", NoStyle))
            {
                if(PlayerPrefs.GetInt("sound") == 0)
                audio.PlayOneShot(click_sound);
                isplay = true;
                isquit = false;
            }

            // Application.Quit has effect only in a built player, not in the editor.
            if (GUI.Button(new Rect(360, 440, 200, 70), "", yes))
                Application.Quit();

        }

        //MULTIPLAYER

        else if (naam1)
        {
            GUI.DrawTexture(new Rect(0, 0, native_width, native_height), playerbg);
            // TextField returns the edited text on each pass, so assigning it back is what keeps
            // the typing.
            Global.name1 = GUI.TextField(new Rect(190, 285, 900, 200), Global.name1, tbox1);
            // Next and Back appear only once the name has at least three characters; with fewer,
            // Escape is the only way back.
            if (Global.name1.Length > 2 )
            {
                if (GUI.Button(new Rect(930, 585, 280, 75), "", next))
                {
                    if(PlayerPrefs.GetInt("sound") == 0)
                    audio.PlayOneShot(click_sound);

                    // Names are capped at nine characters before saving, so ABCDEFGHIJKL is stored
                    // as ABCDEFGHI.
                    if (Global.name1.Length > 9) Global.name1 = Global.name1.Substring(0, 9);
                    PlayerPrefs.SetString("p1n", Global.name1);
                    c1 = true;
                    naam1 = false;
                }

                if (GUI.Button(new Rect(70, 585, 280, 75), "", back))
                {
                    backClick = true;
                }
            }
        }

        else if (c1)
        {
            GUI.DrawTexture(new Rect(0, 0, native_width, native_height), flagbg);
            // The prompt shows the name just confirmed on the previous screen.
            GUI.Label(new Rect(0, 100, native_width, 100), "Select " + Global.name1 + " Country...", labelStyle);
            if (GUI.Button(new Rect(50, 600, 265, 70), "", back))
            {
                backClick = true;
            }

            // Each flag button stores its country's index into flags, not its screen position: the
            // top row assigns 0, 4, 3, 7, 9 and the bottom row 1, 8, 6, 5, 2.
            if (GUI.Button(new Rect(90, 240, 212, 146), "", AustraliaStyle))
            {
                Global.Player1Country = 0;
                naam2 = true;
                c1 = false;
            }

            if (GUI.Button(new Rect(310, 240, 212, 146), "", EnglandStyle))
            {
                Global.Player1Country = 4;
                naam2 = true;
                c1 = false;
            }

            if (GUI.Button(new Rect(530, 240, 212, 146), "", ChinaStyle))
            {
                Global.Player1Country = 3;
                naam2 = true;
                c1 = false;
            }

            if (GUI.Button(new Rect(750, 240, 212, 146), "", ScotlandStyle))
            {
                Global.Player1Country = 7;
                naam2 = true;
                c1 = false;
            }

            if (GUI.Button(new Rect(970, 240, 212, 146), "", WalesStyle))
            {
                Global.Player1Country = 9;
                naam2 = true;
                c1 = false;
            }
            if (GUI.Button(new Rect(90, 440, 212, 146), "", BelgiumStyle))
            {
                Global.Player1Country = 1;
                naam2 = true;
                c1 = false;
            }
            if (GUI.Button(new Rect(310, 440, 212, 146), "", ThailandStyle))
            {
                Global.Player1Country = 8;
                naam2 = true;
                c1 = false;

            }
            if (GUI.Button(new Rect(530, 440, 212, 146), "", IrelandStyle))
            {
                Global.Player1Country = 6;
                naam2 = true;
                c1 = false;
            }

            if (GUI.Button(new Rect(750, 440, 212, 146), "", GermanyStyle))
            {
                Global.Player1Country = 5;
                naam2 = true;
                c1 = false;
            }

            if (GUI.Button(new Rect(970, 440, 212, 146), "", BrazilStyle))
            {
                Global.Player1Country = 2;
                naam2 = true;
                c1 = false;
            }
        }

        else if (naam2)
        {
            GUI.DrawTexture(new Rect(0, 0, native_width, native_height), playerbg);
            GUI.DrawTexture(new Rect(0, 0, native_width, native_height), playerbg);
            // Same entry rules as the first name, saved under p2n.
            Global.name2 = GUI.TextField(new Rect(190, 285, 900, 200), Global.name2, tbox2);
            if (Global.name2.Length > 2)
            {
                if (GUI.Button(new Rect(930, 585, 280, 75), "", next))
                {
                    isVS = true;
                    if(PlayerPrefs.GetInt("sound") == 0)
                    audio.PlayOneShot(click_sound);
                    if (Global.name2.Length > 9) Global.name2 = Global.name2.Substring(0, 9);
                    PlayerPrefs.SetString("p2n", Global.name2);
                    c2 = true;
                    naam2 = false;
                }

                if (GUI.Button(new Rect(70, 585, 280, 75), "", back))
                {
                    backClick = true;
                }
            }
        }

        else if (c2)
        {
            GUI.DrawTexture(new Rect(0, 0, native_width, native_height), flagbg);
            GUI.Label(new Rect(0, 100, native_width, 100), "Select " + Global.name2 + " Country...", labelStyle);
            if (GUI.Button(new Rect(50, 600, 265, 70), "", back))
            {
                backClick = true;
            }

            // Same index mapping as the first player's buttons, now written to Player2Country and
            // leading to the versus screen.
            if (GUI.Button(new Rect(90, 240, 212, 146), "", AustraliaStyle))
            {
                Global.Player2Country = 0;
                vs = true;
                c2 = false;
            }

            if (GUI.Button(new Rect(310, 240, 212, 146), "", EnglandStyle))
            {
                Global.Player2Country = 4;
                vs = true;
                c2 = false;
            }
            if (GUI.Button(new Rect(530, 240, 212, 146), "", ChinaStyle))
            {
                Global.Player2Country = 3;
                vs = true;
                c2 = false;
            }

            if (GUI.Button(new Rect(750, 240, 212, 146), "", ScotlandStyle))
            {
                Global.Player2Country = 7;
                vs = true;
                c2 = false;
            }
            if (GUI.Button(new Rect(970, 240, 212, 146), "", WalesStyle))
            {
                Global.Player2Country = 9;
                vs = true;
                c2 = false;
            }
            if (GUI.Button(new Rect(90, 440, 212, 146), "", BelgiumStyle))
            {
                Global.Player2Country = 1;
                vs = true;
                c2 = false;
            }

            if (GUI.Button(new Rect(310, 440, 212, 146), "", ThailandStyle))
            {
                Global.Player2Country = 8;
                vs = true;
                c2 = false;
            }
            if (GUI.Button(new Rect(530, 440, 212, 146), "", IrelandStyle))
            {
                Global.Player2Country = 6;
                vs = true;
                c2 = false;
            }
            if (GUI.Button(new Rect(750, 440, 212, 146), "", GermanyStyle))
            {
                Global.Player2Country = 5;
                vs = true;
                c2 = false;
            }
            if (GUI.Button(new Rect(970, 440, 212, 146), "", BrazilStyle))
            {
                Global.Player2Country = 2;
                vs = true;
                c2 = false;
            }

            if (isVS)
                isVS = false;
        }

        else if (vs)
        {
            GUI.DrawTexture(new Rect(0, 0, native_width, native_height), flagbg);
            // Mathf.Lerp clamps its factor to 0 to 1, so the slide-in lasts one second and then
            // holds. At vs_time 0.5 the vs image is at y 135 and the first flag at x -130.
            vs_time += Time.deltaTime;
            GUI.DrawTexture(new Rect(580, Mathf.Lerp(-100, 370, vs_time), 100, 100), vs_tex);
            GUI.DrawTexture(new Rect(Mathf.Lerp(-400, 140, vs_time), 250, 400, 278), flags[Global.Player1Country]);
            GUI.DrawTexture(new Rect(Mathf.Lerp(1680, 740, vs_time), 250, 400, 278), flags[Global.Player2Country]);
            GUI.Label(new Rect(Mathf.Lerp(-430, 140, vs_time), 290, 350, 100), Global.name1, labelStyle);
            GUI.Label(new Rect(Mathf.Lerp(1680, 740, vs_time), 420, 350, 100), Global.name2, labelStyle);
            if (GUI.Button(new Rect(930, 585, 280, 75), "", next))
            {
                if(PlayerPrefs.GetInt("sound") == 0)
                audio.PlayOneShot(click_sound);
                // In mode 0, ball records a missed first contact or a wrong first ball as a foul.
                Global.mode = 0;

                print ("loading play...Tow player VS mode...");                 //      ADMOB   //
                    print ("Showing admob interstitial at Player VS mode..");   //      ADMOB   //
                PlayerPrefs.SetString ("ShowAdmobInterstitial", "Yes");         //      ADMOB   //
                    StartCoroutine(showLoadingLevels());                        //      ADMOB   //
            }
            
            // Back returns to the second country screen through Update's step-back chain.
            if (GUI.Button(new Rect(70, 585, 280, 75), "", back))
            {
                backClick = true;
                isVS = true;
            }
        }
        
    }

    /// <summary>
    /// Shows the large activity indicator, waits half a second of scaled time, then loads the scene
    /// named play. Global's static fields keep their values across the load.
    /// </summary>
    public virtual IEnumerator showLoadingLevels()                      //      Admob   //
    {
            Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);   //      Admob   //
            Handheld.StartActivityIndicator ();                         //      Admob   //

            yield return new WaitForSeconds (0.5F);                     //      Admob   //

            print ("Now runing...");                                    //      Admob   //
            Application.LoadLevel ("play");                             //      Admob   //
    }
}
