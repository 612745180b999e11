// The Unity player's part and no more: builds the scene's objects with the components the
// scripts read them as, registers the resources they load (blank placeholders), attaches the
// scripts, runs frames at 60 a second, takes keys and shows the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// One session: the constructor sets up the shared Player state and the scene, then Command, Wait
/// and Send advance frames and Show prints what is visible.
/// </summary>
public class Game
{
	/// <summary>
	/// The UIRoot object that Add resolves every path under; Show measures box positions from it
	/// and PathOf stops its paths at it.
	/// </summary>
	GameObject root;

	// Under UIRoot, one line an object: its path, then W (UIWidget), S (UISprite) or L (UILabel),
	// with 0 where it starts hidden; a label may be followed by its first text.
	static readonly string[] Layout =
	{
		"Mask S", "Help S", "CMessage S", "init02 S", "init03 S", "StartButton S", "StartMenuFrame S", "RightUpMenuIcon S",
		"LogoContainer W", "LogoContainer/Logo S", "LogoContainer/LogoSuccessSprite S0", "LogoContainer/LogoFailSprite S0",
		"LogoContainer/LogoSuccessSprite/SuccessGetStarLabel L", "LogoContainer/LogoSuccessSprite/SuccessGetGoldLabel L",
		"LogoContainer/LogoFailSprite/FailGetStarLabel L", "LogoContainer/LogoFailSprite/FailGetGoldLabel L",
		"UserInfoGroup/UserInfo/GoldLabel L", "UserInfoGroup/UserInfo/PBLabel L", "UserInfoGroup/UserInfo/UserNameLabel L",
		"UserInfoGroup/UserInfo/LeftAvatarImage S", "UserInfoGroup/UserInfo/LeftSexIcon S",
		"UserScore W0", "UserScore/GetScoreLabel L 0", "UserScore/GetGoldLabel L 0",
		"RightContainer/RightAnybox/Label L", "RightContainer/RightCoordinator/Label L", "RightContainer/RightDellast/Label L", "RightContainer/RightHeart/Label L",
		"Coordinator S", "BoomSmoke S", "PreviousTimeHeight S", "HistoryTimeHeight S", "ArmASC/HandASC S", "MTLeft", "WaterAndSky", "Car2 S",
		"ShopContainer W0", "SettingContainer W0", "UserInfoContainer W0", "RewardContainer W0", "ManContainer W0", "GameOverContainer W0",
		"SettingContainer/BG/SettingBg/MusicOnOffBg/Dot S", "SettingContainer/BG/SettingBg/MuteOnOffBg/Dot S", "SettingContainer/BG/SettingBg/barBg S",
		"SettingContainer/BG/SettingBg/MusicConfirmIcon S0", "SettingContainer/BG/SettingBg/MuteConfirmIcon S0",
		"UserInfoContainer/BG/GoldNumLabel L", "UserInfoContainer/BG/PanNumLabel L", "UserInfoContainer/BG/NicknameLabel L",
		"UserInfoContainer/BG/RoundLabel L", "UserInfoContainer/BG/ScoreLabel L", "UserInfoContainer/BG/FlowLabel L",
		"UserInfoContainer/BG/AvatarImage S", "UserInfoContainer/BG/SexIcon S", "UserInfoContainer/BG/AvatarButton/ButtonBorder S0",
		"UserInfoContainer/BG/SexButton/ButtonBorder S0", "UserInfoContainer/BG/BuyButton/ButtonBorder S0",
		"UserInfoContainer/ContainerMask S0", "UserInfoContainer/SelectAvatarContainer W0",
		"ManContainer/Man01 S", "ManContainer/Man02 S0", "ManContainer/Man03 S0", "ManContainer/PageLabel L",
		"MessageBox S0", "MessageBox/MessageBoxLabel L", "ConfirmExit S0", "GameOverContainer/Timer S",
	};

	/// <summary>
	/// Each name is registered as an AudioClip under Sound/ with that same name, which is the name
	/// Show prints for a source holding it.
	/// </summary>
	static readonly string[] Sounds =
	{
		"MainMusic", "UIMusic", "boom2", "boxBreak", "buySuccess", "coorShow", "deleteLastDropBox", "error", "fail",
		"getHeart", "itemClick", "itemMove", "playRecord", "reward", "success", "windowClose", "windowOpen",
	};

