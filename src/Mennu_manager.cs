/*
 * Runs the main menu: the mode and level panels, the car store, the settings, the exit
 * confirmation and a rewarded ad, with all saved state kept in PlayerPrefs. Button handlers switch
 * panels on and off and set static fields that keep their values when the "Gameplay" scene loads.
 * Update works out the button states again each frame from PlayerPrefs and Curr_Car. Cash comes
 * from "TotalCash", goes down in Buy_car and is doubled by a finished ad, and an owned car is
 * marked with the string "Buy" under "car" plus its index. The pannels slots are fixed: 0
 * time-trial levels, 1 challenge levels, 2 exit confirmation, 3 settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Mennu_manager : MonoBehaviour
{
	public GameObject Modes_pannel;
	public GameObject[] pannels;
	public AudioSource presssound;
	public int totalcash;

	[Header("Time_Trial_Levels")]
	public Button[] Tlevels;

	public bool istimetrial;

	[Header("Challanges")]
	public Button[] Clevels;

	/// <summary>
	/// These fields are static, so their values outlive this menu object when another scene loads.
	/// </summary>
	public static bool free_roam;

	public static bool time_trial;
	public static bool challanges;
	public static int current_level;

	public bool ischallanges;
	//store
	[Header("Store")]
	public GameObject store;

	public GameObject Rcccam;
	public GameObject menu_ui;
	public GameObject[] Cars;
	/// <summary>
	/// Index into Cars; Update treats index 0 as owned and shows no price for it.
	/// </summary>
	public static int Curr_Car;
	public GameObject next_btn;
	public GameObject previous_btn;
	public GameObject Buy_btn;
	public GameObject play_btn;
	public Text total_Cash_text;
	public Text Cur_Car_PText;
	public GameObject car_cash_box;
	public GameObject back_btn;
	public GameObject totalcashbox;
	public GameObject storepbj;

	[Header("Setting")]
	public Button tilt;

	public Button Arrow;
	public Sprite istilt;
	public Sprite nottilt;
	public Sprite isarrow;
	public Sprite notarrow;

	public GameObject loadingbar;

	private void Awake()
	{
		// A saved 1 selects tilt and a saved 0 selects arrows; an unset key reads as 0, so arrows
		// is the default.
		if (PlayerPrefs.GetInt("istilt") == 1)
		{
			tilt.image.sprite = istilt;
			Arrow.image.sprite = notarrow;
		}
		else if (PlayerPrefs.GetInt("istilt") == 0)
		{
			tilt.image.sprite = nottilt;
			Arrow.image.sprite = isarrow;
		}
	}

	private void Start()
	{
		loadingbar.SetActive(false);
		storepbj.SetActive(false);
		istimetrial = false;
		ischallanges = false;
		total_Cash_text.text = PlayerPrefs.GetInt("TotalCash") + "";
		totalcash = PlayerPrefs.GetInt("TotalCash");
		Time.timeScale = 1;
		free_roam = false;
		// The static keeps its value from earlier menu visits, so Start sets it back to the first
		// car.
		Curr_Car = 0;
		Buy_btn.SetActive(false);
		play_btn.SetActive(true);
		pannels[2].SetActive(false);
		pannels[3].SetActive(false);
		store.SetActive(false);
		// Time-trial play starts at the highest unlocked level saved under "T_levels".
		current_level = PlayerPrefs.GetInt("T_levels");
		print(current_level);
		PlayerPrefs.SetInt("Banner", 1);
	}

	public void PLay_Game()
	{
		btnsound();
		time_trial = true;
		current_level = PlayerPrefs.GetInt("T_levels");
		loadingbar.SetActive(true);
		// Invoke finds the method by its name after 4 seconds, which keeps the loading bar on
		// screen; renaming sceneload would break this call.
		Invoke("sceneload", 4);
		PlayerPrefs.SetInt("Interstitial", 1);
	}

	public void sceneload()
	{
		Application.LoadLevel("Gameplay");
	}

	public void Free_Roam()
	{
		btnsound();
		Application.LoadLevel("Gameplay");
		free_roam = true;
	}

	public void Time_Trial()
	{
		btnsound();
		time_trial = true;
		istimetrial = true;
		pannels[0].SetActive(true);
		Modes_pannel.SetActive(false);
	}

	public void Challanges()
	{
		btnsound();
		challanges = true;
		ischallanges = true;
		pannels[1].SetActive(true);
		Modes_pannel.SetActive(false);
	}

	/// <summary>
	/// levelnumb comes from the pressed level button and becomes the static current_level before
	/// the scene loads.
	/// </summary>
	public void LevelSelection(int levelnumb)
	{
		btnsound();
		current_level = levelnumb;
		Application.LoadLevel("Gameplay");
		PlayerPrefs.SetInt("Interstitial", 1);
	}

	public void Store_Selection()
	{
		btnsound();
		store.SetActive(true);
		storepbj.SetActive(true);
		Rcccam.SetActive(false);
		menu_ui.SetActive(false);
	}

	public void Exit()
	{
		btnsound();
		back_btn.SetActive(false);
		totalcashbox.SetActive(false);
		pannels[2].SetActive(true);
		menu_ui.SetActive(false);
		PlayerPrefs.SetInt("Interstitial", 1);
	}

	public void Exit_Yes()
	{
		btnsound();
		Application.Quit();
	}

	public void Exit_No()
	{
		btnsound();
		back_btn.SetActive(true);
		totalcashbox.SetActive(true);
		menu_ui.SetActive(true);
		pannels[2].SetActive(false);
	}

	void Update()
	{
		if (PlayerPrefs.GetInt("istilt") == 1)
		{
			tilt.image.sprite = istilt;
			Arrow.image.sprite = notarrow;
		}
		if (PlayerPrefs.GetInt("istilt") == 0)
		{
			Arrow.image.sprite = isarrow;
			tilt.image.sprite = nottilt;
		}

		// The back button shows whenever the main menu is hidden.
		if (menu_ui.activeInHierarchy == true)
		{
			back_btn.SetActive(false);
		}
		else
			back_btn.SetActive(true);

		// Escape is checked in order: first it closes an open exit dialog, then it runs Back from
		// any submenu, and otherwise it opens the exit dialog.
		if (Input.GetKeyDown(KeyCode.Escape) && pannels[2].activeInHierarchy)
		{
			Exit_No();
		}
		else if (Input.GetKeyDown(KeyCode.Escape) && !menu_ui.activeInHierarchy)
		{
			Back();
		}
		else if (Input.GetKeyDown(KeyCode.Escape))
		{
			Exit();
		}

		// Car 0 always shows Play and no price box.
		if (Curr_Car == 0)
		{
			previous_btn.SetActive(false);
			Buy_btn.SetActive(false);
			play_btn.SetActive(true);
			car_cash_box.SetActive(false);
		}
		else
		{
			previous_btn.SetActive(true);
		}
		// Hiding next_btn at the last index keeps next_Car inside Cars.
		if (Curr_Car == Cars.Length - 1)
		{
			next_btn.SetActive(false);
		}
		else
		{
			next_btn.SetActive(true);
		}

		if (pannels[0].activeInHierarchy == true)
		{
			// The loop is inclusive, so a saved "T_levels" of 2 unlocks Tlevels[0], [1] and [2].
			for (int i = 0; i <= PlayerPrefs.GetInt("T_levels"); i++)
			{
				print(PlayerPrefs.GetInt("T_levels"));
				Tlevels[i].interactable = true;
			}
		}
		else if (pannels[1].activeInHierarchy == true)
		{
			for (int i = 0; i <= PlayerPrefs.GetInt("C_levels"); i++)
			{
				Clevels[i].interactable = true;
			}
		}
	}

	/// <summary>
	/// The branches are tried in order: the modes panel, then the store (only while settings is
	/// closed), then settings, then the level panel chosen by istimetrial or ischallanges.
	/// </summary>
	public void Back()
	{
		btnsound();
		if (Modes_pannel.activeInHierarchy == true)
		{
			Modes_pannel.SetActive(false);
			menu_ui.SetActive(true);
		}
		else if (store.activeInHierarchy == true && Modes_pannel != null && pannels[0] != null && pannels[1] != null && pannels[2] != null
				 && pannels[3].activeInHierarchy == false)
		{
			menu_ui.SetActive(true);
			Rcccam.SetActive(true);
			store.SetActive(false);
		}
		else if (pannels[3].activeInHierarchy == true && pannels[0] != null && pannels[1] != null && pannels[2] != null && store != null
				 && Modes_pannel.activeInHierarchy == false)
		{
			pannels[3].SetActive(false);
			menu_ui.SetActive(true);
		}
		else if (istimetrial == true)
		{
			pannels[0].SetActive(false);
			Modes_pannel.SetActive(true);
		}
		else if (ischallanges == true)
		{
			pannels[1].SetActive(false);
			Modes_pannel.SetActive(true);
		}
		// Every Back resets the selection to the free car, and shows that car.
		Cars[Curr_Car].SetActive(false);
		Cars[0].SetActive(true);
		Curr_Car = 0;
	}

	public void MS_Setting()
	{
		pannels[3].SetActive(true);
		menu_ui.SetActive(false);
		btnsound();
	}

	public void Sett_Ok()
	{
		pannels[3].SetActive(false);
		menu_ui.SetActive(true);
	}

	public void next_Car()
	{
		btnsound();
		Curr_Car += 1;
		// The price is 50000 per index, so car 2 shows "100000". Buy_car parses this text, so the
		// price shown is the price charged.
		Cur_Car_PText.text = 50000 * Curr_Car + "";
		Cars[Curr_Car].SetActive(true);
		Cars[Curr_Car - 1].SetActive(false);
		// A car counts as owned only when its key holds exactly "Buy".
		if (PlayerPrefs.GetString("car" + Curr_Car) == "Buy")
		{
			Buy_btn.SetActive(false);
			play_btn.SetActive(true);
			car_cash_box.SetActive(false);
		}
		else
		{
			Buy_btn.SetActive(true);
			play_btn.SetActive(false);
			if (Curr_Car != 0)
				car_cash_box.SetActive(true);
			play_btn.SetActive(false);
		}
	}

	public void previous_car()
	{
		btnsound();
		Curr_Car -= 1;
		// The price is 50000 per index step, as in next_Car, so index 1 shows 50000.
		Cur_Car_PText.text = 50000 * Curr_Car + "";
		Cars[Curr_Car].SetActive(true);
		Cars[Curr_Car + 1].SetActive(false);
		if (PlayerPrefs.GetString("car" + Curr_Car) == "Buy")
		{
			Buy_btn.SetActive(false);
			play_btn.SetActive(true);
			car_cash_box.SetActive(false);
		}
		else
		{
			Buy_btn.SetActive(true);
			play_btn.SetActive(false);
			if (Curr_Car == 0)
				car_cash_box.SetActive(false);
			else
				car_cash_box.SetActive(true);
			play_btn.SetActive(false);
		}
	}

	public void Buy_car()
	{
		btnsound();
		// Parsing the label ties the charge to whatever next_Car or previous_car last wrote there.
		int price = int.Parse(Cur_Car_PText.text);
		// With too little cash nothing happens: the car stays unowned and the buttons stay as they
		// are.
		if (PlayerPrefs.GetInt("TotalCash") >= price)
		{
			PlayerPrefs.SetString("car" + Curr_Car, "Buy");
			PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - price);
			total_Cash_text.text = PlayerPrefs.GetInt("TotalCash") + "";
			Buy_btn.SetActive(false);
			play_btn.SetActive(true);
		}
	}

	public void tilt_cntrl()
	{
		btnsound();
		// Update reads this key on the next frame and swaps the control sprites.
		PlayerPrefs.SetInt("istilt", 1);
	}

	public void Arrow_cntrol()
	{
		btnsound();
		PlayerPrefs.SetInt("istilt", 0);
	}

	public void btnsound()
	{
		// Sound plays only when the saved value is exactly "ON", so an unset key stays silent.
		if (PlayerPrefs.GetString("SoundStatus") == "ON")
		{
			presssound.Play();
		}
	}

	public void faceebook()
	{
		Application.OpenURL("https://www.facebook.com/ExampleGameStudio");
	}

	public void more_games()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.racinggame");
	}

	public void ShowRewardedAd()
	{
		// If no rewarded video is ready, the call does nothing and HandleShowResult never runs.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			Advertisement.Show("rewardedVideo", options);
		}
	}

	/// <summary>
	/// Only a finished ad changes cash; a skipped or failed ad is just logged.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				Debug.Log("The ad was successfully shown.");
				// Example: with 100 saved, the saved and the shown cash become 200.
				totalcash = PlayerPrefs.GetInt("TotalCash") * 2;
				total_Cash_text.text = totalcash + "";
				PlayerPrefs.SetInt("TotalCash", totalcash);
				break;

			case ShowResult.Skipped:
				Debug.Log("The ad was skipped before reaching the end.");
				break;

			case ShowResult.Failed:
				Debug.LogError("The ad failed to be shown.");
				break;
		}
	}
}
