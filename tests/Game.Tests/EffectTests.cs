/*
 * Builds each effect component on a bare GameObject, steps the engine frame by frame and checks
 * the transform, widget or material values it produces. The checks include its response to
 * disabling, reactivation, a zero time scale and small or repeated inputs. Make sets fields before
 * the object first becomes active, as a scene does. New adds the component to an object that is
 * already active, so it starts from its defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 32 (UI and scene effects) and 33 (screen fitting), each component as its scene would hold it.
public class EffectTests
{
	public EffectTests() { TestHost.Reset(); }

	// Fields set while the object is inactive, as a scene holds them before Awake/OnEnable.
	static T Make<T>(string name, Action<T> set) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		set(c);
		go.SetActive(true);
		return c;
	}

	static T New<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

	[Fact]
	public void UiEffectsShakeFadeBreatheCountBlinkSpinScaleAndType()
	{
		GameObject shake = new GameObject("Shake"), fade = new GameObject("Fade", typeof(MeshRenderer)), wander = new GameObject("Wander");
		Vector3 origin = new Vector3(1, 2, 3);
		shake.transform.position = wander.transform.position = origin;
		// Shake, fade and random move all run over the same 40 frames.
		SHAction.SmoothShakePosition(shake, Vector3.one, 5f, 0.5f);
		SHAction.ParticleFadeTo(fade, 0.2f, 0.5f);
		SHAction.SmoothRandomMove(wander, new Vector3(2, 0, 1), 3f);
		float far = 0f;
		for (int i = 0; i < 40; i++)
		{
			Engine.Step();
			Vector3 d = wander.transform.position - origin;
			// The random move stays within ±2 on x and ±1 on z of its start and never leaves its
			// original y.
			Assert.True(Mathf.Abs(d.x) <= 2f && d.y == 0f && Mathf.Abs(d.z) <= 1f);
			far = Mathf.Max(far, (shake.transform.position - origin).magnitude);
		}
		Assert.True(far > 0.05f && wander.transform.position != origin);
		// The shake ends exactly back at the origin and removes its SHAction, as the fade does
		// after reaching alpha 0.2 on _TintColor.
		Assert.Equal(origin, shake.transform.position);
		Assert.Null(shake.GetComponent<SHAction>());
		Assert.Equal(0.2f, fade.renderer.material.GetColor("_TintColor").a, 4);
		Assert.Null(fade.GetComponent<SHAction>());

		SHAnimationBreath breath = New<SHAnimationBreath>("Breath");
		// A parallel iTween move shows that the breathing touches only scale.
		iTween.MoveBy(breath.gameObject, iTween.Hash("x", 10, "time", 10f));
		Engine.Step(25);
		float s = breath.transform.localScale.x;
		// 25 frames in, the breath has scaled partway, to between 1.01 and 1.09.
		Assert.InRange(s, 1.01f, 1.09f);
		// Disabled, the breath freezes its scale while the iTween keeps moving the object.
		breath.enabled = false;
		float x = breath.transform.position.x;
		Engine.Step(10);
		Assert.Equal(s, breath.transform.localScale.x);
		Assert.True(breath.transform.position.x > x);
		breath.enabled = true;
		Engine.Step(25);
		// After re-enabling, another 25 frames bring the scale to 1.1.
		Assert.Equal(1.1f, breath.transform.localScale.x, 3);

		SHAnimationDigital digital = new GameObject("Count", typeof(UILabel)).AddComponent<SHAnimationDigital>();
		digital.value = 500;
		// With a 0.5 s delay the label stays empty for 20 frames, reads between 200 and 300 after
		// 55, and reads 500 after 95, raising animationEvent once.
		digital.delay = 0.5f;
		int finished = 0;
		digital.animationEvent += a => finished++;
		UILabel count = digital.GetComponent<UILabel>();
		Engine.Step(20);
		Assert.Equal("", count.text);
		Engine.Step(35);
		Assert.InRange(int.Parse(count.text), 200, 300);
		Engine.Step(40);
		Assert.Equal("500", count.text);
		Assert.Equal(1, finished);

		// The loading icon's label fades in step with the blinking sprite, equal on every frame,
		// while the icon spins to 288° after 10 frames.
		UISprite blink = new GameObject("Blink", typeof(UISprite), typeof(SHBlink)).GetComponent<UISprite>();
		SHLoadingIcon icon = new GameObject("Icon", typeof(UISprite)).AddComponent<SHLoadingIcon>();
		icon.loadingTexts = new GameObject("Text", typeof(UILabel)).GetComponent<UILabel>();
		float lo = 1f, hi = 0f;
		for (int i = 0; i < 100; i++)
		{
			Engine.Step();
			lo = Mathf.Min(lo, blink.alpha);
			if (i > 50) hi = Mathf.Max(hi, blink.alpha);
			Assert.Equal(blink.alpha, icon.loadingTexts.alpha);
			if (i == 9) Assert.Equal(288f, icon.transform.eulerAngles.z, 2);
		}
		// The pulse dips to about 0.08 to 0.1 and, in the second half of the run, climbs to about
		// 1.
		Assert.InRange(lo, 0.079f, 0.1f);
		Assert.InRange(hi, 0.999f, 1.021f);

		GameObject once = New<SHScaleTo>("Once").gameObject;
		GameObject again = Make<SHScaleTo>("Again", c => { c.runOnlyOnce = false; c.to = 2f * Vector3.one; }).gameObject;
		// Once activated, the repeating scale starts at zero.
		Assert.Equal(Vector3.zero, again.transform.localScale);
		// At time scale 0 the single-run scale still ends at 1 and removes itself, but the
		// repeating one stays at zero until time runs again.
		Time.timeScale = 0f;
		Engine.Step(70);
		Assert.Equal(Vector3.one, once.transform.localScale);
		Assert.Null(once.GetComponent<SHScaleTo>());
		Assert.Equal(Vector3.zero, again.transform.localScale);
		Time.timeScale = 1f;
		Engine.Step(70);
		Assert.Equal(2f * Vector3.one, again.transform.localScale);
		// Reactivating the repeating one restarts it from zero.
		again.SetActive(false);
		again.SetActive(true);
		Assert.Equal(Vector3.zero, again.transform.localScale);

		UILabel typed = new GameObject("Typed", typeof(UILabel)).GetComponent<UILabel>();
		typed.text = "Hi, you.";
		SHTypewriterEffect typer = typed.gameObject.AddComponent<SHTypewriterEffect>();
		typer.charsPerSecond = 10;
		// Adding the typewriter disables the label at once, before any frame runs.
		Assert.False(typed.enabled);
		List<int> shown = new List<int>();
		string last = typed.text;
		for (int f = 0; f < 200 && typer; f++)
		{
			Engine.Step();
			if (typed.text != last) shown.Add(f);
			last = typed.text;
		}
		Assert.True(typed.enabled && !typer);
		Assert.Equal("Hi, you.", typed.text);
		// Each of the 8 characters of "Hi, you." appears on its own frame. H and i are 5 to 6
		// frames apart, but 20 to 21 frames pass after the comma before the space.
		Assert.Equal(8, shown.Count);
		Assert.InRange(shown[1] - shown[0], 5, 6);
		Assert.InRange(shown[3] - shown[2], 20, 21);
		// Finished by a tap in a frame where the next character is due before the effect's Update.
		typed.text = "Push the right stick up, then land on the pad.";
		typer = typed.gameObject.AddComponent<SHTypewriterEffect>();
		Engine.Step(6);
		typer.FinishTypewriter();
		Engine.Step();
		Assert.Equal("Push the right stick up, then land on the pad.", typed.text);
		// Hidden and shown again mid-typing, it types on to the end.
		typed.text = "Hold the stick.";
		typer = typed.gameObject.AddComponent<SHTypewriterEffect>();
		Engine.Step(6);
		typed.gameObject.SetActive(false);
		typed.gameObject.SetActive(true);
		Engine.Step(100);
		Assert.Equal("Hold the stick.", typed.text);
	}

	[Fact]
	public void SceneEffectsScrollExpireBobOrbitColourPlayAndCount()
	{
		GameObject pad = new GameObject("Pad", typeof(MeshRenderer)), other = new GameObject("Other", typeof(MeshRenderer));
		pad.renderer.sharedMaterial = other.renderer.sharedMaterial = new Material(Shader.Find("Diffuse"));
		// renderer.material gives the pad its own copy, so scrolling it to -1 over 50 frames
		// leaves the shared material at zero.
		pad.AddComponent<UVMove>().speed = new Vector2(0, -1);
		// The explosion prefab's AutoDestroy keeps it alive for 148 frames. By frame 151 the
		// prefab is destroyed and the destroyed flag is set.
		GameObject boom = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Effect/PlaneExplosion"));
		AutoDestroy expiry = boom.GetComponent<AutoDestroy>();
		Engine.Step(50);
		Assert.Equal(-1f, pad.renderer.material.mainTextureOffset.y, 3);
		Assert.Equal(Vector2.zero, other.renderer.sharedMaterial.mainTextureOffset);
		Engine.Step(98);
		Assert.True(boom && !expiry.destroyed);
		Engine.Step(3);
		Assert.True(!boom && expiry.destroyed);

		GameObject holder = new GameObject("GameManager");
		// The game manager sits on an inactive object so it does not start itself, and it gets
		// three empty halo slots.
		holder.SetActive(false);
		GameManager gm = GameManager.sharedInstance = holder.AddComponent<GameManager>();
		gm.passhalos = new GameObject[3];
		GameObject arrow = new GameObject("Arrow", typeof(BoxCollider));
		arrow.AddComponent<JiantouMove>();
		Engine.Step(50);
		// JiantouMove swaps the box collider for a trigger sphere of radius 22.5 centred 8 ahead.
		// It also turns the arrow to yaw 90 and keeps it between 1 and 4 units from the origin.
		Assert.Null(arrow.GetComponent<BoxCollider>());
		SphereCollider sphere = arrow.GetComponent<SphereCollider>();
		Assert.True(sphere.isTrigger && sphere.radius == 22.5f && sphere.center == new Vector3(0, 0, 8));
		Assert.Equal(90f, arrow.transform.eulerAngles.y, 1);
		Assert.InRange(arrow.transform.position.magnitude, 1f, 4f);
		Collider heli = new GameObject("Heli", typeof(BoxCollider)).GetComponent<Collider>();
		// Entering the trigger marks the arrow as hit and moves it to layer 10, and leaving
		// restores layer 0.
		arrow.SendMessage("OnTriggerEnter", heli);
		Assert.True(gm.hasHitArrow);
		Assert.Equal(10, arrow.layer);
		arrow.SendMessage("OnTriggerExit", heli);
		Assert.Equal(0, arrow.layer);

		AircraftCarrier carrier = New<AircraftCarrier>("Carrier");
		carrier.isMobile = true;
		carrier.angularSpeed = 90f;
		// A mobile carrier with angularSpeed 90, starting at (100, 0, 0), ends near (100, 0, 500)
		// after 50 frames.
		carrier.transform.position = new Vector3(100, 0, 0);
		GameObject[] rings = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			PassHalo halo = New<PassHalo>("Halo" + i);
			// Halo indexes start at 1, and the manager ends up holding the halos in the order they
			// were made.
			halo.index = i + 1;
			halo.circle = new GameObject("Circle", typeof(MeshRenderer));
			halo.circle.transform.parent = halo.transform;
			rings[i] = halo.gameObject;
		}
		Engine.Step(50);
		Assert.True(Vector3.Distance(new Vector3(100, 0, 500), carrier.transform.position) < 0.5f);
		Assert.Equal(rings, gm.passhalos);
		Assert.Same(rings[0], gm.currentTarget);
		// The current target's circle turns green, the next one turns yellow and is visible, and
		// the one after stays hidden.
		Assert.Equal(Color.green, rings[0].transform.GetChild(0).GetComponent<Renderer>().material.color);
		Assert.Equal(Color.yellow, rings[1].transform.GetChild(0).GetComponent<Renderer>().material.color);
		Assert.True(rings[1].activeSelf && !rings[2].activeSelf);

		UIDelayPlaySound delayed = New<UIDelayPlaySound>("Button");
		delayed.audioClip = new AudioClip();
		delayed.SendMessage("OnClick");
		// The click sound plays on the 40th frame, not the 39th, through a newly made NGUI Sound
		// object. At time scale 0 a click plays it at once.
		Engine.Step(39);
		Assert.Null(GameObject.Find("NGUI Sound"));
		Engine.Step();
		AudioSource sound = GameObject.Find("NGUI Sound").GetComponent<AudioSource>();
		Assert.True(sound.isPlaying && sound.clip == delayed.audioClip);
		sound.Stop();
		Time.timeScale = 0f;
		delayed.SendMessage("OnClick");
		Assert.True(sound.isPlaying);
		Time.timeScale = 1f;

		// The slider loads a saved sensitivity of 0.3 on its first frame.
		PlayerPrefs.SetFloat("kSensitivity", 0.3f);
		SHSliderControl control = new GameObject("Slider", typeof(UISlider)).AddComponent<SHSliderControl>();
		control.audioClip = new AudioClip();
		UISlider slider = control.GetComponent<UISlider>(), told = null;
		control.valueChangedEvent += s => told = s;
		Engine.Step();
		Assert.Equal(0.3f, slider.value);
		sound.Stop();
		// A 0.005 change neither notifies, plays a sound nor saves, while a move to 0.8 does all
		// three.
		slider.value = 0.305f;
		Assert.True(told == null && !sound.isPlaying);
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("kSensitivity"));
		slider.value = 0.8f;
		Assert.Same(slider, told);
		Assert.True(sound.isPlaying && sound.clip == control.audioClip);
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("kSensitivity"));

		ColliderInfo gear = new GameObject("Gear", typeof(BoxCollider)).AddComponent<ColliderInfo>();
		Collider ground = new GameObject("Ground", typeof(BoxCollider)).GetComponent<Collider>();
		Collision hit = new Collision { collider = ground, contacts = new[] { new ContactPoint { thisCollider = gear.GetComponent<Collider>(), otherCollider = ground } } };
		Assert.False(gear.hasContact);
		// Contacts are counted, so after two enters and one exit the gear still touches the
		// ground, and the second exit clears it.
		gear.SendMessage("OnCollisionEnter", hit);
		gear.SendMessage("OnCollisionEnter", hit);
		gear.SendMessage("OnCollisionExit", hit);
		Assert.True(gear.hasContact);
		gear.SendMessage("OnCollisionExit", hit);
		Assert.False(gear.hasContact);
	}

	[Fact]
	public void ScreenFittingSizesRootAndWidgetsPicksSdOrHdAssetsAndPages()
	{
		int Fit(int w, int h, ScreenOrientation o)
		{
			Screen.SetResolution(w, h, true);
			UIRoot root = new GameObject("Root", typeof(UIRoot)).GetComponent<UIRoot>();
			// manualHeight starts at 0, so the returned value is the one SHUIRootAdjustment set.
			root.manualHeight = 0;
			SHUIRootAdjustment fit = root.gameObject.AddComponent<SHUIRootAdjustment>();
			fit.orientation = o;
			if (o == ScreenOrientation.Portrait) { fit.targetWidth = 640; fit.targetHeight = 960; }
			Engine.Step();
			return root.manualHeight;
		}
		// Portrait cases set a 640×960 target, and landscape cases keep the component's defaults.
		Assert.Equal(720, Fit(1024, 768, ScreenOrientation.LandscapeLeft));
		Assert.Equal(640, Fit(1136, 640, ScreenOrientation.LandscapeLeft));
		Assert.Equal(853, Fit(768, 1024, ScreenOrientation.Portrait));
		Assert.Equal(960, Fit(640, 1136, ScreenOrientation.Portrait));

		Screen.SetResolution(960, 640, true);
		SHDataShare.Instance.chartboostShown = true;
		GameObject anchor = Scenes.BuildUIRoot();
		anchor.transform.parent.parent.gameObject.AddComponent<SHUIRootAdjustment>();
		UIWidget Side(int w) { UISprite s = new GameObject("Side", typeof(UISprite)).GetComponent<UISprite>(); s.width = w; return s; }
		List<Vector2> told = new List<Vector2>();
		// Made inactive so that wigets and adjustWiget are in place before the component first
		// runs.
		SHStrechFixedSize middle = Make<SHStrechFixedSize>("Middle", f =>
		{
			f.type = StrechType.both;
			f.wigets = new[] { Side(200), Side(160) };
			f.adjustWiget = f.gameObject.AddComponent<UISprite>();
			f.changedEvent += (w, o) => told.Add(o);
		});
		Engine.Step();
		UIWidget adjusted = middle.GetComponent<UIWidget>();
		// On a 960×640 screen with side widgets 200 and 160 wide, the adjusted widget becomes 600
		// wide and 640 - 200 + 2 = 442 high.
		Assert.Equal(600, adjusted.width);
		Assert.Equal(640 - 200 + 2, adjusted.height);
		Assert.Equal(new Vector2(500, 342), told[0]);
		// changedEvent fires three times, the first time with (500, 342), and then the component
		// removes itself.
		Assert.Equal(3, told.Count);
		Assert.Null(middle.GetComponent<SHStrechFixedSize>());
		// With chartboostShown set beforehand, the UI camera ends up disabled.
		Assert.False(anchor.transform.parent.GetComponent<UICamera>().enabled);

		void Assets(int w, int h, string res)
		{
			// A 960×640 screen selects the SD backgrounds, atlases and font, and 1024×768 selects
			// the HD ones, each replacement named with that suffix.
			Screen.SetResolution(w, h, true);
			GameObject bg = new GameObject("Bg", typeof(UITexture), typeof(UIStretch), typeof(SHTextureControl));
			UIAtlas A() { return New<UIAtlas>("Atlas"); }
			LobbyUIInit lobby = Make<LobbyUIInit>("Lobby", l => { l.atlasStageLevelRef = A(); l.atlasHelicopterRef = A(); l.atlasLocalRef = A(); });
			GameUIInit game = Make<GameUIInit>("Game", g => { g.atlasGUIRef = A(); g.atlasHelicopterRef = A(); g.atlasCommonRef = A(); g.atlasLocalRef = A(); g.fontNumRef = New<UIFont>("Font"); });
			Engine.Step();
			Assert.Same(Resources.Load("Backgrounds/" + res + "/bg", typeof(Texture2D)), bg.GetComponent<UITexture>().mainTexture);
			Assert.True(bg.GetComponent<UIStretch>().enabled);
			UnityEngine.Object[] loaded = { lobby.atlasStageLevelRef.replacement, lobby.atlasHelicopterRef.replacement, lobby.atlasLocalRef.replacement,
				game.atlasGUIRef.replacement, game.atlasHelicopterRef.replacement, game.atlasCommonRef.replacement, game.atlasLocalRef.replacement, game.fontNumRef.replacement };
			Assert.Equal(new[] { "StageLevel_", "Helicopter_", "EN_", "GUI_", "Helicopter_", "Commom_", "EN_", "GNum_" }.Select(n => n + res), loaded.Select(o => o.name));
		}
		Assets(960, 640, "SD");
		Assets(1024, 768, "HD");

		bool Bar(int cells)
		{
			// Three 100-high cells fill the 300-high clip exactly, so the scrollbar is disabled; a
			// fourth cell overflows it and enables the bar.
			UIGrid grid = New<UIGrid>("Grid");
			grid.cellHeight = 100;
			for (int i = 0; i < cells; i++) new GameObject("Cell").transform.parent = grid.transform;
			SHPatchScrollbar patch = new GameObject("Bar", typeof(UIScrollBar)).AddComponent<SHPatchScrollbar>();
			patch.GetComponent<UIScrollBar>().direction = UIScrollBar.Direction.Vertical;
			patch.grid = grid;
			patch.clipedPanel = New<UIPanel>("Panel");
			patch.clipedPanel.clipRange = new Vector4(0, 0, 960, 300);
			Engine.Step();
			return patch.GetComponent<UIScrollBar>().enabled;
		}
		Assert.False(Bar(3));
		Assert.True(Bar(4));

		UIDraggablePanel drag = new GameObject("Pages", typeof(UIPanel)).AddComponent<UIDraggablePanel>();
		// Pages step by the 960 clip width, so going to page 1 re-enables centering and moves the
		// clip to x = 960.
		drag.panel.clipRange = new Vector4(0, 0, 960, 640);
		UICenterOnChild center = New<UICenterOnChild>("Grid");
		center.transform.parent = drag.transform;
		center.enabled = false;
		SHPageIndex index = New<SHPageIndex>("Index");
		index.pages = new[] { New<UISprite>("Dot0"), New<UISprite>("Dot1"), New<UISprite>("Dot2") };
		index.grayIcon = "gray";
		index.whiteIcon = "white";
		index.dragScript = drag;
		index.centerScript = center;
		index.GotoPage(1);
		Engine.Step();
		Assert.True(center.enabled);
		Assert.Equal(960f, drag.panel.clipRange.x);
		Assert.Equal(new[] { "gray", "white", "gray" }, index.pages.Select(p => p.spriteName));
		SHPageIndexTouch touch = index.pages[2].gameObject.AddComponent<SHPageIndexTouch>();
		touch.pageIndex = 2;
		touch.pageIndexScript = index;
		// Tapping dot 2 moves the clip to 1920 and the panel the opposite way to -1920, and lights
		// that dot.
		touch.SendMessage("OnClick");
		Assert.Equal(1920f, drag.panel.clipRange.x);
		Assert.Equal(-1920f, drag.transform.localPosition.x);
		Assert.Equal(new[] { "gray", "gray", "white" }, index.pages.Select(p => p.spriteName));
		// Centering that settles a hair past page 1 is on page 1.
		drag.MoveRelative(new Vector3(959.99f, 0, 0));
		center.onFinished();
		Assert.Equal(new[] { "gray", "white", "gray" }, index.pages.Select(p => p.spriteName));
	}
}