	static readonly string[] Atlases =
	{
		"AmazingAtlas", "ArmASCAtlas", "ArmDESCAtlas", "BalanceAtlas", "Bird2Atlas", "Bird3Atlas", "CarSmokeAtlas", "CraneAtlas", "CraneDescAtlas", "GoldAtlas",
	};

	/// <summary>
	/// The seed goes to Player.Reset, which reseeds Random, so the same seed and the same commands
	/// give the same run.
	/// </summary>
	public Game(string saveDir, int seed)
	{
		// Invariant culture on current and future threads, so wait parses 0.5 with a dot and Show
		// prints decimals with one, whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Must come before BuildScene: Reset replaces Player.objects, and each new GameObject
		// lists itself there when constructed, so objects made earlier would drop out of the
		// scene.
		Player.Reset(seed);
		Directory.CreateDirectory(saveDir);
		// Scripts that save under persistentDataPath write into saveDir.
		Application.persistentDataPath = saveDir;
		BuildScene();
		RegisterResources();
	}

	/// <summary>
	/// Wait stops early and the input loop in Program ends once this is true.
	/// </summary>
	public bool Quit => Application.quitRequested;

	void BuildScene()
	{
		root = new GameObject("UIRoot");
		// A scale of 2/720 puts 360 UI units in one world unit; Show multiplies by 360 to turn
		// world positions back into UI units.
		root.transform.localScale = new Vector3(2f / 720, 2f / 720, 2f / 720);
		foreach (string line in Layout)
		{
			// Split on single spaces, so "UserScore/GetScoreLabel L 0" gives path, type letter and
			// the first text "0"; a label's first text can hold no space.
			string[] parts = line.Split(' ');
			GameObject go = Add(parts[0]);
			// A bare path such as MTLeft or WaterAndSky makes an object without a widget.
			if (parts.Length == 1) continue;
			Type type = parts[1][0] == 'L' ? typeof(UILabel) : parts[1][0] == 'S' ? typeof(UISprite) : typeof(UIWidget);
			UIWidget widget = (UIWidget)go.AddComponent(type);
			// "S0" ends in 0 and hides the widget, but "L 0" does not: there the 0 is a separate
			// third part, the label's text.
			if (parts[1].EndsWith("0")) widget.alpha = 0;
			// The cast holds because only L lines in Layout carry a third part.
			if (parts.Length == 3) ((UILabel)widget).text = parts[2];
		}
		((UIWidget)Add("LogoContainer").GetComponent(typeof(UIWidget))).height = 200;
		// Add reuses LogoSuccessSprite and LogoFailSprite from Layout, so for example
		// LogoContainer/LogoSuccessSprite/SuccessNumberContainer/SuccessFlowNumber000 is created
		// under a sprite that already starts hidden.
		foreach (string result in new[] { "Success", "Fail" })
			foreach (string digits in new[] { "000", "00", "0" })
				((UIWidget)Add("LogoContainer/Logo" + result + "Sprite/" + result + "NumberContainer/" + result + "FlowNumber" + digits).AddComponent(typeof(UISprite))).alpha = 0;
		foreach (string digits in new[] { "000", "00", "0" })
			((UIWidget)Add("UserScore/FlowNumber" + digits).AddComponent(typeof(UISprite))).alpha = 0;
		// The top objects get no widget, so only their BG sprites show, and they start visible.
		foreach (string top in new[] { "TopHelp", "TopExit", "TopRestart", "TopSetting", "TopShop", "TopJob", "TopUserInfo" })
			Add(top + "/BG").AddComponent(typeof(UISprite));
		// Each pair is a shop step and its item count; the step starts as a hidden widget, and
		// "item0" + i names item01 to item05, the prefix padding only single digits.
		foreach (var step in new[] { ("ShopStep0", 4), ("ShopStepRecharge", 4), ("ShopStepRechargeSub", 5), ("ShopStepExchange", 5), ("ShopStepSkill", 4), ("ShopStepPack", 4) })
		{
			((UIWidget)Add("ShopContainer/" + step.Item1).AddComponent(typeof(UIWidget))).alpha = 0;
			for (int i = 1; i <= step.Item2; i++) Add("ShopContainer/" + step.Item1 + "/item0" + i + "/BG").AddComponent(typeof(UISprite));
		}
		for (int i = 1; i <= 12; i++) Add("UserInfoContainer/SelectAvatarContainer/item" + i.ToString("00") + "/BG").AddComponent(typeof(UISprite));
		for (int i = 1; i <= 8; i++)
			foreach (string button in new[] { "SuccessButton", "FailButton", "ReceiveButton", "ButtonBorder" })
				Add("RewardContainer/BG/RewardInfoItem0" + i + "/" + button).AddComponent(typeof(UISprite));
		for (int i = 1; i <= 5; i++)
			Add("AmazingSprite0" + i, typeof(UISprite), typeof(AudioSource));

		// Three AudioSources on one object: Show numbers them #1 to #3 in the order they are added
		// here.
		GameObject camera = Add("Camera", typeof(CameraController), typeof(Camera), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(AudioListener), typeof(Blur));
		Add("Coordinator2", typeof(UISprite), typeof(CoorDinator));
		// Physics.Step skips kinematic bodies, so the earth never falls yet still serves as the
		// floor that other colliders land on.
		GameObject earth = Add("EarthMain", typeof(Rigidbody), typeof(Collider));
		earth.tag = "Earth";
		earth.rigidbody.isKinematic = true;
		// The collider is 20 units thick around y -429, so its top is at -419 in UI units, where
		// falling boxes stop.
		earth.transform.localPosition = new Vector3(0, -429, 272);
		((Collider)earth.GetComponent(typeof(Collider))).size = new Vector3(4000, 20, 1000);
		// Car2 already exists from Layout with its sprite; Add finds it and only its position is
		// set.
		Add("Car2").transform.localPosition = new Vector3(0, -417, 0);
		Add("BoatFram/Boat", typeof(UISprite), typeof(BoatRun)).transform.localPosition = new Vector3(-586, 0, 0);
		Add("BoatFram/Crane", typeof(UISprite), typeof(CraneRun));
		Add("BoatFram/CarLight", typeof(UISprite), typeof(CarLightRun));
		Add("WaterAndSky/Bird", typeof(UISprite), typeof(BirdMove)).transform.localPosition = new Vector3(-780, 0, 0);
		camera.transform.localPosition = new Vector3(0, 0, 0);
	}

