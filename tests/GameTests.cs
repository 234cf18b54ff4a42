/*
 * Drives the engine directly, with no input text: each test rebuilds a scene through Example.Load,
 * which resets time, quit and held keys, then calls Engine.Run with the keys to hold and checks
 * objects found by type, name or tag. A frame is a fixed 0.02 s, so 50 frames make one second of
 * game time. Engine.Start does not reset Cursor or QualitySettings, so SettingsApplyAtStart sets
 * its starting values itself.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class, so that the tests run one at a time: the engine's state is static.
public class GameTests {
	static T Level<T>() {
		Example.Load(1);
		return Engine.Live<T>()[0];
	}
	/// <summary>
	/// Null when no object has the name, which the tests use to check that an object was destroyed.
	/// </summary>
	static Transform Named(string name) => Engine.objects.Find(o => o.name == name)?.transform;
	static int Enemies() => Engine.objects.Count(o => o.tag == "Enemy");
	// Clones the Spawn's enemy prefab of the index (0 Kiwi, 4 Rqpa).
	static Enemy Spawned(int index, float x, float y) => UnityEngine.Object.Instantiate(Example.enemies[index], new(x, y, 0), Quaternion.identity).GetComponent<Enemy>();

	[Fact]
	public void WalkMovesFourUnitsASecondAndTurns() {
		var player = Level<Player>();
		Engine.Run(26, KeyCode.RightArrow);
		Assert.True(player.anim.GetBool("Moving"));
		// 2 equals 25 steps of 0.02 s at 4 units a second, one step fewer than the frames run.
		Assert.Equal(2, player.transform.position.x, 3);
		Engine.Run(1, KeyCode.LeftArrow);
		Engine.Run(2);
		Assert.True(player.transform.right.x < 0 && !player.anim.GetBool("Moving"));
	}

	[Fact]
	public void JumpOnlyFromTheGround() {
		var player = Level<Player>();
		var body = player.GetComponent<Rigidbody2D>();
		Engine.Run(5);
		float ground = player.transform.position.y;
		Engine.Run(2, KeyCode.UpArrow);
		// The jump speed of 12 has already lost one step of gravity, 9.81 × 0.02 = 0.1962; the
		// second frame with UpArrow held is not a new press.
		Assert.Equal(12 - 9.81f * 0.02f, body.velocity.y, 3);
		Engine.Run(20);
		float speed = body.velocity.y;
		// Twenty frames later the player is in the air, so a fresh press must not raise the
		// vertical speed.
		Engine.Run(2, KeyCode.UpArrow);
		Assert.True(body.velocity.y < speed);
		Engine.Run(150);
		Assert.Equal(ground, player.transform.position.y, 3);
	}

	[Fact]
	public void SpaceFiresFromTheBarrelEveryThreeTenthsOfASecond() {
		var gun = Level<Gun>();
		Engine.Run(1, KeyCode.Space);
		var bullet = Engine.objects.Last().transform;
		Assert.Equal(Named("Barrel").position, bullet.position);
		// After 15 frames (0.3 s) only the first shot has left, serum 9; the second comes within
		// the next 5 frames, serum 8.
		Engine.Run(14, KeyCode.Space);
		Assert.Equal(9, gun.serum);
		Engine.Run(5, KeyCode.Space);
		Assert.Equal(8, gun.serum);
		Engine.Run(20, KeyCode.LeftArrow, KeyCode.Space);
		bullet = Engine.objects.Last().transform;
		float x = bullet.position.x;
		Engine.Run(1);
		// 0.2 units in one 0.02 s frame is 10 units a second, leftward once the player has turned.
		Assert.Equal(x - 0.2f, bullet.position.x, 3);
	}

	[Fact]
	public void DashNeedsEmptySerumAndHorizontalInput() {
		var player = Level<Player>();
		var trail = player.GetComponent<TrailRenderer>();
		Engine.Run(1);
		player.gun.serum = 0;
		Engine.Run(1, KeyCode.Space);
		Assert.False(trail.enabled);
		Engine.Run(1, KeyCode.Space, KeyCode.RightArrow);
		// Space dashes only with serum at 0 and a horizontal key, setting x speed to 12 and
		// refilling serum to 10.
		Assert.Equal(12, player.GetComponent<Rigidbody2D>().velocity.x);
		Assert.Equal(10, player.gun.serum);
		Engine.Run(45);
		Assert.True(trail.enabled);
		Engine.Run(10);
		Assert.False(trail.enabled);
	}

	[Fact]
	public void BulletHurtsEnemiesAndPassesOtherObjects() {
		Level<Player>();
		Engine.Run(1, KeyCode.Space);
		Engine.Run(25); // through the Blender
		var kiwi = Spawned(0, Named("Bullet(Clone)").position.x + 2, -3.5f);
		Engine.Run(10);
		Assert.Equal(2, kiwi.Health);
		Assert.Null(Named("Bullet(Clone)"));
	}

	[Fact]
	public void WalkersChaseAlongXWithinTenAndRqpaFlies() {
		Level<Player>();
		var near = Spawned(0, 5, 0).transform;
		near.GetComponent<Rigidbody2D>().gravityScale = 0;
		var far = Spawned(0, -12, -3.5f).transform;
		var rqpa = Spawned(4, 3, 3).transform;
		// Seen from the player at x 0: the near kiwi at 5 is within 10 and must move along x only,
		// the far one at 12 must stay put, and Rqpa, without gravity, must close in on both axes.
		Engine.Run(10);
		Assert.True(near.position.x < 5 && near.position.y == 0 && far.position.x == -12);
		Assert.True(rqpa.position.x < 3 && rqpa.position.y < 3);
	}

	[Fact]
	public void DefeatedEnemyLeavesItsFruit() {
		Level<Player>();
		var kiwi = Spawned(0, -12, -3.5f);
		Engine.Run(1);
		kiwi.Health = 0;
		Engine.Run(1);
		Assert.Equal(kiwi.transform.position, Named("Fruit(Clone)").position);
		Assert.Equal(0, Enemies());
	}

	[Fact]
	public void ContactHurtsThePlayerTwoSecondsLater() {
		Level<Player>();
		Engine.Run(1);
		Spawned(0, 0, -3.5f);
		// No damage after 1.8 s of touching, 2 points lost by 2.2 s.
		Engine.Run(90);
		Assert.Equal(10, Player.hp);
		Engine.Run(20);
		Assert.Equal(8, Player.hp);
	}

	[Fact]
	public void DeathReloadsTheLevel() {
		var player = Level<Player>();
		Engine.Run(1);
		Player.hp = 0;
		Engine.Run(2);
		Assert.NotSame(player, Engine.Live<Player>()[0]);
		Assert.Equal(10, Player.hp);
	}

	[Fact]
	public void SpawnsAtOneSecondThenEveryTwelve() {
		Level<Player>();
		Engine.Run(45);
		Assert.Equal(0, Enemies());
		Engine.Run(10);
		var x = Engine.objects.Single(o => o.tag == "Enemy").transform.position.x;
		Assert.Contains(Engine.objects, o => o.name == "Spawner" && o.transform.position.x == x);
		// 645 frames in all is 12.9 s, short of the second spawn expected at 13 s.
		Engine.Run(590);
		Assert.Equal(1, Enemies());
	}

	[Fact]
	public void TouchDropsTheHangingFruitOnce() {
		var player = Level<Player>();
		var fruit = Named("HangingFruit");
		Engine.Run(30, KeyCode.RightArrow);
		Assert.Equal(5, fruit.position.x);
		Assert.InRange(fruit.position.y, -1, -0.001f);
		player.transform.position = fruit.position;
		float y = fruit.position.y;
		Engine.Run(1);
		Assert.True(fruit.position.y < y);
	}

	[Fact]
	public void BlenderTurnsOnlyFruitIntoSplash() {
		var player = Level<Player>();
		player.transform.position = Named("Blender").position;
		Engine.Run(1);
		player.transform.position = Named("HangingFruit").position;
		Engine.Run(60);
		Assert.Null(Named("HangingFruit"));
		Assert.Equal(Named("Blender").position.x, Named("Splash(Clone)").position.x);
		Assert.Same(player, Engine.Live<Player>()[0]);
	}

	[Fact]
	public void CameraFollowsXNoFurtherThan18_36() {
		var player = Level<Player>();
		var camera = Engine.Live<Camera>()[0].transform;
		player.transform.position = new(100, -3.5f, 0);
		Engine.Run(600);
		Assert.InRange(camera.position.x, 18.3f, 18.36f);
	}

	[Fact]
	public void PlatformCirclesAroundItsCenter() {
		var platform = Level<MovingPlatform>().transform;
		Engine.Run(10);
		// A circle of radius 2 about (8.84, -0.65) at 2 radians a second, which at t = 0 passes
		// the platform's placed point (6.84, -0.65).
		Assert.Equal(8.84f - 2 * Mathf.Cos(Time.time * 2), platform.position.x, 4);
		Assert.Equal(-0.65f - 2 * Mathf.Sin(Time.time * 2), platform.position.y, 4);
	}

	[Fact]
	public void EscapePausesTheLevelOnly() {
		var player = Level<Player>();
		var pauseMenu = Named("PauseMenu").gameObject;
		Engine.Run(1);
		Engine.Run(1, KeyCode.Escape);
		Assert.True(Time.timeScale == 0 && pauseMenu.activeSelf && Cursor.visible && Cursor.lockState == CursorLockMode.None);
		var at = player.transform.position;
		// With timeScale 0 the engine skips FixedUpdate and physics, so held RightArrow must not
		// move the player.
		Engine.Run(20, KeyCode.RightArrow);
		Assert.Equal(at, player.transform.position);
		Engine.Live<Menu>()[0].Resume();
		Assert.True(Time.timeScale == 1 && !pauseMenu.activeSelf && !Cursor.visible && Cursor.lockState == CursorLockMode.Locked);
		Example.Load(0);
		Engine.Run(1, KeyCode.Escape);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MenuButtonsLoadScenesAndQuit() {
		Level<Menu>().QuitToMainMenu();
		// LoadScene only marks the scene, which loads at the end of the frame.
		Engine.Run(1);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Engine.Live<Menu>()[0].PlayButton();
		Engine.Run(1);
		Assert.Single(Engine.Live<Player>());
		Engine.Live<Menu>()[0].QuitGame();
		Assert.True(Engine.quit);
	}

	[Fact]
	public void SettingsApplyAtStart() {
		QualitySettings.vSyncCount = Application.targetFrameRate = 1;
		Cursor.visible = true;
		Cursor.lockState = CursorLockMode.None;
		// No frame runs after the load, so the settings must already apply in Awake, which Add
		// calls for objects in the scene.
		Example.Load(1);
		Assert.True(QualitySettings.vSyncCount == 0 && Application.targetFrameRate == 60);
		Assert.True(Cursor.lockState == CursorLockMode.Locked && !Cursor.visible);
	}
}
