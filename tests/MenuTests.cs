/*
 * Drives the main menu through host commands in its 1280×800 layout and checks prefs, globals,
 * sounds and the last frame's drawing. Clicks are screen pixels, so each constant names a button's
 * spot; Flags builds the country grid, five to a row 220 apart with rows 200 apart, so England,
 * index 1, sits at 410,300.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
    const string TwoPlayer = "click 600 440", BeatTheClock = "click 600 570", Music = "click 1200 600", Sound = "click 1200 720",
        Help = "click 60 720", Next = "click 1000 620", Back = "click 200 620", CountryBack = "click 100 630", Escape = "key escape";

    // Country buttons in the order they are laid out, top row then bottom row.
    static readonly (string country, string click)[] Flags = new[] { "Australia", "England", "China", "Scotland", "Wales", "Belgium", "Thailand", "Ireland", "Germany", "Brazil" }
        .Select((c, i) => (c, $"click {190 + 220 * (i % 5)} {300 + 200 * (i / 5)}")).ToArray();

    [Fact]
    public void StartResetsAdFlagsAndTimeAsksForAdsPlaysMusicAndRestoresNames()
    {
        // Prefs are in memory after Engine.Reset, so these stand as if saved by an earlier
        // session.
        PlayerPrefs.SetString("ShowAdmobInterstitial", "Yes");
        PlayerPrefs.SetInt("GamePause", 1);
        PlayerPrefs.SetString("p1n", "Ann");
        PlayerPrefs.SetString("p2n", "Bob");
        Time.timeScale = 0;
        Application.LoadLevel("menu");
        // wait 0 runs no wait frames, but Do's two trailing frames load the menu and then start
        // it.
        Do("wait 0");

        Assert.Equal(("NO", 0, 1f), (PlayerPrefs.GetString("ShowAdmobInterstitial"), PlayerPrefs.GetInt("GamePause"), Time.timeScale));
        // Each is 2 because the constructor's Program.Start already loaded the menu once.
        Assert.Equal((2, 2, 2), (Heard("the banner would show"), Heard("the interstitial would show"), Heard("plays bg_music, looped")));
        Assert.Equal(("Ann", "Bob"), (Global.name1, Global.name2));
        Assert.True(Shows("button TwoPlayerStyle"));

        // Music pref 1 means off, so this reload plays nothing new and the count stays at 2.
        PlayerPrefs.SetInt("music", 1);
        Application.LoadLevel("menu");
        Do("wait 0");
        Assert.Equal(2, Heard("plays bg_music"));
    }

    [Fact]
    public void MusicToggleStopsAndPlaysAndIsSaved()
    {
        var audio = GameObject.Find("Main Menu").GetComponent<AudioSource>();
        Do(Music);
        Assert.Equal((1, false), (PlayerPrefs.GetInt("music"), audio.isPlaying));
        Assert.True(Shows("button music_off"));
        Do(Music);
        Assert.Equal((0, true, true), (PlayerPrefs.GetInt("music"), audio.isPlaying, audio.loop));
    }

    [Fact]
    public void SoundOffSilencesClicksAndOnBringsThemBack()
    {
        Do(Sound, Help, "click 1220 50");
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("sound"), Heard("one shot of click_sound")));
        Do(Sound, Help);
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("sound"), Heard("one shot of click_sound")));
    }

    [Fact]
    public void ShareSetsThePref()
    {
        Do("click 60 600");
        Assert.Equal(1, PlayerPrefs.GetInt("Share"));
    }

    [Fact]
    public void HelpOpensAndClosesByItsButtonOrEscape()
    {
        Do(Help);
        Assert.True(Shows("texture help_bg"));
        // Closes help, as Escape does below.
        Do("click 1220 50");
        Assert.True(Shows("button TwoPlayerStyle"));
        Do(Help, Escape);
        Assert.True(Shows("button TwoPlayerStyle"));
    }

    [Fact]
    public void EscapeOpensTheQuitPromptWhoseNoReturnsAndYesQuits()
    {
        Do(Escape);
        // The 600×300 box sized in Levels.Menu is centred: (1280−600)/2 = 340 and (800−300)/2 =
        // 250.
        Assert.True(Shows("texture quit_bg at 340,250 600x300"));
        Do("click 800 470");
        Assert.True(Shows("button TwoPlayerStyle"));
        Do(Escape, "click 450 470");
        Assert.True(Engine.quit);
        Assert.Equal(1, Heard("the application quits"));
    }

    [Fact]
    public void TwoPlayerSetupCutsAndSavesNamesSlidesInTheVsScreenAndLoadsPlay()
    {
        Do(TwoPlayer, "type ab");
        // A two-letter name does not yet draw the next button.
        Assert.False(Shows("button next"));
        Do("type cdefghijkl", Next, Flags[1].click, "type Bob", Next, Flags[9].click);
        // The ten letters typed are cut to nine, both in Global and in the saved pref.
        Assert.Equal(("abcdefghi", "abcdefghi", "Bob"), (Global.name1, PlayerPrefs.GetString("p1n"), PlayerPrefs.GetString("p2n")));
        Assert.Equal((4, 2), (Global.Player1Country, Global.Player2Country));
        Assert.False(Shows("texture England at 140,250"));
        // The vs screen slides in, so the flag reaches its place only after time passes.
        Do("wait 1");
        Assert.True(Shows("texture England at 140,250") && Shows("texture Brazil at 740,250") && Shows("label \"Bob\" at 740,420"));

        // Set so the next check shows that Next puts the mode back to 0.
        Global.mode = 1;
        Do(Next);
        Assert.Equal((0, "Yes", 1), (Global.mode, PlayerPrefs.GetString("ShowAdmobInterstitial"), Heard("activity indicator starts")));
        // wait 0.4 runs ceil(0.4×64) = 26 frames plus two, still short of the load; 0.1 more
        // crosses it.
        Do("wait 0.4");
        Assert.Equal("menu", Engine.loadedLevel);
        Do("wait 0.1");
        Assert.Equal("play", Engine.loadedLevel);
    }

    [Fact]
    public void EachCountryButtonKeepsItsOwnIndexForBothPlayers()
    {
        Do(TwoPlayer, "type Ann", Next);
        foreach (var (country, click) in Flags)
        {
            Do(click, "type Bob", Next, click);
            // Both players chose the same country, so its flag is drawn twice on the vs screen.
            Assert.Equal(2, Engine.drawn.Count(d => d.StartsWith("texture " + country + " ")));
            // These three steps lead back to player one's country choice for the next pass.
            Do(Back, CountryBack, Back);
            Assert.True(Shows("label \"Select Ann Country...\""));
        }
    }

    [Fact]
    public void EscapeStepsBackOneScreenAtATime()
    {
        // As a solo game leaves it; the back steps must not key on it.
        Global.mode = 1;
        Do(TwoPlayer, "type Ann", Next, Flags[0].click, "type Bob", Next, Flags[0].click);
        Assert.True(Shows("texture vs_tex"));
        Do(Escape);
        Assert.True(Shows("label \"Select Bob Country...\""));
        Do(Escape);
        Assert.True(Shows("field \"Bob\""));
        Do(Escape);
        Assert.True(Shows("label \"Select Ann Country...\""));
        Do(Escape);
        Assert.True(Shows("field \"Ann\""));
        Do(Escape);
        Assert.True(Shows("button TwoPlayerStyle"));
        Do(Escape);
        Assert.True(Shows("texture quit_bg"));
    }

    [Fact]
    public void BeatTheClockLoadsPlayInSoloMode()
    {
        Do(BeatTheClock);
        Assert.Equal((1, "Yes"), (Global.mode, PlayerPrefs.GetString("ShowAdmobInterstitial")));
        // ceil(0.5×64) = 32 frames plus two, about half a second of scaled time.
        Do("wait 0.5");
        Assert.Equal("play", Engine.loadedLevel);
    }

    [Fact]
    public void TheMenuIsScaledToTheScreenClicksIncluded()
    {
        Do("screen 1920 1200", TwoPlayer);
        Assert.True(Shows("texture bg at 0,0 1920x1200"));
        // At 1920×1200 the menu scales by 1.5, so 900,660 is TwoPlayer's 600,440, and the field's
        // 285,427.5 1350x300 is 190,285 900x200 at base size.
        Do("click 900 660");
        Assert.True(Shows("field \"\" at 285,427.5 1350x300"));
    }
}
