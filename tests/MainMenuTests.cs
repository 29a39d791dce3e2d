/*
 * Drives the main menu from a cleared first start and checks saved defaults, vehicle browsing and
 * buying, level pages, panel fades, difficulty, reset, links and settings. Panel fades are checked
 * through the trigger names each panel's Animator records. Fader reads the Animator of a panel
 * found by name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
	static Animator Fader(string panel) { return Game.Named(panel).GetComponent<Animator>(); }

	[Fact]
	public void FirstStartStoresTheDefaultsAndShowsTheMenu()
	{
		// A first start stores the defaults: mode 2, shown as "MEDIUM" in yellow, plus the ad and
		// login flags and the first vehicle's ownership. Only the home panel fades in, and no
		// panel is interactable yet.
		MainMenu menu = Game.Menu();
		Assert.Equal("True", PlayerPrefs.GetString("_isLoginOnce"));
		Assert.Equal(2, PlayerPrefs.GetInt("GameMode"));
		Assert.Equal("True", PlayerPrefs.GetString("AD"));
		Assert.True(PlayerPrefs.HasKey("_AlreadyBuyPlayer0") && PlayerPrefs.HasKey("CurrentLevel0") && PlayerPrefs.HasKey("car"));
		Assert.Equal(new[] { "alpha" }, Fader("HomePanel").triggers);
		Assert.Empty(Fader("VehiclePanel").triggers);
		Assert.All(menu.panels, p => Assert.False(p.GetComponent<CanvasGroup>().interactable));
		Assert.True(Game.Named("GameSelect").activeSelf);
		Assert.Equal("MEDIUM", Game.Text("DifficultyText"));
		Assert.Equal(Color.yellow, Game.Named("DifficultyTitle").GetComponent<Text>().color);
		Assert.Equal(10, menu.vehicleSelect.vehicleList.transform.GetChild(2).localPosition.x);
		Assert.Equal("0", Game.Text("Coins"));
	}

	[Fact]
	public void SecondStartKeepsTheStoredChoices()
	{
		Game.Menu();
		PlayerPrefs.SetInt("GameMode", 3);
		PlayerPrefs.SetInt("car", 1);
		Game.Load("MainMenu");
		Assert.Equal(3, PlayerPrefs.GetInt("GameMode"));
		Assert.Equal(1, PlayerPrefs.GetInt("car"));
		Assert.Equal("HARD", Game.Text("DifficultyText"));
	}

	[Fact]
	public void BrowsingStepsWithinTheVehiclesAndShowsOnlyTheCurrentOne()
	{
		MainMenu menu = Game.Menu();
		// Browsing stops at both ends: −1 from vehicle 0 stays at 0, and three steps forward stop
		// at 2, the last of three.
		menu.MoveCamera(-1);
		Assert.Equal(0, menu.vehicleSelect.currentPlayer);
		for (int i = 0; i < 3; i++)
			menu.MoveCamera(1);
		// After 2 s only the current vehicle is active, its price and speed are shown, and the
		// camera target sits within 0.1 of that vehicle's point.
		Engine.Run(2f);
		Assert.Equal(2, menu.vehicleSelect.currentPlayer);
		Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(i => menu.vehicleSelect.vehicleList.transform.GetChild(i).gameObject.activeSelf));
		Assert.Equal("2000", Game.Text("Price"));
		Assert.Equal("160 KM/H", Game.Text("Speed"));
		Assert.True(Vector3.Distance(menu.vehicleSelect.CameraTarget.transform.position, menu.vehicleSelect.TargetPosition.transform.GetChild(2).position) < 0.1f);
	}

	[Fact]
	public void BuyingTakesThePriceWhenTheCoinsAllow()
	{
		MainMenu menu = Game.Menu();
		PlayerPrefs.SetInt("Coin", 500);
		// The vehicle that 500 coins can buy brings Coin to exactly 0. It is bought, and the drive
		// button replaces the buy button, but the level panel doesn't open.
		menu.MoveCamera(1);
		menu.VehiclePanelToLevelSelection();
		Assert.True(PlayerPrefs.HasKey("_AlreadyBuyPlayer1"));
		Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
		Assert.Equal("0", Game.Text("Coins"));
		Assert.True(menu.vehicleSelect.DriveGameObj.activeSelf);
		Assert.False(menu.vehicleSelect.BuyGameObj.activeSelf);
		Assert.False(menu.PanelState.PanelState[2]);

		// Vehicle 2 stays locked. The balance sheet lists the coins, then the price, separated by
		// a blank line.
		menu.MoveCamera(1);
		menu.UnLockPlayer();
		Assert.False(PlayerPrefs.HasKey("_AlreadyBuyPlayer2"));
		Assert.True(menu.vehicleSelect.BuyGameObj.activeSelf);
		Game.Find<LowBalanceAlert>().UpdateBalanceSheet(2000);
		Assert.Equal("0\n\n2000", Game.Text("BalanceSheet"));
	}

	[Fact]
	public void DrivingStoresTheCarAndOpensTheLevelsUpToTheUnlockedOne()
	{
		MainMenu menu = Game.Menu();
		PlayerPrefs.SetInt("car", 2);
		PlayerPrefs.SetInt("LevelUnlocked0", 2);
		PlayerPrefs.SetInt("LevelBestTime01", 42);
		menu.StartGame();
		// Driving stores the browsed vehicle 0 over the saved 2. With 2 unlocked, buttons 0 to 2
		// are enabled and button 3 is not.
		menu.VehiclePanelToLevelSelection();
		Assert.Equal(0, PlayerPrefs.GetInt("car"));
		Assert.True(menu.PanelState.PanelState[2]);
		Transform layout = menu.levelSelect.targetLayout.transform;
		Assert.Equal("2_Bttn", layout.GetChild(1).name);
		// The button named "2_Bttn" shows the best time saved under level 1's key.
		Assert.Equal("BEST TIME : 42", layout.GetChild(1).GetChild(3).GetComponent<Text>().text);
		Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(0, 4).Select(i => layout.GetChild(i).GetChild(0).GetComponent<Button>().interactable));
	}

	[Fact]
	public void PagingStopsAtTheFirstAndLastPageBySwipeToo()
	{
		MainMenu menu = Game.Menu();
		menu.StartGame();
		menu.VehiclePanelToLevelSelection();
		menu.MoveLevelPanel(-1);
		Assert.Equal(0, menu.levelSelect.currentButton);
		// A touch that moves from x 500 to 200, 300 px left, turns one page forward.
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(500, 300) } };
		Engine.Frame();
		Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(200, 300) } };
		Engine.Frame();
		Assert.Equal(1, menu.levelSelect.currentButton);
		// Page 1 starts at 6_Bttn, so there are five buttons to a page. Four more moves stop at
		// page 3, where 20_Bttn is.
		Assert.False(Game.Named("5_Bttn") != null);
		Assert.NotNull(Game.Named("6_Bttn"));
		for (int i = 0; i < 4; i++)
			menu.MoveLevelPanel(1);
		Assert.Equal(3, menu.levelSelect.currentButton);
		Assert.NotNull(Game.Named("20_Bttn"));
	}

	[Fact]
	public void TheSliderLayoutSlidesToThePage()
	{
		MainMenu menu = Game.Menu();
		menu.levelSelect.LevelSelectionPanelContainer.transform.GetChild(0).GetComponent<LevelSelectionPanelData>().currenButtonLayout = LevelSelectionPanelData.buttonLayout.SliderButton;
		menu.StartGame();
		menu.VehiclePanelToLevelSelection();
		menu.MoveLevelPanel(1);
		menu.MoveLevelPanel(1);
		Engine.Run(2f);
		// Two pages in the slider layout put the layout at x −1600, so each page slides it 800.
		Assert.Equal(-1600, menu.levelSelect.rectObject.anchoredPosition.x, 0);
	}

	[Fact]
	public void ChoosingALevelLoadsItOnceWhatEverIsTappedWhileLoading()
	{
		MainMenu menu = Game.Menu();
		menu.StartGame();
		menu.VehiclePanelToLevelSelection();
		menu.levelLoad(Game.Tap("3_Bttn"));
		// The second tap, made while loading, is ignored. "3_Bttn" stores level 2, whose title
		// reads "LEVEL : 3".
		menu.levelLoad(Game.Tap("4_Bttn"));
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel0"));
		Engine.Run(0.6f);
		Assert.Equal("Level_2", SceneManager.GetActiveScene().name);
		Assert.Equal("LEVEL : 3", Game.Text("LevelTitle"));
		menu = Game.Menu();
		// With automatic selection, StartGame skips the level panel and loads the stored level.
		menu.levelSelect.LevelSelectionType = levelSelection.LevelSelectionMode.AutoSelection;
		PlayerPrefs.SetInt("CurrentLevel0", 4);
		menu.StartGame();
		Engine.Run(0.6f);
		Assert.Equal("Level_4", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void MovingBetweenPanelsKeepsOneStateAndFadesThePanels()
	{
		MainMenu menu = Game.Menu();
		Fader("HomePanel").triggers.Clear();
		menu.StartGame();
		// A repeated StartGame neither fades again nor changes the single active state.
		menu.StartGame();
		Assert.Equal(new[] { false, true, false }, menu.PanelState.PanelState);
		Assert.Equal(new[] { "Fade" }, Fader("HomePanel").triggers);
		menu.VehiclePanelToLevelSelection();
		menu.LevelSelectionToVehiclePanel();
		Assert.Equal(new[] { "Fade", "Fade", "Fade" }, Fader("VehiclePanel").triggers);
		Assert.Equal(new[] { "Fade", "Fade" }, Fader("LevelPanel").triggers);
		menu.ReturnFromVehiclePanel();
		Assert.Equal(new[] { true, false, false }, menu.PanelState.PanelState);
		Engine.Run(1.1f);
		Assert.All(Enumerable.Range(0, 3), i => Assert.False(menu.vehicleSelect.vehicleList.transform.GetChild(i).gameObject.activeSelf));
		menu.HomeScreen();
		menu.LevelScreen();
		Assert.Equal(new[] { "Fade", "Fade", "Fade" }, Fader("HomePanel").triggers);
		Assert.Equal(3, Fader("LevelPanel").triggers.Count);
		// Escape, read on the next frame, fades in the exit panel.
		Input.keysDown.Add(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(new[] { "Fade" }, Fader("ExitPanel").triggers);
	}

	[Fact]
	public void DifficultyShowsAndStoresTheMode()
	{
		MainMenu menu = Game.Menu();
		menu._difficultMode._difficultySlider.value = 3;
		// Slider value 3 means hard, in red, and is stored. ChangeMode stores a mode directly.
		menu.changeDifficulty();
		Assert.Equal("HARD", Game.Text("DifficultyTitle"));
		Assert.Equal(new Color(1, 0, 0), Game.Named("DifficultyText").GetComponent<Text>().color);
		Assert.Equal(3, PlayerPrefs.GetInt("GameMode"));
		menu.ChangeMode(0);
		Assert.Equal(0, PlayerPrefs.GetInt("GameMode"));
	}

	[Fact]
	public void ResetWipesEverythingAndStoresTheDefaultsAgain()
	{
		MainMenu menu = Game.Menu();
		PlayerPrefs.SetInt("Coin", 900);
		PlayerPrefs.SetInt("GameMode", 0);
		// Reset clears everything at once; the defaults and the coin text come back within 0.5 s.
		menu.ResetGame();
		Assert.False(PlayerPrefs.HasKey("Coin"));
		Engine.Run(0.5f);
		Assert.Equal(2, PlayerPrefs.GetInt("GameMode"));
		Assert.Equal("True", PlayerPrefs.GetString("_isLoginOnce"));
		Assert.Equal("0", Game.Text("Coins"));
	}

	[Fact]
	public void LinksOpenTheirAddressesAndAnyOtherNameOpensMoreGames()
	{
		MainMenu menu = Game.Menu();
		Assert.Contains("OpenURL https://example.com/like", Game.Logged(() => menu.MenuActionButton("LikeUs")));
		Assert.Contains("OpenURL https://example.com/rate", Game.Logged(() => menu.MenuActionButton("RateUs")));
		// Matching is case-sensitive: "likeUs" isn't the like link, so it falls through to the
		// more-games address.
		Assert.Contains("OpenURL https://example.com/more", Game.Logged(() => menu.MenuActionButton("likeUs")));
		Assert.Contains("Application.Quit", Game.Logged(menu.Quit_app));
	}

	[Fact]
	public void SettingsLightTheControllerAndMuteTheMusicAcrossScenes()
	{
		Game.Menu();
		ModeSetting settings = Game.Find<ModeSetting>();
		// Controller 0 lights the third image, not the first.
		settings.changeController(0);
		Assert.Equal(new[] { Color.white, Color.white, Color.yellow }, settings.controllerImage.Select(i => i.color));
		Assert.Equal(0, PlayerPrefs.GetInt("currentController"));
		AudioSource music = Game.Named("BGSound").GetComponent<AudioSource>();
		// Turning the sound off stores 1 and mutes the music.
		settings.changeSoundActiveState();
		Assert.Equal("SoundOff", settings.soundImage.sprite.name);
		Assert.Equal(1, PlayerPrefs.GetInt("SoundActiveState"));
		Assert.Equal(0, music.volume);
		Game.Load("Level_1");
		// The music object lasts into Level_1 as the same instance. Turning the sound back on
		// there sets the volume to 0.4 and stores 0.
		Assert.Same(music, Game.Named("BGSound").GetComponent<AudioSource>());
		Assert.Equal(0, music.volume);
		Game.Find<ModeSetting>().changeSoundActiveState();
		Assert.Equal(0.4f, music.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("SoundActiveState"));
	}
}