	// The object at this path under UIRoot, made with its parents where missing, local zero and scale one.
	GameObject Add(string path, params Type[] components)
	{
		Transform parent = root.transform;
		foreach (string name in path.Split('/'))
		{
			Transform child = parent.Find(name);
			if (child == null)
			{
				child = new GameObject(name).transform;
				child.parent = parent;
				// The parent setter kept world position and scale, so both are reset after it;
				// otherwise a new child of UIRoot, at world scale one, would get a local scale of
				// 360.
				child.localPosition = new Vector3(0, 0, 0);
				child.localScale = new Vector3(1, 1, 1);
			}
			parent = child;
		}
		// Components go only on the last object of the path, and calling Add again for the same
		// path adds them a second time.
		foreach (Type type in components) parent.gameObject.AddComponent(type);
		return parent.gameObject;
	}

	void RegisterResources()
	{
		// Seventeen box prefabs, box01 to box17, each tagged Box and given its own material
		// MaterialBox1 to MaterialBox17.
		for (int i = 1; i <= 17; i++)
		{
			GameObject box = new GameObject("box" + i.ToString("00")) { tag = "Box" };
			box.AddComponent(typeof(BoxController));
			Rigidbody body = (Rigidbody)box.AddComponent(typeof(Rigidbody));
			// FreezeAll (126) includes FreezePositionY (4), so Physics.Step leaves a body with
			// these constraints where it is; clones copy the value.
			body.constraints = RigidbodyConstraints.FreezeAll;
			((Collider)box.AddComponent(typeof(Collider))).size = new Vector3(1, 76f / 150, 1);
			box.AddComponent(typeof(AudioSource));
			((Renderer)box.AddComponent(typeof(Renderer))).material = new Material { name = "MaterialBox" + i };
			// Register takes the prefab out of Player.objects, so the template itself is neither
			// updated nor shown; only clones made by Instantiate join the scene.
			Resources.Register("Prefabs/" + box.name, box);
		}
		foreach (string name in new[] { "star01", "heart01", "gold02" })
		{
			GameObject sprite = new GameObject(name);
			sprite.AddComponent(typeof(UISprite));
			sprite.AddComponent(typeof(AudioSource));
			Resources.Register("Prefabs/" + name, sprite);
		}
		foreach (string name in Sounds) Resources.Register("Sound/" + name, new AudioClip { name = name });
		foreach (string name in Atlases) Resources.Register("Atlas/" + name, new UIAtlas { name = name });
		// Only these five numbers load a material by path; Resources.Load gives null for any
		// other.
		foreach (int i in new[] { 3, 4, 5, 7, 18 }) Resources.Register("Models/Materials/MaterialBox" + i, new Material { name = "MaterialBox" + i });
	}

