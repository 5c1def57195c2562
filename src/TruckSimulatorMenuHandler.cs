using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


/// <summary>
/// Drives every page of the menu scene. Exactly one page is tracked in PageStatus, and PreviousPage
/// holds one step of history, not a stack.
/// </summary>
public class TruckSimulatorMenuHandler : MonoBehaviour {

	/// <summary>
	/// The Static instance of this class
	/// </summary>
	public static TruckSimulatorMenuHandler Instance;

	
	/// <summary>
	/// The Pages of UI in the MenuScene.
	/// </summary>
	 [SerializeField] GameObject MenuPage, ShopPage, StorePage, SettingsPage, SelectModePage, SelectSeasonPage, SelectLevelPage, 
	 							  RacingModePage;


	/// <summary>
	/// The Users Cash.
	/// </summary>
	[SerializeField] Text CoinsText;

	/// <summary>
	/// The Google sign text.
	/// </summary>
	[Header("Google Properties")]
	[SerializeField] Text SignInText;
	 

	/// <summary>
	/// The Current Page Status of the Menu Scene.
	/// </summary>
	[Header("Page Status")]
	[SerializeField] MenuScenePages PageStatus, PreviousPage;


	/// <summary>
	/// Reference of the StorePage Script
	/// </summary>
	public StorePage StorePageRef;


	/// <summary>
	/// The pages of the menu scene.
	/// </summary>
	public enum MenuScenePages
	{
		MenuPage, StorePage, ShopPage, SettingsPage, ModeSelectionPage, SelectSeason, SelectLevel, RacingModePage
	}	



	#region Start and OnEnable And OnDisable Functions
	void Start () {
		// Set here rather than in Awake, so other scripts must not read Instance before this Start
		// has run.
		Instance = this;

		// Runs before the level-selection check below, so a level page opened from there records
		// MenuPage as its PreviousPage.
		ShowMenuPage();

		UpdateCashText(GameDataHandler.Instance.GameData.GameCoins);

		if(PluginManager.Instance)
		{
			PluginManager.Instance.SetReachedPage(AnalyticsHandler_CaltaVo.Page.Menu_Page);
		}

		if(TruckRacingSoundmanager.Instance)
		{
			TruckRacingSoundmanager.Instance.SetSoundFxVolume(GlobalVariables.Instance.CheckSoundStatus);
			TruckRacingSoundmanager.Instance.SetMusicVolume(GlobalVariables.Instance.CheckMusicStatus);
		}

		// A one-shot flag. It is cleared before use so that reloading the scene opens the menu
		// page again.
		if(GlobalVariables.Instance.OpenLevelSelectionPageInMenu)
		{
			GlobalVariables.Instance.OpenLevelSelectionPageInMenu = false;
			ShowSelectLevel();
		}


	}


	/// <summary>
	/// Subscribed while enabled and removed in OnDisable, so a destroyed menu is never called back
	/// by the static event.
	/// </summary>
	void OnEnable()
	{
		GlobalVariables.CoinsAddedEvent += UpdateCashText;
	}



	void OnDisable()
	{
		GlobalVariables.CoinsAddedEvent -= UpdateCashText;
	}
	#endregion



	public void SignInButton()
	{
		PluginManager.Instance.GoogleSignIn();
	}

	public void CheckSignInText(bool value)
	{
		if(value)
		{
			SignInText.text = "Sign Out";
		}
		else{

			SignInText.text = "Sign In";
		}
	}

	#region Animate the Text's

