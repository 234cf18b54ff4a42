/*
 * Runs the game without a Unity host. Load registers the two scene builders, whose list order
 * gives their build indices (0 MainMenu, 1 Level), and starts the engine on one. Main then turns
 * each input line, through Play, into Menu button calls, held keys and a frame count for
 * Engine.Run, and prints State. Level builds every object with Make and fills the components'
 * non-public fields by reflection through Set once the components are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start, in the Unity host's place: builds the two scenes in code, feeds keys and Menu clicks
// from standard input and prints the state after each line.
public static class Example {
	/// <summary>
	/// Refilled by each Level build with the five enemy prefabs, in the order Kiwi, Orange,
	/// Pineapple, Tomato, Rqpa; the tests clone them by index.
	/// </summary>
	public static GameObject[] enemies;
	public static void Main() {
		Load(0);
		for(string line; !Engine.quit && (line = Console.ReadLine()) != null;) {
			Play(line);
			Console.WriteLine(State());
		}
	}
	public static void Load(int buildIndex) {
		SceneManager.scenes = new() { MainMenu, Level };
		Engine.Start(buildIndex);
	}
	// Key names and a number of frames (else one), or a Menu button.
	static void Play(string line) {
		int frames = 1;
		var keys = new List<KeyCode>();
		foreach(var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			// The last number on the line wins, and a Menu button runs at once, before any frame:
			// "RightArrow 26" holds RightArrow for 26 frames, an empty line runs one frame with no
			// keys, and a word that is none of these makes Enum.Parse throw.
			if(int.TryParse(word, out int number)) frames = number;
			else if(typeof(Menu).GetMethod(word) is MethodInfo button) button.Invoke(Engine.Live<Menu>()[0], null);
			else keys.Add(Enum.Parse<KeyCode>(word));
		}
		Engine.Run(frames, keys.ToArray());
	}
	static string State() {
		var state = $"time {Time.time:0.00} scene {SceneManager.GetActiveScene().buildIndex} timeScale {Time.timeScale} cursor {Cursor.lockState}";
		foreach(var o in Engine.objects) {
			var p = o.transform.position;
			state += o.activeSelf ? $" | {o.name} ({p.x:0.00}, {p.y:0.00})" : $" | {o.name} hidden";
			if(o.GetComponent<Player>() is Player player) state += $" hp {Player.hp} serum {player.gun.serum} facing {(o.transform.right.x < 0 ? "left" : "right")} Moving {player.anim.GetBool("Moving")} trail {o.GetComponent<TrailRenderer>().enabled}";
			if(o.GetComponent<Enemy>() is Enemy enemy) state += $" Health {enemy.Health}";
		}
		return state;
	}

	static void MainMenu() => new GameObject("Menu").AddComponent<Menu>();
	static void Level() {
		new GameObject("Settings").AddComponent<Settings>();
		// Layer 8 is the one groundLayer selects below; the box spans x -40 to 60 with its top at
		// y -4, where the player's 1-high box, centred at -3.5, rests.
		Make("Ground", 10, -5, 100, 2).layer = 8;
		Make("MovingPlatform", 6.84f, -0.65f, 2, 0.5f).AddComponent<MovingPlatform>();
		var player = Make("Player", 0, -3.5f, 1, 1, tag: "Player");
		player.AddComponent<Rigidbody2D>();
		var hero = player.AddComponent<Player>();
		hero.anim = player.AddComponent<Animator>();
		Set(hero, "tRenderer", player.AddComponent<TrailRenderer>());
		Set(hero, "groundLayer", new LayerMask { value = 1 << 8 });
		// Parent is set after Make has placed each object, and the position setter writes local
		// values, so the barrel sits 0.3 + 0.5 = 0.8 right of the player while unturned.
		var gun = Make("Gun", 0.3f, 0);
		gun.transform.parent = player.transform;
		var barrel = Make("Barrel", 0.5f, 0);
		barrel.transform.parent = gun.transform;
		hero.gun = gun.AddComponent<Gun>();
		hero.gun.player = hero;
		Set(hero.gun, "barrel", barrel.transform);
		var bullet = Make("Bullet", 0, 0, 0.2f, 0.2f, true, prefab: true);
		bullet.AddComponent<Bullet>();
		Set(hero.gun, "bullet", bullet);
		var camera = Make("Main Camera", 0, 0);
		camera.transform.position = new(0, 0, -10);
		Set(camera.AddComponent<Camera>(), "player", player.transform);

		var fruit = Make("Fruit", 0, 0, 0.5f, 0.5f, true, "fruit", true);
		// T is passed to Set as Enemy so the field lookup runs on Enemy itself; reflection on a
		// derived type does not return private fields declared in a base class.
		GameObject Prefab<T>(float gravityScale) where T : Enemy, new() {
			var enemy = Make(typeof(T).Name, 0, 0, 1, 1, true, "Enemy", true);
			enemy.AddComponent<Rigidbody2D>().gravityScale = gravityScale;
			Set<Enemy>(enemy.AddComponent<T>(), "fruitCollectable", fruit);
			return enemy;
		}
		var spawn = new GameObject("Spawn").AddComponent<Spawn>();
		// Range(16, 4) gives 16 to 19, so four boxless spawners stand at x -16 to -19, y -3.
		Set(spawn, "spawners", Enumerable.Range(16, 4).Select(x => Make("Spawner", -x, -3).transform).ToArray());
		Set(spawn, "enemies", enemies = new[] { Prefab<Kiwi>(1), Prefab<Orange>(1), Prefab<Pineapple>(1), Prefab<Tomato>(1), Prefab<Rqpa>(0) });

		var hanging = Make("HangingFruit", 3, -2.8f, 1, 1, true, "fruit");
		var body = hanging.AddComponent<Rigidbody2D>();
		body.gravityScale = 0;
		var fruits = hanging.AddComponent<Fruits>();
		Set(fruits, "rb", body);
		Set(fruits, "dropPos", new Vector3(5, 0, 0));
		Set(Make("Blender", 5, -3.5f, 1, 1, true).AddComponent<Blender>(), "splathEffect", Make("Splash", 0, 0, prefab: true));
		var pauseMenu = new GameObject("PauseMenu");
		pauseMenu.SetActive(false);
		Set(new GameObject("Menu").AddComponent<Menu>(), "pauseMenu", pauseMenu);
	}
	static GameObject Make(string name, float x, float y, float width = 0, float height = 0, bool trigger = false, string tag = "Untagged", bool prefab = false) {
		var made = new GameObject(name, prefab) { tag = tag };
		made.transform.position = new(x, y, 0);
		if(width > 0) {
			var box = made.AddComponent<Collider2D>();
			box.size = new(width, height);
			box.isTrigger = trigger;
		}
		return made;
	}
	// Sets a serialized field by name, as a scene file does.
	static void Set<T>(T target, string field, object value) {
		// GetField gives null for a name with no non-public instance field on T, and the call then
		// throws.
		typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
