/*
 * Plays levels through the Game helper and checks what collisions and triggers between named
 * objects change in the managers, the UI and PlayerPrefs. Each test begins with Game.Level, which
 * goes through Game.Menu and so clears PlayerPrefs, so saved values start empty in every test.
 * Engine.Run advances simulated time so that delayed effects, such as the crash cooldown or a
 * panel that appears later, can be checked just before and just after they happen.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ContactTests
{

	[Fact]
	public void CrashesCostALifeOutsideTheCooldownAndTheLastExplodesTheCar()
	{
		Game.Level(1);
		GameObject car = Game.Named("Car");
		// Two crashes with no time between them leave TotalLife at 2. The second crash falls
		// inside the cooldown, so only the first one costs a life.
		Game.Contact("OnCollisionEnter", "Car", "Obstacle");
		Game.Contact("OnCollisionEnter", "Car", "Obstacle");
		Assert.Equal(2, PlayerFlow.manager.TotalLife);
		// The 0.4 s here takes play past the cooldown, so the next crash counts again; the round
		// is still running after it.
		Engine.Run(0.4f);
		Game.Contact("OnCollisionEnter", "Car", "Obstacle");
		Engine.Run(0.4f);
		Assert.True(GamePlay.manager.GameStart);
		// This crash takes the last life. The round stops at once, and the car's first child is
		// hidden while its pieces are detached.
		Game.Contact("OnCollisionEnter", "Car", "Obstacle");
		Assert.False(GamePlay.manager.GameStart);
		Assert.False(car.transform.GetChild(0).gameObject.activeSelf);
		GameObject[] pieces = car.GetComponent<Explosion>().ExplosiveObject;
		Assert.All(pieces, p => Assert.True(p.transform.parent == null && p.GetComponent<MeshCollider>().convex));
		// The camera is handed the first loose piece to follow in place of the car.
		Assert.Same(pieces[0], Game.Find<RCC_Camera>().playerCar);
		Engine.Run(0.2f);
		// A positive dot product means each piece's velocity points away from the car.
		// Rigidbody.AddExplosionForce adds force × (1 − distance / radius) along that direction,
		// and adds nothing beyond the radius.
		Assert.All(pieces, p => Assert.True(Vector3.Dot(p.GetComponent<Rigidbody>().velocity, p.transform.position - car.transform.position) > 0));
		Assert.Equal("Hood", Game.Named("ExplosionFX").transform.parent.name);
		// The failed panel is still absent 2.8 s after the final crash (0.2 + 2.6) and present at
		// 3.0 s, which brackets its delay.
		Engine.Run(2.6f);
		Assert.False(Game.Named("LevelFailedPanel") != null);
		Engine.Run(0.2f);
		Assert.NotNull(Game.Named("LevelFailedPanel"));
	}

	[Fact]
	public void AStopperStopsItsAnimationAndFailsTheLevelAndSoDoesTheEnd()
	{
		Game.Level(1);
		// Hitting the stopper freezes its Animator by setting speed to 0 and ends the round.
		Game.Contact("OnCollisionEnter", "Car", "Stopper");
		Assert.Equal(0, Game.Named("Stopper").GetComponent<Animator>().speed);
		Assert.False(GamePlay.manager.GameStart);
		Game.Level(2);
		// On level 2 the end trigger sets the lives straight to 0, rather than taking away one.
		Game.Contact("OnTriggerEnter", "Car", "TheEnd");
		Assert.Equal(0, PlayerFlow.manager.TotalLife);
		Assert.False(GamePlay.manager.GameStart);
	}

	[Fact]
	public void StarsAreCollectedUntilTheTargetCompletesTheLevel()
	{
		Game.Level(1);
		Game.Contact("OnTriggerEnter", "Car", "Star1");
		// The star object is removed. Named also finds the spawned effect under its "(Clone)"
		// name.
		Assert.Null(Game.Named("Star1"));
		Assert.NotNull(Game.Named("StarFX"));
		Assert.True(GamePlay.manager.GameStart);
		// The second star reaches level 1's target, so the level completes and the coins go from
		// the cleared 0 to 500.
		Game.Contact("OnTriggerEnter", "Car", "Star2");
		Assert.False(GamePlay.manager.GameStart);
		Assert.Equal(500, PlayerPrefs.GetInt("Coin"));
	}

	[Fact]
	public void CargoLeavingTheContainerFallsAndComingBackIsCountedBack()
	{
		Game.Level(1);
		ContainerData cargo = ContainerController.manager.containerData;
		// A box entering the container doesn't lower CargoFall.
		Game.Contact("OnTriggerEnter", "Box3", "Container");
		Assert.Equal(0, cargo.CargoFall);
		Game.Contact("OnTriggerExit", "Box1", "Container");
		Game.Contact("OnTriggerExit", "Box2", "Container");
		// A box that leaves is unparented, and with two gone one remains, so the
		// remaining-percentage check turns false.
		Assert.Null(Game.Named("Box1").transform.parent);
		Assert.Equal(1, cargo.getRemainingCargo());
		Assert.False(cargo.getRemainingCargoPercentage());
		// Re-entering puts Box1 back under Cargo and the percentage check turns true again.
		Game.Contact("OnTriggerEnter", "Box1", "Container");
		Assert.Same(Game.Named("Cargo").transform, Game.Named("Box1").transform.parent);
		Assert.True(cargo.getRemainingCargoPercentage());
	}

	[Fact]
	public void TheCrowdCheersOrLetsTheCheerEnd()
	{
		Game.Level(1);
		AudioSource crowd = Game.Named("Crowd").GetComponent<AudioSource>();
		// With no argument the cheer plays looped. Passing true clears loop, so the clip ends when
		// it finishes.
		Game.Find<SoundManager>()._CrowdCheer();
		Assert.True(crowd.isPlaying && crowd.loop);
		Game.Find<SoundManager>()._CrowdCheer(true);
		Assert.False(crowd.loop);
	}

	[Fact]
	public void TheRoadScrollsAndTheCameraLooksAtItsTargetWithTheShake()
	{
		Game.Level(1);
		Engine.Frame();
		// The road's offset follows −Time.time × 0.01, compared to 5 decimals; at Time.time = 3
		// that gives −0.03.
		Assert.Equal(-Time.time * 0.01f, Game.Find<textureOffset>().rend.material.GetTextureOffset("_MainTex").x, 5);
		Transform camera = Game.Find<LookAt>().MainCam;
		// Forward (0,0,1) turns into (0,−1,1)/√2, a 45° downward look about x. Adding the 90°
		// shake rotation about x gives 135°, which is (0,−sin 135°, cos 135°) = (0,−1,−1)/√2.
		Assert.Equal(new Vector3(0, -1, 1) * (1 / 1.41421356f), camera.rotation * new Vector3(0, 0, 1), new Close());
		Game.Find<CameraShake>().targetRotation = new Quaternion(0.7071068f, 0, 0, 0.7071068f);
		Engine.Frame();
		Assert.Equal(new Vector3(0, -1, -1) * (1 / 1.41421356f), camera.rotation * new Vector3(0, 0, 1), new Close());
	}

	/// <summary>
	/// Counts vectors within 0.001 of each other as equal. The hash is constant, so any hashed
	/// lookup falls back on Equals.
	/// </summary>
	class Close : System.Collections.Generic.IEqualityComparer<Vector3>
	{
		public bool Equals(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.001f; }
		public int GetHashCode(Vector3 v) { return 0; }
	}

	[Fact]
	public void TheAnimationEventLogs()
	{
		Game.Level(1);
		// Debug.Log writes to Console, so Logged's capture holds the animation event's message.
		Assert.Contains("Animation complete", Game.Logged(Game.Find<AnimationComplete>().animComplete));
	}

	[Fact]
	public void TheScoreBoardShowsEachFigureAndKeepsTheBestTime()
	{
		Game.Level(1);
		LevelUI board = Game.Find<LevelUI>();
		// Each call feeds one field of the board. The expected strings show 125 s written as
		// "02:05", 95 s as "01:35 / ", and the pairs as "a / b".
		board._UpdateScore(120);
		board._UpdateHealth(2, 3);
		board._UpdateNitrus(40, 100);
		board._SetResultScore(80);
		board._SetResultTime(125);
		board._SetBestScore(80, 100);
		board._SetBestTime(95, 3);
		board.lap = 2;
		Assert.False(board._levelFailedText.gameObject.activeSelf);
		board._levelFailed();
		// The texts are read after 0.4 s of play that follows the failure, so they also show the
		// board as it stands after it.
		Engine.Run(0.4f);
		string[] texts = { board._mScoreText.text, board._mHealthText.text, board._mnitrusText.text, board._resultScoreText.text, board._mResultTime.text,
			board._mResultBestScore.text, board._mResultBestTime.text, board._mLevelNameText.text, board._mTargetScoreText.text, board._playerLap.text };
		Assert.Equal(new[] { "120", "2 / 3", "40 / 100", "80", "02:05", "80 / 100", "01:35 / ", "1", "2", "2" }, texts);
		Assert.True(board._levelFailedText.gameObject.activeSelf);
		Assert.Equal(95, PlayerPrefs.GetFloat("_TotalTime"));
		Assert.Equal(3, PlayerPrefs.GetFloat("_TotalLap"));
		// A best time of 120 is higher than the stored 95, so the stored value stays.
		board._SetBestTime(120, 3);
		Assert.Equal(95, PlayerPrefs.GetFloat("_TotalTime"));
	}
}