	/// <summary>
	/// Updates the cash text.
	/// </summary>
	/// <param name="cashAmount">Cash amount.</param>
	void UpdateCashText(int cashAmount)
	{
		// Always counts up from zero. With cashAmount 1200, the text passes about 600 at 0.25 s
		// and reaches 1200 at 0.5 s. A negative amount counts down from 0.
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 0,
			"to", cashAmount,
			"time", 0.5f,
			"OnUpdate", "AnimateCash",
			"easeType", iTween.EaseType.linear
			));
	}

	/// <summary>
	/// Animates the cash.
	/// </summary>
	/// <param name="value">Value.</param>
	void AnimateCash(int value)
	{
		// This is the iTween OnUpdate target, so its name must stay the same as the string above.
		CoinsText.text = value.ToString();
	}

	#endregion

	#region Handle buttons

	#region MenuPage buttons
	/// <summary>
	/// Shows the menu page.
	/// </summary>
	public void ShowMenuPage()
	{
		MenuPage.SetActive(true);

		// Calling this twice in a row leaves PreviousPage as MenuPage.
		PreviousPage = PageStatus;
		PageStatus = MenuScenePages.MenuPage;

		if(GooglePlayGamesHandler.Instance)
		{
			CheckSignInText(GooglePlayGamesHandler.Instance.isSignIn);
		}
	}

	/// <summary>
	/// Closes the menu page.
	/// </summary>
	public void CloseMenupage()
	{
		MenuPage.SetActive(false);
	}
	#endregion



	#region ShopPage buttons
	/// <summary>
	/// Shows the shop page.
	/// </summary>
	public void ShowShopPage()
	{
		// Without this guard a second call would set PreviousPage to ShopPage, and closing the
		// shop would then have no page to return to.
		if(PageStatus == MenuScenePages.ShopPage)
		{
			return;
		}
		ShopPage.SetActive(true);
		// The page being left is saved before the switch below, because its Close method reads
		// PreviousPage.
		PreviousPage = PageStatus;

		// The Close methods here can call ShowMenuPage, which overwrites PageStatus and
		// PreviousPage. The assignment after the switch wins.
		switch(PageStatus)
		{
		case MenuScenePages.MenuPage:
			break;
		case MenuScenePages.StorePage:
			CloseStorePage();
			break;
		case MenuScenePages.SettingsPage:
			CloseSettingsPage();
			break;
		case MenuScenePages.ModeSelectionPage:
			CloseSelectModePage();
			break;
		case MenuScenePages.SelectSeason:
			Debug.Log("Closing Here ");
			CloseSelectSeason();
			break;
		case MenuScenePages.SelectLevel:
			CloseSelectLevel();
			break;
		case MenuScenePages.RacingModePage:
			CloseRacingModepage();
			break;
		}

		PageStatus = MenuScenePages.ShopPage;
	}

	/// <summary>
	/// Closes the shop page.
	/// </summary>
	public void CloseShopPage()
	{
		// Reopens whatever page opened the shop. Each Show call then overwrites PreviousPage with
		// ShopPage.
		ShopPage.SetActive(false);

		switch(PreviousPage)
		{
		case MenuScenePages.MenuPage:
			ShowMenuPage();
			break;
		case MenuScenePages.StorePage:
			ShowStorePage();
			break;

		case MenuScenePages.SettingsPage:
			ShowSettingsPage();
			break;

		case MenuScenePages.ModeSelectionPage:
			ShowSelectModePage();
			break;

		case MenuScenePages.SelectSeason:
			ShowSelectSeason();
			break;

		case MenuScenePages.SelectLevel:
			ShowSelectLevel();
			break;
		case MenuScenePages.RacingModePage:
			ShowRacingModePage();
		    break;
		}
	}
	#endregion

	#region StorePage Buttons

	/// <summary>
	/// Shows the store page.
	/// </summary>
	public void ShowStorePage()
	{
		StorePage.SetActive(true);
		PreviousPage = PageStatus;
		PageStatus =  MenuScenePages.StorePage;
	}


	/// <summary>
	/// Closes the store page.
	/// </summary>
	public void CloseStorePage()
	{
		StorePage.SetActive(false);

		// This only updates the status. The menu page object is not reactivated here.
		if(PreviousPage == MenuScenePages.ShopPage || PreviousPage == MenuScenePages.MenuPage)
		{
			PageStatus =  MenuScenePages.MenuPage;
		}
	}
	#endregion

	#region SettingsPage buttons

	/// <summary>
	/// Shows the settings page.
	/// </summary>
	public void ShowSettingsPage()
	{
		SettingsPage.SetActive(true);

		PreviousPage = PageStatus;
		PageStatus = MenuScenePages.SettingsPage;
	}

	/// <summary>
	/// Closes the settings page.
	/// </summary>
	public void CloseSettingsPage()
	{
		SettingsPage.SetActive(false);

		// Only the shop or the menu as previous page leads back to the menu. Any other previous
		// page leaves just this page closed.
		if(PreviousPage == MenuScenePages.ShopPage || PreviousPage == MenuScenePages.MenuPage)
		{
			ShowMenuPage();
		}
	}
	#endregion

	#region ModeSelectionPage Buttons
	/// <summary>
	/// Shows the select mode page.
	/// </summary>
	public void ShowSelectModePage()
	{
		SelectModePage.SetActive(true);

		PreviousPage = PageStatus;
		PageStatus = MenuScenePages.ModeSelectionPage;
	}

	/// <summary>
	/// Closes the select mode page.
	/// </summary>
	public void CloseSelectModePage()
	{
		SelectModePage.SetActive(false);

		if(PreviousPage == MenuScenePages.ShopPage || PreviousPage == MenuScenePages.MenuPage)
		{
			ShowMenuPage();
		}

	}
	#endregion

	#region SeasonSelection Buttons

	/// <summary>
	/// Shows the select season.
	/// </summary>
	public void ShowSelectSeason()
	{
		SelectSeasonPage.SetActive(true);

		PreviousPage = PageStatus;
		PageStatus = MenuScenePages.SelectSeason;
	}



	/// <summary>
	/// Closes the select season.
	/// </summary>
	public void CloseSelectSeason()
	{
		SelectSeasonPage.SetActive(false);

		// Leaving a season page opened from mode selection returns to mode selection, whose
		// previous page is the menu again.
		if(PreviousPage == MenuScenePages.ShopPage || PreviousPage == MenuScenePages.MenuPage)
		{
			ShowMenuPage();
		}

		else if(PreviousPage == MenuScenePages.ModeSelectionPage)
		{
			ShowSelectModePage();
			PreviousPage = MenuScenePages.MenuPage;
		}
	}
	#endregion

	#region Select Level Buttons

	/// <summary>
	/// Shows the select level.
	/// </summary>
	public void ShowSelectLevel()
	{
		SelectLevelPage.SetActive(true);

		Debug.Log("Page Status: " + PageStatus);
		PreviousPage = PageStatus;
		Debug.Log("Page previous: " + PreviousPage);
		PageStatus = MenuScenePages.SelectLevel;
		Debug.Log("Page Status New: " + PageStatus);
	}


	/// <summary>
	/// Closes the select level.
	/// </summary>
	public void CloseSelectLevel()
	{
		SelectLevelPage.SetActive(false);

		if(PreviousPage == MenuScenePages.ShopPage || PreviousPage == MenuScenePages.MenuPage)
		{
			ShowMenuPage();
		}

	}
	#endregion

	#region RacingMode Buttons

	/// <summary>
	/// Shows the racing mode page.
	/// </summary>
	public void ShowRacingModePage()
	{
		RacingModePage.SetActive(true);
		PreviousPage = PageStatus;
		PageStatus = MenuScenePages.RacingModePage;
	}

	/// <summary>
	/// Closes the racing mode page.
	/// </summary>
	public void CloseRacingModepage()
	{
		RacingModePage.SetActive(false);
		if(PreviousPage == MenuScenePages.ShopPage || PreviousPage == MenuScenePages.MenuPage)
		{
			ShowMenuPage();
		}
	}
	#endregion

	#region MoreGames Button

	/// <summary>
	/// Mores the games.
	/// </summary>
	public void MoreGames()
	{
		PluginManager.Instance.MoreGames();
	}
	#endregion

	public void WatchVideotoGet500Coins()
	{
		if(PluginManager.Instance)
		{
			PluginManager.Instance.ShowRewardedVideoAd(0, RewardType_CaltaVo.Get500Cash);
		}
	}

	#region PlayButton
	/// <summary>
	/// Handles the play button.
	/// </summary>
	public void PlayButton()
	{
	}
	#endregion


	public void ShowAcheivements()
	{
		if(GooglePlayGamesHandler.Instance)
		{
			// Goes through sign-in first, with the type telling it which screen to open
			// afterwards.
			GooglePlayGamesHandler.Instance.SignIn(GooglePlayGamesHandler.SignInType.ACHEIVMENTS);
		}
	}

	public void ShowLeaderBoard()
	{
	    if(GooglePlayGamesHandler.Instance)
		{
			GooglePlayGamesHandler.Instance.SignIn(GooglePlayGamesHandler.SignInType.LEADERBOARD);
		}
	}

	public void RateGame()
	{
		if(PluginManager.Instance)
		{
			PluginManager.Instance.RateUS();
		}
	}

	#endregion

}
