// A plain stand-in for the Unity engine: scene loading, by the builders that the start registers.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public record struct Scene(int buildIndex);

public static class SceneManager {
	public static List<System.Action> scenes = new();
	internal static int active;
	public static Scene GetActiveScene() => new(active);
	// The scene loads at the end of the frame.
	public static void LoadScene(int sceneBuildIndex) => Engine.load = sceneBuildIndex;
}
