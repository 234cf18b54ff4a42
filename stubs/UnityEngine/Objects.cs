// A plain stand-in for the Unity engine: objects, components, vectors and rotations.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Numerics = System.Numerics;

namespace UnityEngine;

public class Object {
	public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
		var clone = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
		clone.transform.position = position;
		clone.transform.rotation = rotation;
		// Copies only the components, shallowly, and the clone always starts active; Unity's
		// Instantiate also clones the child objects and keeps the original's active state.
		foreach(var component in original.components) clone.Add((Component)component.MemberwiseClone());
		return clone;
	}
	// The object leaves the scene at the end of the frame.
	public static void Destroy(GameObject obj) => obj.destroyed = true;
}

public class GameObject {
	public string name, tag = "Untagged";
	public int layer;
	public readonly Transform transform;
	public bool activeSelf { get; private set; } = true;
	internal readonly List<Component> components = new();
	internal bool destroyed;

	// A prefab stays out of the running scene; Instantiate clones it into the scene.
	public GameObject(string name, bool prefab = false) {
		this.name = name;
		transform = new Transform { gameObject = this };
		if(!prefab) Engine.objects.Add(this);
	}
	public void SetActive(bool value) => activeSelf = value;
	public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
	internal Component Add(Component component) {
		component.gameObject = this;
		components.Add(component);
		if(Engine.objects.Contains(this)) Engine.Call(component, "Awake");
		return component;
	}
	/// <summary>
	/// The transform is not in the component list, so GetComponent&lt;Transform&gt;() gives null
	/// here, unlike Unity, which returns the transform.
	/// </summary>
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.activeSelf && o.tag == tag);
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public string tag => gameObject.tag;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component {
	internal bool started;
	public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
}

// A child follows its parent. Only roots are placed through position and rotation here, so these
// set the local values.
public class Transform : Component {
	public Transform parent;
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 position {
		get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
		set => localPosition = value;
	}
	public Quaternion rotation {
		get => parent == null ? localRotation : parent.rotation * localRotation;
		set => localRotation = value;
	}
	public Vector3 right => rotation * new Vector3(1, 0, 0);
}

public class Rigidbody2D : Component {
	public Vector2 velocity;
	public float gravityScale = 1;
	public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;
}

public class Collider2D : Component {
	public Vector2 size = new(1, 1);
	public bool isTrigger;
	internal bool Overlaps(Collider2D other, Vector2 at) {
		var p = other.transform.position;
		return Math.Abs(at.x - p.x) < (size.x + other.size.x) / 2 && Math.Abs(at.y - p.y) < (size.y + other.size.y) / 2;
	}
}

public class Animator : Component {
	readonly Dictionary<string, bool> bools = new();
	public void SetBool(string name, bool value) => bools[name] = value;
	public bool GetBool(string name) => bools.GetValueOrDefault(name);
}

public class TrailRenderer : Component {
	public bool enabled;
}

public class SerializeField : Attribute { }

public record WaitForSeconds(float seconds);

public record struct Vector2(float x, float y) {
	public static Vector2 up => new(0, 1);
	public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
	public static Vector2 operator *(Vector2 a, float k) => new(a.x * k, a.y * k);
	public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public record struct Vector3(float x, float y, float z) {
	public static Vector3 zero => new(0, 0, 0);
	public static Vector3 down => new(0, -1, 0);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float k) => new(a.x * k, a.y * k, a.z * k);
	public static float Distance(Vector3 a, Vector3 b) {
		var d = a - b;
		return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
	}
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
}

public record struct Quaternion(Numerics.Quaternion value) {
	public static Quaternion identity => new(Numerics.Quaternion.Identity);
	// Unity turns about z, then x, then y, as yaw-pitch-roll does.
	public static Quaternion Euler(float x, float y, float z) => new(Numerics.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180));
	public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.value * b.value);
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		var turned = Numerics.Vector3.Transform(new(v.x, v.y, v.z), q.value);
		return new(turned.X, turned.Y, turned.Z);
	}
}

public static class Mathf {
	public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	public static float Cos(float f) => MathF.Cos(f);
	public static float Sin(float f) => MathF.Sin(f);
}

public static class Random {
	static readonly System.Random random = new();
	public static int Range(int min, int max) => random.Next(min, max);
}

public struct LayerMask {
	public int value;
}
