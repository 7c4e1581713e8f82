/*
 * Plays the game's levels end to end by feeding text commands (click, drive, key, wait) through
 * the helpers of Game, then checks the result in PlayerPrefs, HUD texts, the panels in play.UI,
 * Time.timeScale and the objects in Engine.objects. Each test opens with Commands.Start, directly
 * or through Level, before any helper looks up the car, a bay or GamePlay, because those are found
 * in the loaded scene. Several tests write shared static state, such as timer.timeLeft,
 * RandomAd.AdNumber and the Coin pref, so that they can force a timeout, a banner or a purchase
 * without playing it out.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : Game
{
    /// <summary>
    /// Takes the first object tagged Player as the car; the decoy in
    /// BayGunTurnsToTheNearestTargetFiresAndPicksAgain carries the same tag, and that test reads
    /// Car only before the decoy exists.
    /// </summary>
    static GameObject Car { get { return GameObject.FindGameObjectsWithTag("Player")[0]; } }

    /// <summary>
    /// Bay i is the i-th child of the level's EnemyContainer; level 1 uses child 0, and level 9
    /// uses children 0 and 1.
    /// </summary>
    static GameObject Bay(GamePlay play, int i) { return play.EnemyContainer.transform.GetChild(i).gameObject; }

    /// <summary>
    /// Reads the material colour of the bay's first child, which the tests expect to be
    /// Color32(102, 255, 255, 255) while the car parks and yellow once it drives off.
    /// </summary>
    static Color BayColour(GamePlay play, int i) { return Bay(play, i).transform.GetChild(0).GetComponent<Renderer>().material.color; }

    /// <summary>
    /// Gives null while the title panel UI[0] is hidden, so a title check fails on a hidden panel
    /// instead of matching text left over from an earlier showing.
    /// </summary>
    static string Title(GamePlay play) { return play.UI[0].activeSelf ? Text("Title") : null; }

    /// <summary>
    /// The car's missiles and the bay guns' missiles share this name, so tests tell them apart by
    /// their exact position.
    /// </summary>
    static GameObject[] Missiles() { return Engine.objects.Where(g => g.name == "Missile(Clone)").ToArray(); }

    [Fact]
    public void LevelStartPlacesTheCarAndBaysAndCountsDownToTheHud()
    {
        Commands.Start();
        // Loads level 1 without the menu clicks and the saved progress that Level adds.
        Play("click LevelSelection.levelLoad 1_Level", "wait 3.2");
        GamePlay play = Gameplay;
        Assert.Equal(Vector3.zero, Car.transform.position);
        Assert.True(GameObject.Find("Props1(Clone)"));
        Assert.False(Bay(play, 0).activeSelf);
        Assert.Equal(new Vector3(20, 0, 0), Bay(play, 0).transform.position);
        // At 3.2 s the timer still holds 77, so it has not started counting during the countdown.
        Assert.Equal(77, timer.timeLeft);
        // The waits add up to 4.5, 5.5 and 6.5 s after loading, when the countdown reads 2, 1 and
        // GO!.
        Assert.Equal(new[] { "2", "1", "GO!" }, new[] { "wait 1.3", "wait 1", "wait 1" }.Select(w => { Play(w); return Text("Count"); }));
        Play("wait 1.5");
        // At 8 s, the same point that Level waits to, the timer text already reads 76, one below
        // the 77 seen at 3.2 s.
        Assert.Equal(new[] { "100 %", "P : 1", "0", "76" }, new[] { "P_txt", "parking_txt", "coin_txt", "Timer" }.Select(Text));
        Assert.Equal(100, Find<Slider>("Health").value);
        // Bay 0, hidden at 3.2 s, is now shown, together with the mini map and the bay's map item.
        Assert.True(Bay(play, 0).activeSelf && play.miniMap.enabled && Bay(play, 0).GetComponent<bl_MiniMapItem>().enabled);
        Assert.Equal(new Vector3(0, 1.7f, -0.6f), play.arrow.transform.localPosition);
        Assert.Equal(new[] { false, true }, play.tut.Select(t => t.activeSelf));
        Play("click GamePlay.hideTutorial");
        Assert.False(play.UI[5].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("UIcheck"));
    }

    [Fact]
    public void TimerCountsDownInWholeSecondsAndOffersMoreTimeAtZero()
    {
        GamePlay play = Level(1);
        // Level leaves the clock at 8 s, so 2.4 s more should put timeLeft between 73.5 and 74.5;
        // the HUD shows it rounded down, so 74.1 shows as 74.
        Play("wait 2.4");
        Assert.Equal(Mathf.Floor(timer.timeLeft).ToString(), Text("Timer"));
        Assert.InRange(timer.timeLeft, 73.5f, 74.5f);
        // Setting timeLeft to 0.5 and waiting 1 s runs the timer out without playing the whole
        // level.
        timer.timeLeft = 0.5f;
        Play("wait 1");
        Assert.True(play.UI[7].activeSelf);
        Assert.Equal(0, Time.timeScale);
        // getMoreTime leaves 29 to 30 s, sets timeScale back to 1 and brings back the HUD, UI[1].
        Play("click GamePlay.getMoreTime");
        Assert.InRange(timer.timeLeft, 29, 30);
        Assert.Equal(1, Time.timeScale);
        Assert.True(play.UI[1].activeSelf);
        // In timeIncrease mode the timer counts up: one second later it is between 30 and 31.
        play.timeType = GamePlay.TimeType.timeIncrease;
        Play("wait 1");
        Assert.InRange(timer.timeLeft, 30, 31);
    }

    [Fact]
    public void ParkingInEachBayCountsItDownAndPays()
    {
        GamePlay play = Level(9);
        Assert.Equal(new Vector3(80, 0, 30), Car.transform.position);
        EnemyHealth[] bays = { Bay(play, 0).GetComponent<EnemyHealth>(), Bay(play, 1).GetComponent<EnemyHealth>() };
        Assert.Equal(new[] { 0.4f, 0.5f, 4, 4 }, bays.Select(b => b.health).Concat(bays.Select(b => b.gun.GetComponent<WeaponLauncher>().FireRate)));
        // drive 60 30 0 puts the car on bay 0. Within 0.5 s the bay is Color32(102, 255, 255,
        // 255), which converts to (0.4, 1, 1, 1) because each byte is divided by 255, for example
        // 102 / 255 = 0.4.
        Play("drive 60 30 0", "wait 0.5");
        Assert.Equal((Color)new Color32(102, 255, 255, 255), BayColour(play, 0));
        // 3.5 s after parking, bay 0 is used up: it is hidden, its map item is off, bay 1 stays,
        // and the HUD shows one bay left and 100 coins.
        Play("wait 3");
        Assert.False(Bay(play, 0).activeSelf);
        Assert.False(Bay(play, 0).GetComponent<bl_MiniMapItem>().enabled);
        Assert.True(Bay(play, 1).activeSelf);
        Assert.Equal(new[] { "P : 1", "100" }, new[] { Text("parking_txt"), Text("coin_txt") });
        // The guide arrow turns toward the remaining bay; a dot product above 0.99 between unit
        // vectors means an angle under about 8 degrees.
        Assert.True(Vector3.Dot(play.arrow.transform.forward, (Bay(play, 1).transform.position - play.arrow.transform.position).normalized) > 0.99f);
        // Parking in bay 1 as well completes the level, and the Coin pref ends at 300.
        Play("drive 120 30 0", "wait 4");
        Assert.Equal(300, PlayerPrefs.GetInt("Coin"));
        Assert.Equal("LEVEL COMPLETED", Title(play));
    }

    [Fact]
    public void NoParkingWhileTouchingALineMovingOrFacingAway()
    {
        GamePlay play = Level(1);
        // Each pose differs from the parking pose, drive 20 0 0, in one argument: the first, the
        // second, an added fourth, or the third. Each waits 4 s, longer than the 3.2 s that
        // completes level 1 when the car parks, yet one bay stays left every time.
        foreach (string drive in new[] { "drive 21.5 0 0", "drive 20 -2.3 0", "drive 20 0 0 1", "drive 20 0 180" })
        {
            Play(drive, "wait 4");
            Assert.Equal(1, GamePlay.ParkingAreaLeft);
        }
        // Driving off to (40, 0, 0) turns the bay back to yellow.
        Play("drive 40 0 0", "wait 0.1");
        Assert.Equal(Color.yellow, BayColour(play, 0));
    }

    [Fact]
    public void LevelCompleteOpensTheNextLevelAndAddsTheScore()
    {
        GamePlay play = Level(1);
        // Output captures the console, where the interstitial ad writes its line.
        string output = Output("drive 20 0 0", "wait 3.2");
        Assert.Contains("Ad: shows the interstitial", output);
        Assert.Equal("LEVEL COMPLETED", Title(play));
        // Next is shown and Retry is not, whereas the failed panel in
        // EndPanelShowsItsTitleAndButtonsInPlace shows Retry.
        Assert.True(GameObject.Find("Next") && !GameObject.Find("Retry"));
        // Car1Level moves from 0, which Level(1) wrote, to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Car1Level"));
        // The score is 1000, plus ten times the 100 coins, plus ten times the whole seconds left;
        // with 74 s left that gives 1000 + 1000 + 740 = 2740.
        int score = 1000 + 100 * 10 + (int)timer.timeLeft * 10;
        Assert.Equal(score, PlayerPrefs.GetInt("TotalScore"));
        // The score text steps through the score, the time and the coins, one second apart.
        Assert.Equal(new[] { "Score : " + score, "Time : " + (int)timer.timeLeft, "Coin : 100" },
            new[] { "wait 0", "wait 1", "wait 1" }.Select(w => { Play(w); return Text("score_txt"); }));
    }

    [Fact]
    public void NextLevelOpensOncePerLevelAndNotPastTwenty()
    {
        Level(1);
        // Completing level 1 twice, with a Retry in between, still leaves Car1Level at 1, so a
        // replay does not open another level.
        Play("click GamePlay.enemyDown", "click GamePlay.Retry", "wait 5", "click GamePlay.enemyDown");
        Assert.Equal(1, PlayerPrefs.GetInt("Car1Level"));
        GamePlay play = Level(20);
        // Level(20) writes Car1Level 19 and also clicks the page arrow, as Level does above level
        // 10; completing level 20 leaves the value at 19 and shows GAME WIN.
        Play("click GamePlay.Retry", "wait 5", "click GamePlay.enemyDown", "click GamePlay.enemyDown", "click GamePlay.enemyDown", "click GamePlay.enemyDown");
        Assert.Equal(19, PlayerPrefs.GetInt("Car1Level"));
        Assert.Equal("GAME WIN", Text("Title"));
    }

    [Fact]
    public void DamageLowersLifeNotBelowZeroThenOffersMoreLife()
    {
        GamePlay play = Level(1);
        // collisioneffect takes that much life: 100 - 30 = 70, shown as 70 % and on the Health
        // slider.
        Play("click GamePlay.collisioneffect 30");
        Assert.Equal("70 %", Text("P_txt"));
        Assert.Equal(70, Find<Slider>("Health").value);
        // A further 100 from 70 stops at 0, not -30, and opens the more-life panel, UI[6].
        Play("click GamePlay.collisioneffect 100");
        Assert.Equal(0, play.life);
        Assert.True(play.UI[6].activeSelf);
        // getMoreLife restores 50 and returns to the HUD; after another 50 of damage,
        // cancelMoreLife fails the level.
        Play("click GamePlay.getMoreLife");
        Assert.Equal(50, play.life);
        Assert.True(play.UI[1].activeSelf);
        Play("click GamePlay.collisioneffect 50", "click GamePlay.cancelMoreLife");
        Assert.Equal("LEVEL FAILED", Title(play));
    }

    [Fact]
    public void WithoutARewardedAdTheLevelFailsOrTimesOut()
    {
        GamePlay play = Level(1);
        // NoAds clears Advertisement.isInitialized by reflection, so the same damage that opened
        // UI[6] in the test above now fails the level at once.
        NoAds();
        Play("click GamePlay.collisioneffect 100");
        Assert.Equal("LEVEL FAILED", Title(play));
        play = Level(1);
        NoAds();
        // When time runs out without ads, the level ends straight in TIME OVER.
        timer.timeLeft = 0.1f;
        Play("wait 0.2");
        Assert.Equal("TIME OVER", Title(play));
        play = Level(1);
        NoAds();
        // Asking for more time without ads also gives TIME OVER.
        Play("click GamePlay.getMoreTime");
        Assert.Equal("TIME OVER", Title(play));
    }

    [Fact]
    public void MoreLifeAndTimeCostCoinsInTimeIncreaseModeAndCancelEndsTheLevel()
    {
        GamePlay play = Level(1);
        // With 300 coins in timeIncrease mode: 60 damage leaves 40 life and getMoreLife makes it
        // 90. getMoreTime adds exactly 30 s, because no wait runs between the clicks, and the two
        // purchases together cost 100 coins.
        play.timeType = GamePlay.TimeType.timeIncrease;
        PlayerPrefs.SetInt("Coin", 300);
        float time = timer.timeLeft;
        Play("click GamePlay.collisioneffect 60", "click GamePlay.getMoreLife", "click GamePlay.getMoreTime");
        Assert.Equal(90, play.life);
        Assert.Equal(time + 30, timer.timeLeft);
        Assert.Equal(200, PlayerPrefs.GetInt("Coin"));
        // cancelMoreTime ends the level with TIME OVER even though time remains.
        Play("click GamePlay.cancelMoreTime");
        Assert.Equal("TIME OVER", Title(play));
    }

    [Fact]
    public void PauseStopsTimeAndEscapeResumes()
    {
        GamePlay play = Level(1);
        // Escape opens the PAUSE panel, pauses audio, stops time and sets a banner sprite.
        Play("key Escape", "wait 0.1");
        Assert.Equal("PAUSE", Title(play));
        Assert.Equal(new[] { true, true }, new[] { AudioListener.pause, GameObject.Find("Resume") });
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find<Image>("Banner").overrideSprite);
        // A second Escape closes the panel, brings back the HUD, UI[1], and restores audio and
        // time.
        Play("key Escape");
        Assert.Equal(new[] { false, true, false }, new[] { play.UI[0].activeSelf, play.UI[1].activeSelf, AudioListener.pause });
        Assert.Equal(1, Time.timeScale);
        // The Pause button followed by warning_cancel leaves UI[0] up and the HUD down, while
        // timeScale stays 1.
        Play("click GamePlay.Pause", "click GamePlay.warning_cancel");
        Assert.Equal(new[] { true, false }, new[] { play.UI[0].activeSelf, play.UI[1].activeSelf });
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AfterALevelNextRetryMenuLevelAndQuitGoOn()
    {
        Level(1);
        // Next loads level 2, and Retry reloads that same level; each load is followed by a 5 s
        // wait.
        Play("click GamePlay.Next", "wait 5");
        Assert.Equal(2, Gameplay.currentlevel);
        Play("click GamePlay.Retry", "wait 5");
        Assert.Equal(2, Gameplay.currentlevel);
        // Menu goes back with UINumber 0 and sets the MainMenu panel's throw to 1.
        Play("click GamePlay.Menu", "wait 1");
        Assert.Equal(new[] { 0, 1 }, new[] { PlayerPrefs.GetInt("UINumber"), Throw(GameObject.Find("MainMenu")) });
        // The Level button, pressed during a level, returns to the MainMenu scene with the
        // LevelSelection panel's throw set to 1.
        Play("click MainMenuBttn_Click.play", "click MainMenuBttn_Click.vehiclePlay", "click LevelSelection.levelLoad 1_Level", "wait 8", "click GamePlay.Level", "wait 1");
        Assert.Equal(new object[] { "MainMenu", 1 }, new object[] { Application.loadedLevelName, Throw(GameObject.Find("LevelSelection")) });
        Play("click LevelSelection.levelLoad 1_Level", "wait 8", "click GamePlay.Quit_app", "wait 1");
        Assert.Equal(new object[] { "LevelSelection", 1 }, new object[] { Application.loadedLevelName, Throw(GameObject.Find("LevelSelection")) });
    }

    [Fact]
    public void HudHidesTheMiniMapResetsTheCarAndCollectsCoins()
    {
        GamePlay play = Level(1);
        // hideMiniMap toggles the map, and its button label reads + while the map is hidden and -
        // while it is shown.
        Play("click GamePlay.hideMiniMap");
        Assert.Equal(new object[] { false, "+" }, new object[] { play.MiniMap.activeSelf, play.miniMapButton.transform.GetChild(0).GetComponent<Text>().text });
        Play("click GamePlay.hideMiniMap");
        Assert.Equal(new object[] { true, "-" }, new object[] { play.MiniMap.activeSelf, play.miniMapButton.transform.GetChild(0).GetComponent<Text>().text });
        // After a drive away from the origin, resetPostion puts the car back at the origin with no
        // velocity left.
        Play("drive 5 5 90 2", "click GamePlay.resetPostion");
        Assert.Equal(new[] { Vector3.zero, Vector3.zero }, new[] { Car.transform.position, Car.GetComponent<Rigidbody>().velocity });
        // coinCollect 50 raises both the Coin pref and the HUD count from their starting 0 to 50.
        Play("click GamePlay.coinCollect 50");
        Assert.Equal(new[] { "50", "50" }, new[] { PlayerPrefs.GetInt("Coin").ToString(), Text("coin_txt") });
    }

    [Fact]
    public void FireShootsAtTheCarsRateWhileHeld()
    {
        Level(1);
        // Fire is held for 1.1 s and then released; the extra second checks that no more missiles
        // follow. Only missiles at the car's start, zero, are counted, since the bay gun's
        // missiles start at the gun.
        Play("click GamePlay.fireInTheHole", "wait 1.1", "click GamePlay.releaseGun", "wait 1");
        Assert.Equal(4, Missiles().Count(m => m.transform.position.Equals(Vector3.zero)));
    }

    [Fact]
    public void BannerShowsARandomAdAndOpensItsPage()
    {
        Level(1);
        Play("click GamePlay.Pause", "wait 0.1");
        // The banner sprite is named one above RandomAd.AdNumber, so AdNumber 0 shows ad1.
        Assert.Equal("ad" + (RandomAd.AdNumber + 1), Find<Image>("Banner").overrideSprite.name);
        // AD1 prints a different store link for AdNumber 0 than for 1, so the link follows
        // AdNumber.
        RandomAd.AdNumber = 0;
        string first = Output("click GamePlay.AD1");
        RandomAd.AdNumber = 1;
        Assert.StartsWith("Opens https://play.google.com/store/apps/details?id=", first);
        Assert.NotEqual(first, Output("click GamePlay.AD1"));
    }

    [Fact]
    public void BayGunTurnsToTheNearestTargetFiresAndPicksAgain()
    {
        GamePlay play = Level(1);
        Transform gun = Bay(play, 0).GetComponent<EnemyHealth>().gun.transform;
        // The gun of level 1's bay 0 turns toward the car within 2 s (a dot product above 0.9
        // means under about 26 degrees) and fires from its own position.
        Play("wait 2");
        Assert.True(Vector3.Dot(gun.forward, (Car.transform.position - gun.position).normalized) > 0.9f);
        Assert.Contains(Missiles(), m => m.transform.position.Equals(gun.position));
        // The decoy is tagged Player and placed 5 units along +z from the gun, nearer than the car
        // at the origin while the bay stands at (20, 0, 0), so after the gun picks a target again
        // it faces +z.
        GameObject decoy = new GameObject("Decoy") { tag = "Player" };
        decoy.transform.position = gun.position + new Vector3(0, 0, 5);
        Play("wait 4");
        Assert.True(Vector3.Dot(gun.forward, Vector3.forward) > 0.9f);
    }

    [Fact]
    public void MissileLightDimsAndTheMissileGoes()
    {
        Level(1);
        // A 0.1 s burst gives at least one missile at the car's position, zero.
        Play("click GamePlay.fireInTheHole", "wait 0.1", "click GamePlay.releaseGun");
        GameObject missile = Missiles().First(m => m.transform.position.Equals(Vector3.zero));
        Play("wait 1");
        // About 1.1 s after launch its light is between 1.8 and 2.1, and by 3.3 s the missile is
        // destroyed, so the object tests false.
        Assert.InRange(missile.GetComponent<Light>().intensity, 1.8f, 2.1f);
        Play("wait 2.2");
        Assert.False(missile);
    }

    [Fact]
    public void EndPanelShowsItsTitleAndButtonsInPlace()
    {
        GamePlay play = Level(1);
        Play("click GamePlay.levelFailed");
        Assert.Equal("LEVEL FAILED", Text("Title"));
        // The names are sorted, so the check does not depend on the order of buttonList.
        Assert.Equal(new[] { "Level", "Menu", "Quit", "Retry" }, play.UI[0].GetComponent<LevelState>().buttonList.Where(b => b.activeSelf).Select(b => b.name).OrderBy(n => n));
        Assert.Equal(GameObject.Find("Pos1").transform.position, GameObject.Find("Quit").transform.position);
        Assert.Equal(new[] { "Buttons1", "Buttons2" }, new[] { "Quit", "Retry" }.Select(n => GameObject.Find(n).transform.parent.gameObject.name));
        Assert.Equal(1, Throw(play.UI[0]));
    }

    [Fact]
    public void SecondBayMovesAlongThePointsAndUnusedItemsGo()
    {
        GamePlay play = Level(9);
        // After checkPostion, bay 1 of level 9 is at the origin within 5.1 s and at (20, 0, 0) 5 s
        // later.
        Play("click GamePlay.checkPostion", "wait 5.1");
        Assert.Equal(Vector3.zero, Bay(play, 1).transform.position);
        Play("wait 5");
        Assert.Equal(new Vector3(20, 0, 0), Bay(play, 1).transform.position);
        // DeleteUnusedItem gets a comma list of names and a number; with these arguments, Fire and
        // FPS can no longer be found while Pause still can.
        Play("click GamePlay.DeleteUnusedItem Fire,Pause,FPS 1", "wait 0.1");
        Assert.Equal(new[] { false, true, false }, new[] { (bool)GameObject.Find("Fire"), GameObject.Find("Pause"), GameObject.Find("FPS") });
    }
}
