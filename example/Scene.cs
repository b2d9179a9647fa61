// Plays the engine's part: builds the objects the game's scene would hold and wires the fields the
// inspector would set. Art is blank: sprites carry only their names.
using UnityEngine;

public static partial class Scene
{
	/// <summary>
	/// Set by Build. Driver projects tiles through MainCamera and buttons through HudCamera.
	/// </summary>
	public static Camera MainCamera;
	public static Camera HudCamera;

	/// <summary>Empties the engine and builds the whole scene; its Awakes run once all is built.</summary>
	public static void Build()
	{
		Engine.Reset();
		// A 768 by 1024 portrait screen. With the cameras' orthographic size of 5.12 the view is
		// 10.24 units tall, which is 100 pixels a unit.
		Screen.width = 768;
		Screen.height = 1024;
		// Stays true until the last line of Build, so every field assignment below lands before
		// loading ends.
		Engine.LoadingScene = true;

		GameObject main = new GameObject("Main");
		MiscFunctionsScript_DR misc = main.AddComponent<MiscFunctionsScript_DR>();

		// Cameras
		GameObject camMain = CameraObject("Camera_Main");
		GameObject camHud = CameraObject("Camera_HUD");
		// The camera script sits on the main camera and is handed the other five camera objects,
		// each made the same way by CameraObject.
		CameraScript_DR camScript = camMain.AddComponent<CameraScript_DR>();
		camScript.cam_hudObj = camHud;
		camScript.cam_backgroundObj = CameraObject("Camera_Background");
		camScript.cam_monitorObj = CameraObject("Camera_Monitor");
		camScript.cam_screenBlockerObj_left = CameraObject("Camera_BlockerLeft");
		camScript.cam_screenBlockerObj_right = CameraObject("Camera_BlockerRight");
		MainCamera = camMain.camera;
		HudCamera = camHud.camera;

		new GameObject("_FX");
		GameObject scanLines = new GameObject("SCAN_LINES");
		// _FX gets no components; SCAN_LINES gets a single scanlines sprite at its origin.
		Sprite(scanLines, "scanlines", Vector3.zero);

		// Player and opponent mirror each other at x -2.5 and 2.5, level with the globe at y 4.
		PlayerScript_DR player = BuildCompetitor<PlayerScript_DR>("Player", new Vector3(-2.5f, 4.0f, 0));
		OpponentScript_DR opponent = BuildCompetitor<OpponentScript_DR>("Opponent", new Vector3(2.5f, 4.0f, 0));
		// Only the opponent gets the card counter sprite and text, 0.6 below its centre.
		opponent.cardCounterSprite = Sprite(opponent.gameObject, "card_counter", new Vector3(0, -0.6f, 0));
		opponent.cardCounterText = TextMesh(opponent.gameObject, "card_counter_text", string.Empty, new Vector3(0, -0.6f, 0));

		BuildBoard();
		BuildObjectsController();
		BuildHud();

		// The main script goes last: its Awake finds the scripts above.
		MainScript_DR mainScript = main.AddComponent<MainScript_DR>();
		mainScript.soundSource = main.AddComponent<AudioSource>();
		mainScript.typingSource = main.AddComponent<AudioSource>();
		mainScript.musicSource = main.AddComponent<AudioSource>();
		// Thirty 0.3 second clips named sfx_0 to sfx_29. Driver.Report recognises the typing sound
		// by this naming, so a clip's index is its sound number.
		mainScript.sounds = new AudioClip[30];
		for (int i = 0; i < mainScript.sounds.Length; i++)
		{
			mainScript.sounds[i] = new AudioClip("sfx_" + i, 0.3f);
		}
		// The music clips last 60, 60 and 10 seconds.
		mainScript.music_menu = new AudioClip("music_menu", 60);
		mainScript.music_battle = new AudioClip("music_battle", 60);
		mainScript.music_levelFinished = new AudioClip("music_levelFinished", 10);

		Engine.LoadingScene = false;
	}

