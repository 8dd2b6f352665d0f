/*
 * Drives the main menu as a player would: each test clears the state kept between runs, builds a
 * fresh MenuScene, feeds it typed lines, then reads object activity, the State summary, saved
 * prefs or the captured console. The console is captured because the engine reports sounds, scene
 * loads and opened links only as written lines.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

// One test a job of the main menu, through the example's scene as the program joins the scripts.
public class MenuTests
{
	private StringWriter log = new StringWriter();

	public MenuTests()
	{
		File.Delete("playerprefs.txt");
		Console.SetOut(log);
		// The mode flags are static on Mennu_manager, so a flag set in one test would otherwise
		// still be true in the next.
		Mennu_manager.time_trial = Mennu_manager.challanges = false;
		SceneManager.loadedScene = "";
		Advertisement.result = ShowResult.Finished;
	}

	/// <summary>
	/// The constructor already runs Awake and Start, so Play() with no lines gives the menu as it
	/// opens, and each line adds one frame.
	/// </summary>
	private static MenuScene Play(params string[] lines)
	{
		MenuScene scene = new MenuScene();
		foreach (string line in lines)
			scene.Run(line);
		return scene;
	}

	/// <summary>
	/// True only when the first object is visible and the second is hidden, which is the check for
	/// a screen change.
	/// </summary>
	private static bool On(GameObject shown, GameObject hidden)
	{
		return shown.activeInHierarchy && !hidden.activeInHierarchy;
	}

	[Fact]
	public void MenuOpensWithSavedCash()
	{
		PlayerPrefs.SetInt("TotalCash", 500);
		Mennu_manager menu = Play().menu;
		Assert.Equal("500", menu.total_Cash_text.text);
		Assert.False(menu.loadingbar.activeInHierarchy || menu.store.activeInHierarchy || menu.pannels[2].activeInHierarchy || menu.pannels[3].activeInHierarchy);
		Assert.Equal(1, PlayerPrefs.GetInt("Banner"));
	}

	[Fact]
	public void SteeringChoiceShowsOnNextFrame()
	{
		MenuScene scene = Play();
		// Each sprite is named after its Mennu_manager field, so State shows which sprite each
		// steering button holds; the change is expected in the frame after the click.
		Assert.Contains("tilt nottilt, Arrow isarrow", scene.State());
		scene.Run("tilt_cntrl");
		Assert.Contains("tilt istilt, Arrow notarrow", scene.State());
		scene.Run("Arrow_cntrol");
		Assert.Contains("tilt nottilt, Arrow isarrow", scene.State());
	}

	[Theory]
	[InlineData("ON", true)]
	[InlineData("OFF", false)]
	public void ClickSoundPlaysOnlyWhenSoundIsOn(string status, bool plays)
	{
		PlayerPrefs.SetString("SoundStatus", status);
		Play("Time_Trial");
		Assert.Equal(plays, log.ToString().Contains("AudioSource Sound plays"));
	}

	[Fact]
	public void PlayGameLoadsTheSavedLevelAfterFourSeconds()
	{
		PlayerPrefs.SetInt("T_levels", 2);
		// Clock trace: the click's frame is 0.02 s, so after wait 3.9 the clock reads 3.92, short
		// of a load due at 4; wait 0.1 brings it to 4.02 and the load runs.
		MenuScene scene = Play("PLay_Game", "wait 3.9");
		Assert.True(scene.menu.loadingbar.activeInHierarchy);
		Assert.Equal("", SceneManager.loadedScene);
		scene.Run("wait 0.1");
		Assert.Equal("Gameplay", SceneManager.loadedScene);
		Assert.True(Mennu_manager.current_level == 2 && Mennu_manager.time_trial);
		Assert.Equal(1, PlayerPrefs.GetInt("Interstitial"));
	}

	[Fact]
	public void FreeRoamLoadsGameplay()
	{
		Play("Free_Roam");
		Assert.Equal("Gameplay", SceneManager.loadedScene);
		Assert.True(Mennu_manager.free_roam);
	}

	[Fact]
	public void LevelListsUnlockTheSavedLevels()
	{
		PlayerPrefs.SetInt("T_levels", 1);
		PlayerPrefs.SetInt("C_levels", 2);
		// The first two lines put the menu on the mode screen without a click, so Back from a
		// level list has a screen to return to.
		MenuScene scene = Play("menu_ui off", "Modes_pannel on", "Time_Trial");
		Assert.True(On(scene.menu.pannels[0], scene.menu.Modes_pannel) && Mennu_manager.time_trial);
		// A saved count n unlocks buttons 0 to n: 1 gives Tlevels[0] and [1], and 2 gives three
		// challenge buttons; the trailing bar shows that no further button is unlocked.
		Assert.Contains("unlocked: Tlevels[0] Tlevels[1] |", scene.State());
		scene.Run("Back");
		scene.Run("Challanges");
		Assert.True(On(scene.menu.pannels[1], scene.menu.Modes_pannel) && Mennu_manager.challanges);
		Assert.Contains("unlocked: Tlevels[0] Tlevels[1] Clevels[0] Clevels[1] Clevels[2] |", scene.State());
	}

	[Fact]
	public void LevelSelectionLoadsThatLevel()
	{
		Play("LevelSelection 3");
		Assert.Equal(3, Mennu_manager.current_level);
		Assert.Equal("Gameplay", SceneManager.loadedScene);
		Assert.Equal(1, PlayerPrefs.GetInt("Interstitial"));
	}

	[Fact]
	public void StoreStepsThroughTheCars()
	{
		// car2 is marked as owned beforehand, so the last car shows play while car1, at 50000,
		// still shows buy.
		PlayerPrefs.SetString("car2", "Buy");
		MenuScene scene = Play("Store_Selection");
		Mennu_manager menu = scene.menu;
		Assert.True(On(menu.store, menu.menu_ui) && On(menu.next_btn, menu.previous_btn));
		scene.Run("next_Car");
		Assert.Equal("50000", menu.Cur_Car_PText.text);
		Assert.True(On(menu.Cars[1], menu.Cars[0]) && On(menu.Buy_btn, menu.play_btn));
		scene.Run("next_Car");
		Assert.Equal("100000", menu.Cur_Car_PText.text);
		Assert.True(On(menu.play_btn, menu.Buy_btn) && On(menu.previous_btn, menu.next_btn));
		scene.Run("previous_car");
		Assert.Equal("50000", menu.Cur_Car_PText.text);
		Assert.True(On(menu.Cars[1], menu.Cars[2]) && On(menu.Buy_btn, menu.play_btn));
		scene.Run("Back");
		Assert.True(On(menu.Cars[0], menu.Cars[1]));
	}

	[Theory]
	[InlineData(120000, "Buy", 70000)]
	[InlineData(40000, "", 40000)]
	public void BuyCarNeedsEnoughCash(int cash, string owned, int left)
	{
		// 120000 covers car1's 50000 and leaves 70000; 40000 falls short, so nothing is saved or
		// spent.
		PlayerPrefs.SetInt("TotalCash", cash);
		Mennu_manager menu = Play("Store_Selection", "next_Car", "Buy_car").menu;
		Assert.Equal(owned, PlayerPrefs.GetString("car1"));
		Assert.Equal(left, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal(left + "", menu.total_Cash_text.text);
		Assert.Equal(owned == "Buy", menu.play_btn.activeInHierarchy);
	}

	[Fact]
	public void SettingsOpenAndClose()
	{
		MenuScene scene = Play("MS_Setting");
		Assert.True(On(scene.menu.pannels[3], scene.menu.menu_ui));
		scene.Run("Back");
		Assert.True(On(scene.menu.menu_ui, scene.menu.pannels[3]));
		scene.Run("MS_Setting");
		scene.Run("Sett_Ok");
		Assert.True(On(scene.menu.menu_ui, scene.menu.pannels[3]));
	}

	[Fact]
	public void ExitDialogOpensClosesAndQuits()
	{
		MenuScene scene = Play("Exit");
		Assert.True(On(scene.menu.pannels[2], scene.menu.menu_ui));
		scene.Run("Exit_No");
		Assert.True(On(scene.menu.menu_ui, scene.menu.pannels[2]));
		// Escape opens and closes the exit dialog without quitting; only Exit_Yes raises
		// Application.quitting, which sets scene.quit.
		scene.Run("Escape");
		Assert.True(On(scene.menu.pannels[2], scene.menu.menu_ui));
		scene.Run("Escape");
		Assert.True(On(scene.menu.menu_ui, scene.menu.pannels[2]) && !scene.quit);
		scene.Run("Exit_Yes");
		Assert.True(scene.quit);
	}

	[Fact]
	public void BackReturnsWhereEachCameFrom()
	{
		MenuScene scene = Play("menu_ui off", "Modes_pannel on", "Back");
		Assert.True(On(scene.menu.menu_ui, scene.menu.Modes_pannel));
		scene.Run("Store_Selection");
		// Escape from the store is expected to return to the main menu and leave Rcccam active.
		scene.Run("Escape");
		Assert.True(On(scene.menu.menu_ui, scene.menu.store) && scene.menu.Rcccam.activeInHierarchy);
		scene.Run("menu_ui off");
		scene.Run("Modes_pannel on");
		scene.Run("Time_Trial");
		scene.Run("Back");
		Assert.True(On(scene.menu.Modes_pannel, scene.menu.pannels[0]));
	}

	[Fact]
	public void LinksOpenTheirAddresses()
	{
		Play("faceebook", "more_games");
		Assert.Contains("OpenURL https://www.facebook.com/ExampleGameStudio", log.ToString());
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.racinggame", log.ToString());
	}

	[Theory]
	[InlineData(ShowResult.Finished, 200, "200")]
	[InlineData(ShowResult.Skipped, 100, "100")]
	public void RewardedAdDoublesCashOnlyWhenFinished(ShowResult result, int saved, string shown)
	{
		PlayerPrefs.SetInt("TotalCash", 100);
		// The ad stub hands this result straight to the callback, so Finished doubles 100 to 200,
		// while Skipped leaves both the saved and the shown cash at 100.
		Advertisement.result = result;
		Assert.Equal(shown, Play("ShowRewardedAd").menu.total_Cash_text.text);
		Assert.Equal(saved, PlayerPrefs.GetInt("TotalCash"));
	}
}
