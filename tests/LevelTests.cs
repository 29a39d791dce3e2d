/*
 * Plays levels and checks the level flow: loading, timers, rope, parking, completion, rewards,
 * pause, scene changes and controls. Drive places the car directly and sets its speed, so tests
 * can trigger distance and parking checks without steering. Timed effects are checked either side
 * of their deadline with Engine.Run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	static bool Shown(string name) { return Game.Named(name) != null; }

	/// <summary>
	/// Puts the car on the z axis at z with forward speed. Tests then send the contact or frame
	/// that reads them.
	/// </summary>
	static void Drive(float z, float speed = 0)
	{
		GameObject car = Game.Named("Car");
		car.transform.position = new Vector3(0, 0, z);
		car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, speed);
	}

	[Fact]
	public void LoadingPlacesTheSavedCarAndTheLevelsAssets()
	{
		Game.Menu();
		// These saved values are read on load: controller 2, a best time of 37 under level 1's
		// key, and stored level 1, which the title shows as "LEVEL : 2".
		PlayerPrefs.SetInt("currentController", 2);
		PlayerPrefs.SetInt("LevelBestTime01", 37);
		PlayerPrefs.SetInt("CurrentLevel0", 1);
		Game.Load("Level_1");
		Assert.Equal(new Vector3(0, 0, -10), Game.Named("Enemy").transform.position);
		Assert.Equal(new Vector3(0, 0, 30), Game.Named("ParkingSpot").transform.position);
		Assert.True(Shown("Props"));
		Assert.Equal("CargoParent", Game.Named("Cargo").transform.parent.name);
		Assert.Equal("LEVEL : 2", Game.Text("LevelTitle"));
		Assert.Equal("BEST TIME : 37", Game.Text("LevelBestTime"));
		Assert.Equal("MODE : MEDIUM", Game.Text("LevelMode"));
		Assert.Equal(2, Game.Find<RCC_MobileButtons>().controller);
		Assert.Same(Game.Named("Car").transform, Game.Named("RopeStart").transform.parent);
		Assert.Same(Game.Named("Enemy").transform, Game.Named("RopeEnd").transform.parent);
		Assert.False(Shown("TutPanel"));
		Assert.False(Game.Named("Enemy").GetComponent<RCC_AICarController>().enabled);
		// The enemy's AI is off at load and on by 3.1 s.
		Engine.Run(3.1f);
		Assert.True(Game.Named("Enemy").GetComponent<RCC_AICarController>().enabled);
	}

	[Fact]
	public void TheFirstLevelShowsTheTutorialAndALevelWithoutTheFlagHasNoProps()
	{
		// Level 0 shows the tutorial and has no props, and its enemy stays off even after 5 s.
		Game.Level(0);
		Assert.True(Shown("TutPanel"));
		Assert.False(Shown("Props"));
		Engine.Run(5f);
		Assert.False(Game.Named("Enemy").GetComponent<RCC_AICarController>().enabled);
	}

	[Fact]
	public void TheTimerCountsDownAndEndsTheRoundAtZero()
	{
		// In mode 3 the timer counts down: 69 after 2 s, and after 71.5 s more it has passed zero,
		// so the round fails and both engines stop.
		Game.Level(0, 3);
		Engine.Run(2f);
		Assert.Equal("TIME : 69", Game.Text("Timer"));
		Engine.Run(71.5f);
		Assert.False(GamePlay.manager.GameStart);
		Assert.True(Shown("LevelFailedPanel"));
		Assert.False(Game.Named("Car").GetComponent<RCC_CarControllerV3>().engineRunning);
		Assert.False(Game.Named("Enemy").GetComponent<RCC_CarControllerV3>().engineRunning);
	}

	[Fact]
	public void FreeTimeCountsUp()
	{
		Game.Level(0, 0);
		Engine.Run(7f);
		Assert.Equal("TIME : 5", Game.Text("Timer"));
		Assert.True(GamePlay.manager.GameStart);
	}

	[Fact]
	public void EachModeAddsItsTimeToTheLevels()
	{
		GameAssets assets = Game.Level(1);
		int[] times = new int[4];
		for (int mode = 0; mode < 4; mode++)
		{
			assets.levelData.gameMode = mode;
			times[mode] = assets.getLevelTime();
		}
		// For level 1, modes 0 to 3 give 0, 105, 95 and 85. From mode 1 on, each harder mode gives
		// 10 s less, and mode 2 uses a decreasing timer.
		Assert.Equal(new[] { 0, 105, 95, 85 }, times);
		Assert.Equal(LevelUI.TimeType.timeDecrease, Game.Find<LevelUI>().timeType);
	}

	[Fact]
	public void TheRopeMayBreakOnlyPastElevenApart()
	{
		Game.Level(1);
		UltimateRope rope = Game.Find<UltimateRope>();
		Drive(5f);
		Engine.Frame();
		// At a distance of "11.00" the joints stay unbreakable. After moving 0.9 further they take
		// the finite limits, so breaking needs strictly more than 11.
		Assert.Equal("11.00", Game.Text("Distance"));
		Assert.Equal(Mathf.Infinity, rope.LinkJointBreakForce);
		Drive(5.9f);
		Engine.Frame();
		Assert.Equal(1000000f, rope.LinkJointBreakForce);
		Assert.Equal(5000f, rope.LinkJointBreakTorque);
	}

	[Fact]
	public void ParkingNearAlignedAndSlowCompletesTheLevelAfterTheDelay()
	{
		Game.Level(1);
		Drive(25);
		// Entering the spot shows the accuracy readout. At z = 29, one unit from the spot at 30,
		// it reads 88%.
		Game.Contact("OnTriggerEnter", "Car", "ParkingSpot");
		Assert.True(Shown("Accuracy"));
		Drive(29);
		Game.Contact("OnTriggerStay", "Car", "ParkingSpot");
		Assert.Equal("ACCURACY : 88%", Game.Text("Accuracy"));
		// Moving at speed 1, or turned 45° by the rotation below, the car doesn't complete the
		// level even after 4 s.
		Drive(29.8f, 1);
		Game.Contact("OnTriggerStay", "Car", "ParkingSpot");
		Game.Named("Car").transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 1));
		Drive(29.8f);
		Game.Contact("OnTriggerStay", "Car", "ParkingSpot");
		Engine.Run(4f);
		Assert.True(GamePlay.manager.GameStart);
		// Once aligned and stopped the accuracy reads 100%. Completion comes between 2.9 s and 3.1
		// s later, and the spot is removed.
		Game.Named("Car").transform.rotation = Quaternion.identity;
		Game.Contact("OnTriggerStay", "Car", "ParkingSpot");
		Assert.Equal("ACCURACY : 100%", Game.Text("Accuracy"));
		Engine.Run(2.9f);
		Assert.True(GamePlay.manager.GameStart);
		Engine.Run(0.2f);
		Assert.False(GamePlay.manager.GameStart);
		Assert.False(Shown("ParkingSpot"));
	}

	[Fact]
	public void LeavingTheSpotHidesTheAccuracyAndTheOneTimeSpotCompletesOnAnyStay()
	{
		Game.Level(1);
		Game.Contact("OnTriggerEnter", "Car", "ParkingSpot");
		// Exiting the spot hides the accuracy again.
		Game.Contact("OnTriggerExit", "Car", "ParkingSpot");
		Assert.False(Shown("Accuracy"));
		Game.Level(3);
		// Level 3's spot completes on a stay with the car wherever the level put it, and no
		// aligning.
		Game.Contact("OnTriggerStay", "Car", "ParkingSpot");
		Engine.Run(3.1f);
		Assert.False(GamePlay.manager.GameStart);
	}

	[Fact]
	public void CompletingTheHighestLevelKeepsTheTimeUnlocksTheNextAndPays500()
	{
		Game.Level(1);
		Engine.Run(3f);
		// The second call adds nothing: coins stay at 500 and unlocking goes to 2. The best time
		// stored is the whole seconds of timer._timer.
		GamePlay.manager.LevelComplete();
		GamePlay.manager.LevelComplete();
		Assert.Equal((int)timer._timer, PlayerPrefs.GetInt("LevelBestTime01"));
		Assert.Equal(2, PlayerPrefs.GetInt("LevelUnlocked0"));
		Assert.Equal(500, PlayerPrefs.GetInt("Coin"));
		Assert.False(Game.Named("Car").GetComponent<RCC_CarControllerV3>().engineRunning);
		// After 1.1 s the level-complete panel shows, and the game-complete panel doesn't, since
		// level 1 isn't the last.
		Engine.Run(1.1f);
		Assert.True(Shown("LevelCompletePanel"));
		Assert.False(Shown("GameCompletedPanel"));
	}

	[Fact]
	public void AReplayPays100AndTheLastLevelPays5000WithTheGameCompletePanel()
	{
		GameAssets assets = Game.Level(1);
		// Pretending the played level is 5 while only 1 is unlocked makes this a replay, which
		// pays 100 and unlocks nothing.
		assets.levelData.levelNumber = 5;
		GamePlay.manager.LevelComplete();
		Assert.Equal(100, PlayerPrefs.GetInt("Coin"));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelUnlocked0"));
		// Completing level 19 pays 5000 and shows the game-complete panel.
		Game.Level(19);
		GamePlay.manager.LevelComplete();
		Engine.Run(1.1f);
		Assert.Equal(5000, PlayerPrefs.GetInt("Coin"));
		Assert.True(Shown("GameCompletedPanel"));
	}

	[Fact]
	public void TheBestTimeIsKeptOnlyWhenLower()
	{
		GameAssets assets = Game.Level(2);
		// Only a strictly lower time is kept; an equal 50 returns false. Level 2's key is padded
		// to two digits.
		Assert.True(assets.SetLevelBestTime(50));
		Assert.False(assets.SetLevelBestTime(60));
		Assert.False(assets.SetLevelBestTime(50));
		Assert.True(assets.SetLevelBestTime(40));
		Assert.Equal(40, PlayerPrefs.GetInt("LevelBestTime02"));
	}

	[Fact]
	public void PauseStopsTimeUntilResumedAndNotAfterTheRound()
	{
		Game.Level(1);
		// The pause takes effect on the next frame.
		GamePlay.manager.Pause();
		Engine.Frame();
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("PausePanel"));
		Assert.False(Shown("OnScreenUI"));
		GamePlay.manager.Resume();
		Engine.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("PausePanel"));
		Assert.True(Shown("OnScreenPanel"));
		GamePlay.manager.LevelFailed();
		// After the round has failed, Pause leaves timeScale at 1.
		GamePlay.manager.Pause();
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void LeavingLoadsTheMenuTheSameLevelOrTheNext()
	{
		Game.Level(4);
		// Menu is called straight after Next, yet Level_5 loads, so the earlier request wins while
		// a load is pending.
		GamePlay.manager.Next();
		GamePlay.manager.Menu();
		Engine.Run(0.6f);
		Assert.Equal("Level_5", SceneManager.GetActiveScene().name);
		Assert.Equal(5, PlayerPrefs.GetInt("CurrentLevel0"));
		Engine.Run(0.5f);
		// Restart reloads the same level, and Level returns to the main menu. Each load is done
		// within 0.6 s.
		GamePlay.manager.Restart();
		Engine.Run(0.6f);
		Assert.Equal("Level_5", SceneManager.GetActiveScene().name);
		Engine.Run(0.5f);
		GamePlay.manager.Level();
		Engine.Run(0.6f);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ChangingControlCyclesTheControllersAndStoresIt()
	{
		Game.Level(1);
		RCC_MobileButtons buttons = Game.Find<RCC_MobileButtons>();
		int[] seen = new int[3];
		for (int i = 0; i < 3; i++)
		{
			// From the cleared value 0, the controller cycles 1, 2, then wraps to 0, and each step
			// is stored.
			GamePlay.manager.ChangeControl();
			seen[i] = buttons.controller;
		}
		Assert.Equal(new[] { 1, 2, 0 }, seen);
		Assert.Equal(0, PlayerPrefs.GetInt("currentController"));
		// changeController(2) stores 2 while the buttons take 1, so the stored index and the
		// buttons' value differ.
		Game.Find<ModeSetting>().changeController(2);
		Assert.Equal(1, buttons.controller);
		Assert.Equal(2, PlayerPrefs.GetInt("currentController"));
	}
}
