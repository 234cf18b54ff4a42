// A plain stand-in for the Unity engine: the host's frame loop, input and plain box physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine {
	public static readonly List<GameObject> objects = new();
	public static bool quit;
	internal static int? load;
	internal static HashSet<KeyCode> held = new(), before = new();
	static readonly List<(MonoBehaviour owner, IEnumerator routine, float until)> routines = new();
	static HashSet<(Collider2D, Collider2D)> touching = new();

	// Starts the run at time 0.
	public static void Start(int buildIndex) {
		Time.time = 0;
		Time.timeScale = 1;
		quit = false;
		held = before = new();
		Load(buildIndex);
	}
	public static void Run(int frames, params KeyCode[] keys) {
		held = new(keys);
		for(int i = 0; i < frames; i++) {
			Frame();
			before = held;
		}
	}
	static void Frame() {
		// Each frame advances a fixed 0.02 s scaled by timeScale and runs FixedUpdate once, unlike
		// Unity, where deltaTime is measured real time and FixedUpdate runs as often as the
		// elapsed time needs.
		Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
		Time.time += Time.deltaTime;
		var live = Live<MonoBehaviour>();
		foreach(var behaviour in live.Where(b => !b.started)) {
			behaviour.started = true;
			Call(behaviour, "Start");
		}
		if(Time.timeScale > 0) {
			live.ForEach(b => Call(b, "FixedUpdate"));
			Physics();
		}
		live.ForEach(b => Call(b, "Update"));
		foreach(var due in routines.Where(r => Time.time >= r.until).ToList()) {
			routines.Remove(due);
			Resume(due.owner, due.routine);
		}
		live.ForEach(b => Call(b, "LateUpdate"));
		objects.RemoveAll(o => o.destroyed);
		routines.RemoveAll(r => r.owner.gameObject.destroyed);
		if(load is int index) Load(index);
	}
	static void Load(int buildIndex) {
		load = null;
		objects.Clear();
		routines.Clear();
		touching.Clear();
		SceneManagement.SceneManager.active = buildIndex;
		SceneManagement.SceneManager.scenes[buildIndex]();
	}
	// A message goes to the most derived class that declares it, private or not.
	internal static void Call(Component component, string message, params object[] args) {
		for(var type = component.GetType(); type != typeof(Component); type = type.BaseType) {
			var method = type.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null) {
				method.Invoke(component, args);
				return;
			}
		}
	}
	internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
		// Only WaitForSeconds may be yielded: any other value, null included, makes the cast
		// throw, while Unity takes null as a wait of one frame.
		if(routine.MoveNext()) routines.Add((owner, routine, Time.time + ((WaitForSeconds)routine.Current).seconds));
	}
	public static List<T> Live<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();
	static void Physics() {
		float dt = Time.fixedDeltaTime;
		var boxes = Live<Collider2D>();
		var solids = boxes.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null).ToList();
		foreach(var body in Live<Rigidbody2D>()) {
			var box = body.GetComponent<Collider2D>();
			var v = body.velocity;
			v.y -= 9.81f * body.gravityScale * dt;
			var p = body.transform.position;
			p.x += v.x * dt;
			// A body that would enter a solid box stops at its side.
			if(v.x != 0 && solids.Find(s => box.Overlaps(s, p)) is Collider2D wall) {
				p.x = wall.transform.position.x - Math.Sign(v.x) * (box.size.x + wall.size.x) / 2;
				v.x = 0;
			}
			p.y += v.y * dt;
			if(v.y != 0 && solids.Find(s => box.Overlaps(s, p)) is Collider2D floor) {
				p.y = floor.transform.position.y - Math.Sign(v.y) * (box.size.y + floor.size.y) / 2;
				// Friction of Unity's default material slows a body that stands on it.
				if(v.y < 0) v.x = Math.Sign(v.x) * Math.Max(0, Math.Abs(v.x) - 0.4f * 9.81f * dt);
				v.y = 0;
			}
			body.transform.position = p;
			body.velocity = v;
		}
		var now = new HashSet<(Collider2D, Collider2D)>();
		for(int i = 0; i < boxes.Count; i++)
			for(int j = i + 1; j < boxes.Count; j++)
				if((boxes[i].isTrigger || boxes[j].isTrigger) && boxes[i].Overlaps(boxes[j], boxes[i].transform.position)) now.Add((boxes[i], boxes[j]));
		foreach(var (a, b) in now) {
			foreach(var message in touching.Contains((a, b)) ? new[] { "OnTriggerStay2D" } : new[] { "OnTriggerEnter2D", "OnTriggerStay2D" }) {
				a.gameObject.components.ForEach(c => Call(c, message, b));
				b.gameObject.components.ForEach(c => Call(c, message, a));
			}
		}
		touching = now;
	}
}

public static class Physics2D {
	// The segment is taken as a box: exact for rays along x or y, the only ones cast here.
	public static bool Raycast(Vector2 origin, Vector2 direction, float distance, LayerMask layerMask) {
		var ray = new Collider2D { size = new(Math.Abs(direction.x) * distance, Math.Abs(direction.y) * distance) };
		return Engine.Live<Collider2D>().Any(box => (layerMask.value >> box.gameObject.layer & 1) == 1 && ray.Overlaps(box, origin + direction * (distance / 2)));
	}
}

public static class Time {
	public static float time, deltaTime, fixedDeltaTime = 0.02f, timeScale = 1;
}

public enum KeyCode { Space, Escape, UpArrow, RightArrow, LeftArrow }

public static class Input {
	public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
	public static bool GetKeyDown(KeyCode key) => GetKey(key) && !Engine.before.Contains(key);
	// Only the Horizontal axis is asked for: RightArrow +1, LeftArrow -1.
	public static float GetAxisRaw(string axisName) => (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
}

public enum CursorLockMode { None, Locked }

public static class Cursor {
	public static CursorLockMode lockState;
	public static bool visible = true;
}

public static class QualitySettings {
	public static int vSyncCount = 1;
}

public static class Application {
	public static int targetFrameRate = -1;
	public static void Quit() => Engine.quit = true;
}

public static class Debug {
	public static void Log(object message) => Console.WriteLine(message);
}
