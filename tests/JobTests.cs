/*
 * Drives the game through the Play base class: each test sends host commands (frames, click, tap,
 * enter, hit, send, key, load, pause, resume) to a freshly started engine, then checks the printed
 * text and the live scene, through Shown for an active object found by path and Text for a label.
 * Frame counts stand for time, with Time.deltaTime fixed at 1/60 in the stubs, so a delayed screen
 * is checked just before and just after it appears. Several tests seed progress through
 * GameManager first, and L, set only by StartLevel, prefixes the playing tollgate's paths.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each job of the game, played as the player would.
public class JobTests : Play
{
    [Fact]
    public void MainMenuShowsSavedSettingsLoadsAdsAndPlaysMusic()
    {
        // The first start with an empty save folder prints the main-init event; after Restart,
        // which keeps the folder, it must not come again.
        Assert.Contains("Event GameFlow_Step_1_MainInit", Run("frames 1"));
        SaveGameData.SetAudioData(true);
        var menu = Restart();
        // Audio was saved on, so its open icon shows; vibration was never set, so its closed icon
        // shows.
        Assert.True(Shown("AudioOpen") && !Shown("AudioClose") && Shown("VibratClose") && !Shown("VibratOpen"));
        Assert.Contains("InterstitialAd loaded", menu);
        Assert.Contains("BannerAd shows", menu);
        Assert.True(SoundControl.Singleton.IsMusicPlaying());
        Assert.DoesNotContain("GameFlow_Step_1_MainInit", menu);
    }

    [Fact]
    public void AudioToggleSavesSwapsIconsAndStopsMusicAndSounds()
    {
        // Clicking the closed icon turns audio on: the flag is saved, the icons swap and the main
        // music starts.
        var on = Run("frames 2", "click AudioClose");
        Assert.True(SaveGameData.GetAudioData() && Shown("AudioOpen") && !Shown("AudioClose"));
        Assert.True(SoundControl.Singleton.IsMusicPlaying());
        Assert.Contains("Music plays: Sounds/main_music", on);
        // With audio off again, pressing Start prints no start-game sound, though the click sound
        // still appears in the output of the two clicks.
        var off = Run("click AudioOpen", "click Start");
        Assert.False(SaveGameData.GetAudioData() || SoundControl.Singleton.IsMusicPlaying());
        Assert.True(Shown("AudioClose") && !Shown("AudioOpen"));
        Assert.Contains("Sound: Sounds/click", off);
        Assert.DoesNotContain("Sound: Sounds/start_game", off);
    }

    [Fact]
    public void VibrationToggleSavesSwapsIconsAndTapsVibrate()
    {
        // Vibration is turned on before the level, so the bomb tap vibrates, unlike in the tap
        // test below where it stays off.
        Run("frames 2", "click VibratClose");
        Assert.True(SaveGameData.GetVibratData() && Shown("VibratOpen") && !Shown("VibratClose"));
        StartLevel();
        Assert.Contains("Handheld.Vibrate", Run($"tap {L}prop/Bomb"));
    }

    [Fact]
    public void StartGameFadesToBlackThenPlaysTheSelectedLevel()
    {
        // Start is tapped at frame 2, while the entry fade is still running: the fade to black
        // takes over from it, and the level loads.
        var fading = Run("frames 2", "click Start", "frames 10");
        // Ten frames after the click the fade's alpha is already above 0.9 while the main scene is
        // still up.
        Assert.True(Shown("MainScene") && GameObject.Find("Fade").GetComponent<RawImage>().color.a > 0.9f);
        Assert.Contains("Event GameFlow_Step_2_StartGame", fading);
        // 21 more frames, 31 after the click as in StartLevel, bring up level 1; no rating dialog
        // here, while level 3 asks for one.
        var level = Run("frames 21");
        Assert.Equal("Level: 1", Text("GameingUI/Level"));
        Assert.DoesNotContain("AppRater", level);
    }

    [Fact]
    public void BigLevelTilesShowStarsOrTheirLimit()
    {
        // One finished level with two stars: big level 1 shows 2 of 30 and range 1-10, while big
        // level 2 stays locked with its limit of 24 and range 11-20.
        GameManager.Singleton.SetCompleteLevel(2);
        Run("frames 2", "click Select", "frames 31");
        Assert.True(Shown("BigLevelScene") && !Shown("BigLevel1/Locked") && !Shown("BigLevel2/Unlock"));
        Assert.Equal("2/30", Text("BigLevel1/Unlock/Stars"));
        Assert.Equal("1-10", Text("BigLevel1/Unlock/Level"));
        Assert.Equal("24", Text("BigLevel2/Locked/Stars"));
        Assert.Equal("11-20", Text("BigLevel2/Locked/Level"));
    }

    [Fact]
    public void LevelListShowsOpenLevelsWithStarsAndGoesBack()
    {
        GameManager.Singleton.SetCompleteLevel(2);
        Run("frames 2", "click Select", "frames 31", "click BigLevel1/Unlock", "frames 31");
        // Level 1 shows two of three stars, level 2 is open with none, and level 3 is locked.
        Assert.Equal("2/150", Text("Stars"));
        Assert.Equal("1", Text("Level1/Unlock/Level"));
        Assert.True(Shown("Level1/Unlock/Star2") && !Shown("Level1/Unlock/Star3"));
        Assert.True(Shown("Level2/Unlock") && !Shown("Level2/Unlock/Star1"));
        Assert.Equal("3", Text("Level3/Locked/Level"));
        Assert.False(Shown("Level3/Unlock"));
        Run("click Back", "frames 31");
        Assert.True(Shown("BigLevelScene") && !Shown("LevelScene"));
    }

    [Fact]
    public void PickingAnOpenLevelPlaysIt()
    {
        // Finishing level 1 opens level 2, so its tile can be picked.
        GameManager.Singleton.SetCompleteLevel(1);
        Run("frames 2", "click Select", "frames 31", "click BigLevel1/Unlock", "frames 31", "click Level2/Unlock", "frames 31");
        Assert.Equal("Level: 2", Text("GameingUI/Level"));
    }

    [Fact]
    public void LevelStartShowsOnlyItsLayoutWithHintsRatingAdsAndAnalytics()
    {
        // Only GameScene3 of the tollgates is active; the plain hint shows, Hint1 waits for a
        // video, and four tappable elements are counted.
        var start = StartLevel(3);
        Assert.True(Shown("Tollgate/GameScene3") && !Shown("Tollgate/GameScene1") && !Shown("Tollgate/GameScene4"));
        Assert.True(Shown(L + "Hint/Hint") && !Shown(L + "Hint/Hint1"));
        Assert.Contains("InitTapElementCount: 4", start);
        Assert.Contains("AppRater shows the rating dialog", start);
        Assert.Contains("BannerAd shows", start);
        Assert.Contains("GA start level_3", start);
    }

    [Fact]
    public void TapsBreakBoardsBombsPushAndVanishAndTheFanBlows()
    {
        StartLevel();
        var bomb = Run($"tap {L}prop/Bomb");
        // First tap of level 1 counts 1 of CountMax 4; vibration was never turned on, so no
        // vibrate line.
        Assert.Contains("Event GameScene_Click: level: 1 : clickCount: 1 CountMax: 4", bomb);
        Assert.DoesNotContain("Handheld.Vibrate", bomb);
        Assert.True(GameObject.Find(L + "Board/Board").GetComponent<Rigidbody2D>().velocity.x > 0);
        Run("frames 62");
        Assert.False(Shown(L + "prop/Bomb"));
        // Three more taps make four; 62 frames later the tapped pieces are gone.
        Run($"tap {L}prop/BombBall", $"tap {L}Board/Board", $"tap {L}Board/Ice", "frames 62");
        Assert.False(Shown(L + "Board/Board") || Shown(L + "Board/Ice") || Shown(L + "prop/BombBall"));
        // After the last tap the hint button is hidden, and it returns within 60 more frames.
        Assert.False(Shown("GameingUI/Hint"));
        Run("frames 60");
        Assert.True(Shown("GameingUI/Hint"));
        var hero = GameObject.Find(L + "Hero/Hero").GetComponent<Rigidbody2D>();
        // Two fan taps ten frames apart; from then the hero's x speed must be positive and hold
        // unchanged over 30 frames.
        Run($"tap {L}prop/Fan", "frames 10", $"tap {L}prop/Fan");
        float speed = hero.velocity.x;
        Run("frames 30");
        Assert.True(speed > 0 && hero.velocity.x == speed);
    }

    [Fact]
    public void StarsCountOnceAndTheirAnimationEventsPlay()
    {
        StartLevel();
        // The star is collected within one frame, so entering it again finds no object and the
        // count stays 1.
        Run($"enter {L}Hero/Hero {L}Stars/Star1", "frames 1");
        Assert.Contains("No object", Run($"enter {L}Hero/Hero {L}Stars/Star1"));
        Assert.Equal(1, GameScene.Singleton.GetStarNum());
        Assert.True(Shown("GameingUI/Star1") && !Shown("GameingUI/Star2"));
        // 73 frames after the finish the win screen is up; the StarKeyPoint animation event for
        // star 1 is then sent by hand.
        Run($"hit {L}Hero/Hero {L}Finishs/Finish", "frames 73");
        var events = Run("send GameOver/Stars StarKeyPoint 1");
        Assert.Contains("starSoundstar1", events);
        Assert.Contains("Particles play: Par1", events);
    }

    [Fact]
    public void WinShowsTheLevelSavesStarsOpensTheNextAndOffersFullStars()
    {
        StartLevel(4);
        // Two stars and the finish in level 4: one frame later the finish's animator is in the
        // People2 state.
        Run($"enter {L}Hero/Hero {L}Stars/Star1", $"enter {L}Hero/Hero {L}Stars/Star2", $"hit {L}Hero/Hero {L}Finishs/Finish", "frames 1");
        Assert.True(GameObject.Find(L + "Finishs/Finish").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Base Layer.People2"));
        // The win screen is still hidden after 71 frames and appears by 73.
        Run("frames 70");
        Assert.False(Shown("GameOver"));
        Run("frames 2");
        Assert.Equal("Level: 4", Text("GameOver/Level"));
        // Level 4 sits at index 3: its two stars are saved and level 5, at index 4, is opened.
        Assert.True(SaveGameData.GetUserInfo().tollgateList[3].currStar == 2 && Player.tollgateList[4].isOpen);
        Assert.False(Shown("GameOver/Replay") || Shown("GameOver/AllStar"));
        // Replay and the other buttons come 61 frames later, with exactly one interstitial in that
        // span.
        var end = Run("frames 61");
        Assert.True(Shown("GameOver/Replay") && Shown("GameOver/Play") && Shown("GameOver/Main"));
        Assert.Equal(1, Count(end, "InterstitialAd shows"));
        // Taking the full-stars offer raises the saved count from two to three.
        Run("click GameOver/AllStar");
        Assert.Equal(3, SaveGameData.GetUserInfo().tollgateList[3].currStar);
    }

    [Theory]
    [InlineData("Hero/Hero")]
    [InlineData("Finishs/Finish")]
    public void TouchingABlockFailsTheLevel(string who)
    {
        StartLevel(4);
        // Either the hero or the finish touching the block fails level 4; as with a win, the
        // screen comes between frames 71 and 73.
        Run($"hit {L}{who} {L}Block", "frames 71");
        Assert.False(Shown("GameFail"));
        var fail = Run("frames 2");
        Assert.Equal("Level: 4", Text("GameFail/Level"));
        Assert.Contains("GA fail level_4", fail);
        Assert.Contains("InterstitialAd shows", fail);
        Assert.False(Player.tollgateList[3].isComplete);
    }

    [Fact]
    public void HintButtonPlaysAVideoForTheHintWhichFadesWhenTheHeroMoves()
    {
        StartLevel(3);
        Assert.True(Shown("GameingUI/Hint"));
        // The Tips video makes Hint1 active, so its arrow can be found.
        Assert.Contains("VideoAd plays", Run("click GameingUI/Tips"));
        var arrow = GameObject.Find(L + "Hint/Hint1/Arrow").GetComponent<SpriteRenderer>();
        // Once a fan tap moves the hero, 20 frames bring the arrow's alpha under one half.
        Run($"tap {L}prop/Fan", "frames 20");
        Assert.True(arrow.color.a < 0.5f);
    }

    [Fact]
    public void RetryNextAndHome()
    {
        StartLevel();
        Run($"hit {L}Hero/Hero {L}Finishs/Finish", "frames 140", "click GameOver/Play", "frames 31");
        Assert.Equal("Level: 2", Text("GameingUI/Level"));
        // L still names GameScene1, since only StartLevel sets it, so level 2's paths are spelled
        // out.
        Run($"hit Tollgate/GameScene2/Hero/Hero Tollgate/GameScene2/Block", "frames 73", "click GameFail/Retry", "frames 31");
        Assert.True(Text("GameingUI/Level") == "Level: 2" && !Shown("GameFail"));
        Run($"hit Tollgate/GameScene2/Hero/Hero Tollgate/GameScene2/Block", "frames 73", "click GameFail/Home", "frames 31");
        Assert.True(Shown("MainScene") && !Shown("GameScene"));
    }

    [Fact]
    public void ComingBackAfterNinetySecondsShowsAnInterstitial()
    {
        // A pause and resume with no time between shows no interstitial.
        Assert.DoesNotContain("InterstitialAd shows", Run("frames 1", "pause", "resume"));
        Run("pause");
        var pauseTime = typeof(DOGlobalAD).GetField("pauseTime", BindingFlags.NonPublic | BindingFlags.Instance);
        // The pause stamp is private; taking 90 from it makes the pause 90 seconds long, which
        // brings an interstitial on resume.
        pauseTime.SetValue(DOGlobalAD.Singleton, (long)pauseTime.GetValue(DOGlobalAD.Singleton) - 90);
        Assert.Contains("InterstitialAd shows", Run("resume"));
    }

    [Fact]
    public void FailedAdLoadsAreRetriedAndTheHintButtonWaitsForAVideo()
    {
        // Ad loads fail from the restart on, so the video fails and the Tips button is disabled.
        DAP.Ad.LoadsFail = true;
        Assert.Contains("VideoAd failed to load", Restart());
        StartLevel();
        Assert.Contains("Button disabled", Run("click GameingUI/Tips"));
        DAP.Ad.LoadsFail = false;
        // Once loads are allowed, no retry lands within 850 frames, about 14.2 seconds at 1/60
        // each, but one does within 910, about 15.2 seconds.
        Assert.DoesNotContain("VideoAd loaded", Run("frames 850"));
        Assert.Contains("VideoAd loaded", Run("frames 60"));
        Assert.Contains("VideoAd plays", Run("frames 20", "click GameingUI/Tips"));
    }

    [Fact]
    public void RankSceneReportsScoresOpensTheRankPageAndEscapes()
    {
        var rank = Run("load DuRankTest", "frames 1", "click Report Score Button", "click Report Score Button", "click Rank Page Button");
        // Two reports send 100 then 101 for userName, with the click's log line between them.
        Assert.Contains("DuRank reported: userName 100\nReport Score Button Clicked\nDuRank reported: userName 101", rank.Replace("\r", ""));
        Assert.Contains("DuRank rank page", rank);
        // Escape leaves the rank scene for the main menu.
        Run("key Escape", "frames 1");
        Assert.True(Shown("MainScene") && !Shown("DuRankTest"));
    }

    [Fact]
    public void SavedDataSurvivesARestartAndRoundTripsInBinary()
    {
        Run("frames 2", "click AudioClose", "click VibratClose");
        GameManager.Singleton.SetCompleteLevel(2);
        GameManager.Singleton.SetNextLevel();
        Assert.DoesNotContain("GameFlow_Step_1_MainInit", Restart());
        Assert.True(Shown("AudioOpen") && Shown("VibratOpen"));
        Assert.True(Player.tollgateList[0].currStar == 2 && Player.tollgateList[1].isOpen);
        // The selected level read back after Restart is the very list entry, not an equal copy.
        Assert.Same(Player.tollgateList[1], GameManager.Singleton.GetSelectLevel());

        // ClearAll wipes the saved settings; the user is then saved again and loaded back.
        SaveGameData.ClearAll();
        Assert.False(SaveGameData.GetVibratData());
        SaveGameData.SetAudioData(true);
        SaveGameData.SetUserInfo(Player);
        Assert.True(SaveGameData.GetAudioData());
        var user = SaveGameData.GetUserInfo();
        Assert.Same(user.tollgateList[1], user.selectLevelInfo);
        Assert.Equal(2, user.tollgateList[0].currStar);
        // The saved user file does not start with '{', so it is not written as a JSON object.
        Assert.NotEqual((byte)'{', System.IO.File.ReadAllBytes(System.IO.Path.Combine(Application.persistentDataPath, "userplayer"))[0]);
    }
}
