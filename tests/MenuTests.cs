/*
 * Drives the menu scenes end to end through the Game base class. Each test resets or starts the
 * game, runs scripted clicks, key presses, slides, swipes and waits through Play or Output, and
 * then checks the loaded scene, saved PlayerPrefs values, widgets found by name and the panels
 * held by the live MainMenuBttn_Click. Saved preferences carry state across scene loads. Several
 * tests therefore set a key, reload MainMenu and wait briefly before asserting what the new scene
 * read back.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game
{
    /// <summary>
    /// Looks up the menu object on every access instead of caching it, because loading a level
    /// replaces the scene's objects and a cached reference would point at the old scene.
    /// </summary>
    static MainMenuBttn_Click Menu { get { return (MainMenuBttn_Click)Object.FindObjectOfType(typeof(MainMenuBttn_Click)); } }

    [Fact]
    public void SplashLoadsTheMainMenuAfterThreeAndAHalfSeconds()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.Load("Splash");
        // The waits of 3.4 s and then 0.2 s bracket the switch: at 3.4 s the splash is still
        // loaded, and by 3.6 s MainMenu has replaced it.
        Commands.Wait(3.4f);
        Assert.Equal("Splash", Application.loadedLevelName);
        Commands.Wait(0.2f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void LoadingScreenStaysAndDrawsWhileASceneLoads()
    {
        Engine.Reset();
        Scenes.Register();
        // A nonzero UINumber is seeded so the assert below shows that loading writes it back to 0.
        PlayerPrefs.SetInt("UINumber", 2);
        Engine.Load("Splash");
        // The loading text is drawn during the first four seconds but no longer in the second
        // after that, while the LoadingScreen object itself stays.
        Assert.Contains("Draws loading", Output("wait 4"));
        Assert.Equal(0, PlayerPrefs.GetInt("UINumber"));
        Assert.NotNull(GameObject.Find("LoadingScreen"));
        Assert.DoesNotContain("Draws loading", Output("wait 1"));
    }

    [Fact]
    public void FirstStartSavesTheDefaultsOnceAndShowsThePanelThatUINumberNames()
    {
        Commands.Start();
        // The raw stored values are compared in key order, so the flag keys hold the text True
        // while the two audio levels hold floats.
        Assert.Equal(new object[] { "True", 0.5f, 0.5f, 0, 1, 1, "True", 0 },
            new[] { "_isLoginOnce", "Sfx", "VolumeLevel", "Controller", "car1", "car", "AD", "soundOnOff" }.Select(k => Engine.prefs[k]));
        // Throw reads 1 for the panel on show and 2 for the panel it replaced, as the Escape tests
        // below confirm; 0 appears for a panel not entered on that load.
        Assert.Equal(1, Throw(Menu.mainMenu[0]));
        PlayerPrefs.SetInt("car", 2);
        PlayerPrefs.SetInt("TotalScore", 700);
        // UINumber 2 makes the reloaded menu open straight on level selection, and the TotalScore
        // saved beforehand is read into the static field.
        PlayerPrefs.SetInt("UINumber", 2);
        Application.LoadLevel("MainMenu");
        Play("wait 1");
        Assert.Equal(2, PlayerPrefs.GetInt("car"));
        Assert.Equal(700, MainMenuBttn_Click.TotalScore);
        Assert.Equal(1, Throw(Menu._levelSelection[0]));
        Assert.Equal(0, Throw(Menu.mainMenu[0]));
    }

    [Fact]
    public void EscapeOnTheMainMenuAsksToQuitAndGoesBackFromSettings()
    {
        Commands.Start();
        // Each Escape is followed by 1.5 s so the panel switch settles before it is read; a second
        // Escape closes the quit warning again.
        Play("key Escape", "wait 1.5");
        Assert.Equal(new[] { 2, 1 }, new[] { Throw(Menu.mainMenu[0]), Throw(Menu._warningScreen[0]) });
        Play("key Escape", "wait 1.5");
        Assert.Equal(new[] { 1, 2 }, new[] { Throw(Menu.mainMenu[0]), Throw(Menu._warningScreen[0]) });
        // Escape from settings returns to the main menu instead of raising the quit warning.
        Play("click MainMenuBttn_Click.Setting", "key Escape", "wait 2.5");
        Assert.Equal(new[] { 2, 1 }, new[] { Throw(Menu.mainMenu[0]), Throw(Menu._setting[0]) });
        Play("wait 1", "key Escape", "wait 1.5");
        Assert.Equal(new[] { 1, 2 }, new[] { Throw(Menu.mainMenu[0]), Throw(Menu._setting[0]) });
    }

    [Fact]
    public void MenusLeadToTheCarsGarageAndLevelsAndEscapeLeadsBack()
    {
        Commands.Start();
        // setMenuNumber picks where play leads; 1 opens vehicle selection, and the garage then
        // opens over it.
        Play("click MainMenuBttn_Click.play", "click MainMenuBttn_Click.setMenuNumber 1", "wait 2.5",
            "click MainMenuBttn_Click.garage", "wait 2.5");
        Assert.Equal(new[] { 2, 2, 1 }, new[] { Throw(Menu.mainMenu[0]), Throw(Menu._vehicleSlection[0]), Throw(Menu._garage[0]) });
        Play("key Escape", "wait 1.5");
        Assert.Equal(new[] { 1, 2 }, new[] { Throw(Menu._vehicleSlection[0]), Throw(Menu._garage[0]) });
        // vehiclePlay with menu number 2 opens level selection; Escape steps back to vehicle
        // selection and saves UINumber 1.
        Play("click MainMenuBttn_Click.vehiclePlay", "click MainMenuBttn_Click.setMenuNumber 2", "wait 2.2", "key Escape", "wait 1.5");
        Assert.Equal(new[] { 2, 1 }, new[] { Throw(Menu._levelSelection[0]), Throw(Menu._vehicleSlection[0]) });
        Assert.Equal(1, PlayerPrefs.GetInt("UINumber"));
        Play("wait 1", "key Escape", "wait 1");
        Assert.Equal(new[] { 1, 2 }, new[] { Throw(Menu.mainMenu[0]), Throw(Menu._vehicleSlection[0]) });
    }

    [Fact]
    public void SoundButtonTogglesThePauseAndScreensStartWithSoundOn()
    {
        Commands.Start();
        // The saved soundOnOff is 1 while the listener is paused and 0 while it plays; the button
        // sprite follows the same state.
        Play("click MainMenuBttn_Click.soundOnOff");
        Assert.True(AudioListener.pause);
        Assert.Equal("sound_off", Menu.soudnBttn.overrideSprite.name);
        Assert.Equal(1, PlayerPrefs.GetInt("soundOnOff"));
        Play("click MainMenuBttn_Click.soundOnOff");
        Assert.False(AudioListener.pause);
        Assert.Equal(0, PlayerPrefs.GetInt("soundOnOff"));
        // A pause left over from before is cleared when MainMenu loads again.
        AudioListener.pause = true;
        Application.LoadLevel("MainMenu");
        Play("wait 0.2");
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void ResetGameClearsProgressAndStartsAfresh()
    {
        Commands.Start();
        // Values are saved before the reload so the new scene's widgets show them; Car2Level 5 is
        // what leaves 2_Level open.
        PlayerPrefs.SetInt("Coin", 900);
        PlayerPrefs.SetInt("car", 2);
        PlayerPrefs.SetInt("Car2Level", 5);
        PlayerPrefs.SetFloat("Sfx", 0.1f);
        Application.LoadLevel("MainMenu");
        Play("wait 0.2");
        Assert.Equal(new object[] { "900", 0.1f, true }, new object[] { Text("Coins"), Find<Slider>("Sfx").value, Find<Button>("2_Level").interactable });
        Play("click MainMenuBttn_Click.resetGame");
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        // Reset writes the first-start defaults back and refreshes the open screen without a
        // reload, so the coin text, slider and level button change at once.
        Assert.Equal(new object[] { 0.5f, 0.5f, 1, "True" }, new[] { "Sfx", "VolumeLevel", "car", "_isLoginOnce" }.Select(k => Engine.prefs[k]));
        Assert.Equal(new object[] { "0", 0.5f, false }, new object[] { Text("Coins"), Find<Slider>("Sfx").value, Find<Button>("2_Level").interactable });
        Assert.False(Find<Image>("Lock").enabled || GameObject.Find("Buy"));
    }

    [Fact]
    public void QuitEndsTheGameAndMoreGamesOpensTheStorePage()
    {
        Commands.Start();
        // Output captures what clicking the more-games button logs; quitting is seen through the
        // engine's quit flag.
        Assert.Contains("Opens https://play.google.com/store/apps/developer?id=Sample%20Studio", Output("click MainMenuBttn_Click.Moregames"));
        Play("click MainMenuBttn_Click.Quit_app");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SettingsShowTheSavedLevelsAndSetTheVolume()
    {
        Commands.Start();
        Assert.Equal(new[] { 0.5f, 0.5f }, new[] { Find<Slider>("Sfx").value, Find<Slider>("MusicVolume").value });
        // The slide sets the slider and the handler click applies it, writing both
        // AudioListener.volume and the Sfx pref.
        Play("slide Sfx 0.2", "click Setting.sfxHandler");
        Assert.Equal(0.2f, AudioListener.volume);
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("Sfx"));
        // Music volume also drives AudioListener.volume, and its saved value returns to the slider
        // after a reload.
        Play("slide MusicVolume 0.7", "click Setting.musicHandler");
        Assert.Equal(0.7f, AudioListener.volume);
        Application.LoadLevel("MainMenu");
        Play("wait 0.2");
        Assert.Equal(0.7f, Find<Slider>("MusicVolume").value);
    }

    [Fact]
    public void BrowsingCarsShowsEachCarAndDisablesPrevAndNextAtTheEnds()
    {
        Commands.Start();
        // Car 1 is owned from the start, so Prev is disabled and neither the lock nor Buy shows.
        Assert.False(Find<Button>("Prev").interactable);
        Assert.False(Find<Image>("Lock").enabled);
        Assert.False(GameObject.Find("Buy"));
        // One step right shows car 2, locked at 5000, and within 3 s moves the camera to an x
        // between 9 and 10.
        Play("click CarSelection.right_bttn", "wait 3");
        Assert.Equal(new[] { true, true }, new[] { Find<Button>("Prev").interactable, Find<Button>("Next").interactable });
        Assert.Equal("car2", Find<Image>("Car").overrideSprite.name);
        Assert.True(Find<Image>("Lock").enabled);
        Assert.Equal("5000", Text("CostText"));
        Assert.True(Find<Button>("Buy").interactable);
        Assert.InRange(Camera.main.transform.position.x, 9, 10);
        // Starting from car 2, the second of these clicks has no effect because car 3 is the last
        // car, so Next turns off.
        Play("click CarSelection.right_bttn", "click CarSelection.right_bttn", "wait 6");
        Assert.Equal(3, CarSelection.carNumber);
        Assert.False(Find<Button>("Next").interactable);
        Assert.InRange(Find<Image>("Speed").rectTransform.sizeDelta.x, -36, -34);
        // busselection 1 jumps straight to car 1 whatever car is shown.
        Play("click CarSelection.left_bttn", "click CarSelection.busselection 1");
        Assert.Equal("car1", Find<Image>("Car").overrideSprite.name);
    }

    [Fact]
    public void BuyingACarPaysForItOrOpensTheStore()
    {
        Commands.Start();
        PlayerPrefs.SetInt("Coin", 6000);
        // Car 3 is not bought with 6000 coins; Buy opens the store instead and car3 stays 0.
        Play("click CarSelection.right_bttn", "click CarSelection.right_bttn", "click CarSelection.Buy_bttn");
        Assert.True(GameObject.Find("StorePanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("car3"));
        // Car 2 costs 5000, so 6000 - 5000 leaves 1000; car2 is saved as 1 and the lock hides at
        // once.
        Play("click CarSelection.left_bttn", "click CarSelection.Buy_bttn");
        Assert.Equal(1000, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(1, PlayerPrefs.GetInt("car2"));
        Assert.Equal("1000", Text("Coins"));
        Assert.False(Find<Image>("Lock").enabled);
    }

    [Fact]
    public void CarScreenAndStoreShowAndSpendTheSameSavedCoins()
    {
        Commands.Start();
        PlayerPrefs.SetInt("Coin", 6000);
        // The store's buy_1 takes 1000 of the 6000 coins, and the garage then shows the remaining
        // 5000 from the same pref.
        Play("click Store.getData", "click Store.Mall buy_1", "click MainMenuBttn_Click.garage 1");
        Assert.Equal("5000", Text("Coins"));
        // Buying car 2 for 5000 leaves 0, so the second store purchase cannot go through and the
        // store shows 0.
        Play("click CarSelection.right_bttn", "click CarSelection.Buy_bttn", "click Store.getData", "click Store.Mall buy_1");
        Assert.Equal(new object[] { 1, 0, "0" }, new object[] { PlayerPrefs.GetInt("car2"), PlayerPrefs.GetInt("Coin"), Text("StoreCoins") });
    }

    [Fact]
    public void DriveChoosesOnlyAnUnlockedCar()
    {
        Commands.Start();
        Play("click CarSelection.right_bttn", "click CarSelection.Drive_bttn");
        Assert.Equal(1, PlayerPrefs.GetInt("car"));
        PlayerPrefs.SetInt("car2", 1);
        Play("click CarSelection.busselection 2", "click CarSelection.Drive_bttn");
        Assert.Equal(2, PlayerPrefs.GetInt("car"));
    }

    [Fact]
    public void UpgradeStoreShowsLevelsAndPricesAndSellsUpgrades()
    {
        Commands.Start();
        PlayerPrefs.SetInt("Coin", 1500);
        // Item shope_2 is seeded at level 2, which prices it at 2000, while shope_1 at level 1
        // costs 1000.
        PlayerPrefs.SetInt("1_shope_2_1", 2);
        Play("click Store.getData");
        Assert.Equal(new[] { "1000", "2000" }, new[] { Text("Price1"), Text("Price2") });
        // Selecting an item dims the other one to alpha 0.5.
        Play("click Store.Mall shope_2");
        Assert.Equal(new[] { 0.5f, 1f }, new[] { Find<Image>("shope_1").color.a, Find<Image>("shope_2").color.a });
        // With 1500 coins the 2000 upgrade fails, leaving both the level and the coins unchanged.
        Play("click Store.Mall buy_1");
        Assert.Equal(2, PlayerPrefs.GetInt("1_shope_2_1"));
        Assert.Equal(1500, PlayerPrefs.GetInt("Coin"));
        // Buying shope_1 costs 1000: 1500 - 1000 = 500, its level rises to 2 and its price to
        // 2000.
        Play("click Store.Mall shope_1", "click Store.Mall buy_1");
        Assert.Equal(new[] { 2, 500 }, new[] { PlayerPrefs.GetInt("1_shope_1_1"), PlayerPrefs.GetInt("Coin") });
        Assert.Equal(new[] { "2000", "500" }, new[] { Text("Price1"), Text("StoreCoins") });
    }

    [Fact]
    public void LaterUpgradeIsFreeOnlyOnceTheItemBeforeIsAboveLevelFour()
    {
        Commands.Start();
        PlayerPrefs.SetInt("Coin", 5000);
        // Item 2 cannot be bought while item 1 is still low, even with 5000 coins.
        Play("click Store.getData", "click Store.Mall shopeItem_2", "click Store.Mall buy_1");
        Assert.Equal(0, PlayerPrefs.GetInt("1_shope_1_2"));
        // Once item 1 is at 5, item 2 rises to 2 without spending coins.
        PlayerPrefs.SetInt("1_shope_1_1", 5);
        Play("click Store.Mall shopeItem_2", "click Store.Mall buy_1");
        Assert.Equal(2, PlayerPrefs.GetInt("1_shope_1_2"));
        Assert.Equal(5000, PlayerPrefs.GetInt("Coin"));
        // Item 1 at level 5 takes no further upgrade and costs nothing.
        Play("click Store.Mall shopeItem_1", "click Store.Mall buy_1");
        Assert.Equal(new[] { 5, 5000 }, new[] { PlayerPrefs.GetInt("1_shope_1_1"), PlayerPrefs.GetInt("Coin") });
    }

    [Fact]
    public void LevelButtonsAreNumberedOpenUpToTheChosenCarsProgressAndALockedOneIsNotPressed()
    {
        Commands.Start();
        PlayerPrefs.SetInt("Car1Level", 3);
        PlayerPrefs.SetInt("Car2Level", 6);
        PlayerPrefs.SetInt("car2", 1);
        Application.LoadLevel("MainMenu");
        Play("wait 0.2");
        // Each level button's first child shows its number as text.
        Assert.Equal("4", GameObject.Find("4_Level").transform.GetChild(0).GetComponent<Text>().text);
        // With Car1Level 3, buttons up to 4 are open and 5 is locked.
        Assert.Equal(new[] { true, false }, new[] { Find<Button>("4_Level").interactable, Find<Button>("5_Level").interactable });
        // Loading a locked level leaves CurrentLevel at 0.
        Play("click LevelSelection.levelLoad 5_Level");
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentLevel"));
        // After driving car 2, the buttons follow Car2Level 6: 7 is open and 8 is locked.
        Play("click CarSelection.busselection 2", "click CarSelection.Drive_bttn", "click MainMenuBttn_Click.vehiclePlay");
        Assert.Equal(new[] { true, false }, new[] { Find<Button>("7_Level").interactable, Find<Button>("8_Level").interactable });
        PlayerPrefs.SetInt("car", 0);
        PlayerPrefs.SetInt("LevelCompleted", 1);
        // With car 0 and LevelCompleted 1, ResetGame reopens levels only up to 2.
        Play("click LevelSelection.ResetGame");
        Assert.Equal(new[] { true, false }, new[] { Find<Button>("2_Level").interactable, Find<Button>("3_Level").interactable });
    }

    [Fact]
    public void LevelPagesMoveOnlyBetweenTheTwoPages()
    {
        Commands.Start();
        // The first page ends at level 10; two right clicks stop on the second page, which shows
        // levels 11 to 20.
        Assert.Equal(new[] { true, false }, new[] { (bool)GameObject.Find("10_Level"), (bool)GameObject.Find("11_Level") });
        Play("click LevelSelection.right_bttn", "click LevelSelection.right_bttn");
        Assert.Equal(new[] { false, true, true }, new[] { (bool)GameObject.Find("10_Level"), (bool)GameObject.Find("11_Level"), (bool)GameObject.Find("20_Level") });
        Play("click LevelSelection.left_bttn", "click LevelSelection.left_bttn");
        Assert.True(GameObject.Find("1_Level"));
        // A swipe from 500 to 450 leaves the page where it is, 500 to 100 moves forward and 100 to
        // 500 moves back.
        Play("swipe 500 450");
        Assert.True(GameObject.Find("1_Level"));
        Play("swipe 500 100");
        Assert.True(GameObject.Find("11_Level"));
        Play("swipe 100 500");
        Assert.True(GameObject.Find("1_Level"));
    }

    [Fact]
    public void ChoosingALevelShowsTheLoadingPanelAndLoadsIt()
    {
        Commands.Start();
        PlayerPrefs.SetInt("Car1Level", 2);
        // Level 3 is open because Car1Level is 2, so choosing it saves CurrentLevel 3 and shows
        // the loading panel.
        Play("click MainMenuBttn_Click.vehiclePlay", "click LevelSelection.levelLoad 3_Level", "wait 1.5");
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal(1, Throw(Menu._loadingScreen[0]));
        // MainMenu is still loaded 2.9 s after the click and Level1 has replaced it by 3.1 s.
        Play("wait 1.4");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Play("wait 0.2");
        Assert.Equal("Level1", Application.loadedLevelName);
    }
}