	public string Command(string line)
	{
		// Empty entries are dropped, so extra spaces are ignored and a blank line does nothing.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		// A wait whose number fails to parse falls through, finds no key named wait and is
		// reported unknown. Enum.TryParse is case-sensitive and also takes numbers, so "32"
		// presses Space and "space" is unknown; a key runs one frame with it down.
		if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out float seconds)) Wait(seconds);
		else if (words[0] == "show") return Show();
		else if (words[0] == "pause" || words[0] == "resume") Send("OnApplicationPause", words[0] == "pause");
		else if (Enum.TryParse(words[0], out KeyCode key)) Player.Frame(key);
		else return "unknown command: " + line;
		return "";
	}

	public void Wait(float seconds)
	{
		// The frame count is seconds times 60, rounded: wait 0.5 runs 30 frames, and a zero or
		// negative time runs none.
		for (int i = 0; i < Math.Round(seconds * 60) && !Quit; i++) Player.Frame();
	}

	// Sent to every script, as the player does when the app leaves and comes back.
	public void Send(string message, object value)
	{
		// The list is copied first because a handler may create objects, which adds them to
		// Player.objects mid-loop; only active objects get the message.
		foreach (GameObject go in Player.SceneObjects.ToList()) go.SendMessage(message, value);
	}

	public string Show()
	{
		List<string> lines = new List<string>();
		foreach (GameObject go in Player.SceneObjects)
		{
			// GetComponent matches subclasses, so this also finds a UILabel or UISprite; a plain
			// UIWidget adds no line.
			UIWidget widget = (UIWidget)go.GetComponent(typeof(UIWidget));
			if (widget == null || !Seen(go)) continue;
			if (widget is UILabel label) lines.Add(PathOf(go) + ": " + label.text);
			else if (widget is UISprite sprite) lines.Add(PathOf(go) + " [" + sprite.spriteName + "]");
		}
		// Only active tagged objects are found, so the registered prefabs never appear.
		foreach (GameObject box in GameObject.FindGameObjectsWithTag("Box"))
		{
			// Relative to root and times 360: a box at world y -1 under a root at 0 prints y -360.
			Vector3 p = (box.transform.position - root.transform.position) * (1 / root.transform.localScale.x);
			lines.Add("box " + box.name + " x " + p.x.ToString("0.#") + " y " + p.y.ToString("0.#") + " " + box.renderer?.material?.name);
		}
		foreach (GameObject go in Player.SceneObjects)
		{
			Component[] sources = go.GetComponents(typeof(AudioSource));
			// The index counts every source, with a clip or not, so #n matches the nth AudioSource
			// on the object.
			for (int i = 0; i < sources.Length; i++)
			{
				AudioSource source = (AudioSource)sources[i];
				if (source.clip != null)
					lines.Add("audio " + PathOf(go) + "#" + (i + 1) + ": " + source.clip.name + (source.isPlaying ? " playing" : " stopped") + (source.loop ? " loop" : "") + " volume " + source.volume);
			}
		}
		lines.Add("listener volume " + AudioListener.volume);
		// Calls accumulate from Reset on and are not cleared here, so each Show repeats all
		// earlier ones.
		lines.AddRange(AndroidJavaObject.calls.Select(call => "activity " + call));
		return string.Join("\n", lines);
	}

	static bool Seen(GameObject go)
	{
		// Hidden if the object or any ancestor has a widget with alpha at or below zero; objects
		// without a widget neither hide nor show anything.
		for (Transform t = go.transform; t != null; t = t.parent)
			if (t.GetComponent(typeof(UIWidget)) is UIWidget w && w.alpha <= 0) return false;
		return true;
	}

	string PathOf(GameObject go)
	{
		string path = go.name;
		// Stops below UIRoot, so paths read as in Layout; an instantiated clone, which has no
		// parent, shows as its name alone.
		for (Transform t = go.transform.parent; t != null && t != root.transform; t = t.parent) path = t.gameObject.name + "/" + path;
		return path;
	}
}