	/// <summary>
	/// Every camera sits at z -10, in front of the objects built at z 0, with a half-height of 5.12
	/// units.
	/// </summary>
	static GameObject CameraObject(string name)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(0, 0, -10);
		Camera cam = go.AddComponent<Camera>();
		cam.orthographicSize = 5.12f;
		return go;
	}

	/// <summary>
	/// Wires every marker, sprite and text the competitor script expects under one object at pos.
	/// Positions are local, so the health bar sits 0.8 below the competitor and the money and radar
	/// pairs sit 1.2 below it.
	/// </summary>
	static T BuildCompetitor<T>(string name, Vector3 pos) where T : CompetitorScript
	{
		GameObject go = new GameObject(name);
		go.transform.position = pos;
		T c = go.AddComponent<T>();
		c.marker_mainTargetPos = Child(go, "marker_mainTarget", Vector3.zero);
		c.marker_health = Child(go, "marker_health", new Vector3(0, -0.8f, 0));
		c.portraitSprite = Sprite(go, "portrait", Vector3.zero);
		c.borderSprite = Sprite(go, "border", Vector3.zero);
		c.healthOutlineSprite = Sprite(go, "health_outline", new Vector3(0, -0.8f, 0));
		c.healthMeterSprite = Sprite(go, "health_meter", new Vector3(0, -0.8f, 0));
		c.text_health = TextMesh(go, "text_health", string.Empty, new Vector3(0, -0.8f, 0));
		c.moneySprite = Sprite(go, "money_icon", new Vector3(-0.6f, -1.2f, 0));
		c.textMesh_money = TextMesh(go, "text_money", string.Empty, new Vector3(-0.6f, -1.2f, 0));
		c.defenseXpAnimSprite = Sprite(go, "radar_icon", new Vector3(0.6f, -1.2f, 0));
		c.radarMeterSprite = Sprite(go, "radar_meter", new Vector3(0.6f, -1.4f, 0));
		c.textMesh_radar = TextMesh(go, "text_radar", string.Empty, new Vector3(0.6f, -1.2f, 0));
		// Hidden until a battle reveals it.
		foreach (Renderer r in go.GetComponentsInChildren<Renderer>())
		{
			r.enabled = false;
		}
		return c;
	}

	static void BuildObjectsController()
	{
		GameObject go = new GameObject("ObjectsController");
		ObjectsController_DR controller = go.AddComponent<ObjectsController_DR>();

		// The flag is on only while the fx object is made, so fx becomes a prefab while the globe
		// below stays a scene object.
		Engine.MakingPrefabs = true;
		GameObject fx = new GameObject("fx");
		FxScript_DR fxScript = fx.AddComponent<FxScript_DR>();
		fxScript.sprite = Sprite(fx, "fx_glow", Vector3.zero);
		Engine.MakingPrefabs = false;
		controller.fxPrefab = fx;

		GameObject globe = new GameObject("Globe");
		// The globe sits at y 4, between the two competitors.
		globe.transform.position = new Vector3(0, 4.0f, 0);
		GlobeScript_DR globeScript = globe.AddComponent<GlobeScript_DR>();
		globeScript.globeSprite = Sprite(globe, "globe", Vector3.zero);
		NukeTrailScript trail = globe.AddComponent<NukeTrailScript>();
		trail.marker_nukeObj = Child(globe, "marker_nuke", new Vector3(1.5f, 0, 0));
		GameObject explosion = Child(globe, "fx_explosion", Vector3.zero);
		trail.fx_explosion = explosion.AddComponent<ParticleSystem>();
		// Twelve segments named trail_a to trail_l, spaced 0.25 apart from x -1.5 to 1.25 and
		// raised 0.3, each with its own trail_segment sprite.
		GameObject[] segments = new GameObject[12];
		for (int i = 0; i < 12; i++)
		{
			segments[i] = Child(globe, "trail_" + (char)('a' + i), new Vector3(-1.5f + i * 0.25f, 0.3f, 0));
			Sprite(segments[i], "trail_segment", Vector3.zero);
		}
		trail.trailObj_a = segments[0]; trail.trailObj_b = segments[1]; trail.trailObj_c = segments[2];
		trail.trailObj_d = segments[3]; trail.trailObj_e = segments[4]; trail.trailObj_f = segments[5];
		trail.trailObj_g = segments[6]; trail.trailObj_h = segments[7]; trail.trailObj_i = segments[8];
		trail.trailObj_j = segments[9]; trail.trailObj_k = segments[10]; trail.trailObj_l = segments[11];
		globeScript.trail = trail;
		controller.theGlobeObj = globeScript;
	}

	#region Building blocks
	/// <summary>
	/// With a null parent the object stays at the scene root. The position is set after parenting,
	/// so it is relative to the parent.
	/// </summary>
	public static GameObject Child(GameObject parent, string name, Vector3 localPos)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = localPos;
		return go;
	}

	/// <summary>
	/// Each sprite lives on its own child, named sprite_ plus the sprite name, with a Renderer, so
	/// IsShown and the renderer switch-off in BuildCompetitor apply to it.
	/// </summary>
	public static tk2dSprite Sprite(GameObject parent, string spriteName, Vector3 localPos)
	{
		GameObject go = Child(parent, "sprite_" + spriteName, localPos);
		go.AddComponent<Renderer>();
		tk2dSprite sprite = go.AddComponent<tk2dSprite>();
		// The id is looked up by name only; BoardText maps it back to a name with GetSpriteName.
		sprite.spriteId = sprite.GetSpriteIdByName(spriteName);
		return sprite;
	}

	/// <summary>
	/// The text is set straight on the mesh; Text below also adds a TextScript_DR that points at
	/// it.
	/// </summary>
	public static tk2dTextMesh TextMesh(GameObject parent, string name, string text, Vector3 localPos)
	{
		GameObject go = Child(parent, name, localPos);
		go.AddComponent<Renderer>();
		tk2dTextMesh mesh = go.AddComponent<tk2dTextMesh>();
		mesh.text = text;
		return mesh;
	}

	public static TextScript_DR Text(GameObject parent, string name, string text, Vector3 localPos)
	{
		tk2dTextMesh mesh = TextMesh(parent, name, text, localPos);
		TextScript_DR ts = mesh.gameObject.AddComponent<TextScript_DR>();
		ts.textMesh = mesh;
		return ts;
	}

	/// <summary>A button: collider, sliced sprite and a typed label, clicked on release.</summary>
	public static T Button<T>(GameObject parent, string name, string label, Vector3 localPos) where T : Clickable
	{
		GameObject go = Child(parent, name, localPos);
		BoxCollider box = go.AddComponent<BoxCollider>();
		// Buttons are 2.6 by 0.5 by default, and callers resize the collider for other shapes.
		box.size = new Vector3(2.6f, 0.5f, 1);
		go.AddComponent<Renderer>();
		tk2dSlicedSprite sliced = go.AddComponent<tk2dSlicedSprite>();
		sliced.spriteId = sliced.GetSpriteIdByName("button_up");
		T button = go.AddComponent<T>();
		// The button acts on release, which is why Driver.Click lets go before returning.
		// button_up and button_down become its normal and hover sprite names.
		button.activateOnInputUp = true;
		button.buttonSpriteName_normal = "button_up";
		button.buttonSpriteName_hover = "button_down";
		// The label is a child named label, linked both ways: the text script holds the sliced
		// sprite, and the button holds the text script.
		TextScript_DR ts = Text(go, "label", label, Vector3.zero);
		ts.button_slicedSprite = sliced;
		button.associatedTextScript = ts;
		return button;
	}

	public static Clickable Button(GameObject parent, string name, string label, Vector3 localPos)
	{
		return Button<Clickable>(parent, name, label, localPos);
	}

	/// <summary>A menu prefab: the root tagged MenuSet with its script and show and hide clips.</summary>
	public static T Menu<T>(string name) where T : MenuSetScript_DR
	{
		// The previous flag is restored rather than cleared. BuildHud calls this with the flag
		// already on, and the objects it builds afterwards must stay prefabs.
		bool wasMakingPrefabs = Engine.MakingPrefabs;
		Engine.MakingPrefabs = true;
		GameObject root = new GameObject(name);
		// The MenuSet tag is how Driver.MenuOpen and Report find open menus.
		root.tag = "MenuSet";
		Animation anim = root.AddComponent<Animation>();
		// Each of the four directions gets a 0.5 s show clip with events at its start and end, and
		// a 0.5 s hide clip, suffixed _kill, with one event at its end.
		foreach (string dir in new[] { "up", "down", "left", "right" })
		{
			AnimationClip show = new AnimationClip("menu_show_" + dir, 0.5f);
			show.AddEvent(new AnimationEvent(0.0f, "ShowAnimStarted"));
			show.AddEvent(new AnimationEvent(0.5f, "ShowAnimFinished"));
			anim.AddClip(show, show.name);
			AnimationClip hide = new AnimationClip("menu_hide_" + dir + "_kill", 0.5f);
			hide.AddEvent(new AnimationEvent(0.5f, "HideAnimFinished"));
			anim.AddClip(hide, hide.name);
		}
		// menu_show_up is the default clip.
		anim.clip = anim.GetClip("menu_show_up");
		Engine.MakingPrefabs = wasMakingPrefabs;
		return root.AddComponent<T>();
	}

	/// <summary>Buttons stacked from the top of a menu.</summary>
	public static Vector3 Row(int i)
	{
		// Row 0 is at y 3.2 and each row is 0.65 lower: Row(2) is 1.9 and Row(8) is -2.0.
		return new Vector3(0, 3.2f - i * 0.65f, 0);
	}
	#endregion
}
