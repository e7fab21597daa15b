using UnityEngine;

// Scenes are not written: each builder creates what the scene would hold, only the objects and
// components that the scripts look up. Parts live in several files (partial class).
public static partial class Scenes
{
	public static void RegisterAll()
	{
		Engine.RegisterScene("Loading", BuildLoading);
		Engine.RegisterScene("Lobby", BuildLobby);
	}

	// The loading scene: its LoadScene component loads SHDataShare.currentSceneName.
	public static void BuildLoading()
	{
		new GameObject("Loading").AddComponent<LoadScene>();
	}
}

public static partial class Scenes
{
	// The NGUI root that every scene holds; dialogs are put under its anchor. Returns the anchor.
	public static GameObject BuildUIRoot()
	{
		GameObject root = new GameObject("UI Root (2D)");
		root.AddComponent<UIRoot>();
		GameObject camera = new GameObject("Camera");
		camera.layer = 8;
		camera.tag = "UICamera";
		camera.transform.parent = root.transform;
		camera.AddComponent<Camera>();
		camera.AddComponent<UICamera>();
		GameObject anchor = new GameObject("Anchor");
		anchor.transform.parent = camera.transform;
		return anchor;
	}
}
