using UnityEngine;

// A level scene "Scene0/1/2": only what the level scripts look up. The helicopter and the level data
// are not in the scene: GameManager loads them (it is added last, as its Awake looks up the rest).
public static partial class Scenes
{
	static GameObject Obj(string name, string tag, Transform parent, Vector3 pos)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = pos;
		return go;
	}

	static T Widget<T>(string name, Transform parent, Vector3 pos) where T : Component
	{
		return Obj(name, "Untagged", parent, pos).AddComponent<T>();
	}

	static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	public static void BuildLevel()
	{
		// World: the airport ground (top at y 0), the takeoff pad, a tower behind it, three halos ahead, the landing pad.
		Box(Obj("Airport", "Airport", null, new Vector3(0, -0.5f, 0)), new Vector3(400, 1, 400), false);
		Obj("TakeoffPosition", "TakeoffPosition", null, Vector3.zero);
		for (int i = 1; i <= 3; i++)
		{
			GameObject halo = Obj("PassHalo" + i, "PassHalo", null, new Vector3(0, 10, 30 * i));
			halo.AddComponent<MeshRenderer>();
			Box(halo, new Vector3(8, 8, 1), true);
			halo.AddComponent<PassHaloHandle>().index = i;
		}
		Box(Obj("Tower", "Untagged", null, new Vector3(0, 10, -20)), new Vector3(10, 20, 10), false);
		GameObject land = Obj("LandPosition", "LandPosition", null, new Vector3(0, 1, 120));
		land.AddComponent<MeshRenderer>();
		Box(land, new Vector3(10, 2, 10), true);

		// Cameras: the main camera and its follow anchor (the first-person anchor is in the helicopter).
		GameObject main = Obj("Main Camera", "MainCamera", null, Vector3.zero);
		main.AddComponent<Camera>();
		main.AddComponent<CameraControl>();
		Obj("ThirdPersonFollowCamera", "ThirdPersonFollowCamera", null, Vector3.zero);

		// UI: NGUI scales its root so that one local unit is one screen pixel.
		Transform anchor = BuildUIRoot().transform;
		anchor.root.localScale = Vector3.one * (2f / 640);
		GameObject.FindGameObjectWithTag("UICamera").camera.orthographicSize = 1;
		// Built inactive so that its atlas fields are set before its Awake, as a saved scene's are.
		GameObject uiInit = Obj("GameUIInit", "Untagged", anchor, Vector3.zero);
		uiInit.SetActive(false);
		GameUIInit init = uiInit.AddComponent<GameUIInit>();
		init.atlasGUIRef = Widget<UIAtlas>("GUIAtlas", anchor, Vector3.zero);
		init.atlasHelicopterRef = Widget<UIAtlas>("HelicopterAtlas", anchor, Vector3.zero);
		init.atlasCommonRef = Widget<UIAtlas>("CommonAtlas", anchor, Vector3.zero);
		init.atlasLocalRef = Widget<UIAtlas>("LocalAtlas", anchor, Vector3.zero);
		init.fontNumRef = Widget<UIFont>("NumFont", anchor, Vector3.zero);
		uiInit.SetActive(true);
		Obj("LeftJoystick", "LeftJoystick", anchor, new Vector3(-380, -220, 0)).AddComponent<Joystick>();
		Obj("RightJoystick", "RightJoystick", anchor, new Vector3(380, -220, 0)).AddComponent<Joystick>();
		Widget<FullScreenTouch>("FullScreenTouch", anchor, Vector3.zero);
		Widget<ChangeCamera>("ButtonC1", anchor, new Vector3(400, 280, 0));
		Widget<ChangeCamera>("ButtonC2", anchor, new Vector3(400, 200, 0));
		Widget<ChangeCamera>("ButtonC3", anchor, new Vector3(400, 120, 0));
		Widget<ButtonChangeCamera>("ButtonCamera", anchor, new Vector3(320, 280, 0));
		Widget<ButtonPauseGame>("ButtonPause", anchor, new Vector3(-440, 280, 0));
		UILabel label = Widget<UILabel>("Altitude", anchor, new Vector3(-300, 280, 0));
		label.gameObject.AddComponent<LabelAltitude>().label = label;
		label = Widget<UILabel>("Distance", anchor, new Vector3(-200, 280, 0));
		label.gameObject.AddComponent<LabelDistance>().label = label;
		label = Widget<UILabel>("Level", anchor, new Vector3(-100, 280, 0));
		label.gameObject.AddComponent<LabelLevel>().label = label;
		label = Widget<UILabel>("Time", anchor, new Vector3(0, 280, 0));
		label.gameObject.AddComponent<LabelTime>().label = label;
		GameStar stars = Widget<GameStar>("Stars", anchor, new Vector3(100, 280, 0));
		stars.star1 = Widget<UISprite>("Star1", stars.transform, new Vector3(-30, 0, 0));
		stars.star2 = Widget<UISprite>("Star2", stars.transform, Vector3.zero);
		stars.star3 = Widget<UISprite>("Star3", stars.transform, new Vector3(30, 0, 0));
		Widget<SpeedIndicator>("Needle", Obj("Speed", "Untagged", anchor, new Vector3(-380, 0, 0)).transform, Vector3.zero);
		Widget<DirectionIndicator>("Needle", Obj("Direction", "Untagged", anchor, new Vector3(380, 0, 0)).transform, Vector3.zero);
		Widget<UILabel>("LiftLabel", anchor, new Vector3(0, 200, 0)).gameObject.AddComponent<SetLabel>();
		UISprite last = Widget<UISprite>("LastPlane", anchor, new Vector3(-440, 200, 0));
		last.gameObject.AddComponent<LastPlaneAlpha>().buttonSprite = last;

		// Tutorial layout: eight hints shown under the UI anchor; the stick hints show a moving hand.
		GameObject hints = new GameObject("Hints");
		for (int i = 0; i < 8; i++)
		{
			Hint hint = hints.AddComponent<Hint>();
			hint.index = i;
			hint.parent = anchor;
			hint.panelPos = new Vector3(0, 60, 0);
			hint.directPos = new Vector3(0, -80, 0);
			hint.directAngle = -90;
			hint.hasHand = i <= 2 || i == 7;
			Vector3 stick = new Vector3(i == 2 ? -380 : 380, -220, 0);
			hint.handStartPos = stick;
			hint.handEndPos = stick + (i == 0 || i == 2 ? Vector3.up : i == 1 ? Vector3.left : Vector3.down) * 64;
			hint.handTime = 1;
		}

		GameObject manager = new GameObject("GameManager");
		manager.AddComponent<AudioSource>();
		manager.AddComponent<GameManager>();
	}
}
