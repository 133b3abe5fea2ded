/*
 * The scenes of the project, menu, game and result, built as their scene files would hold them, and
 * the host's part in them: frames of 1/30 s, button clicks, and what the screen shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;

public static class Scenes
{
	private static Dictionary<string, Action> builders = new Dictionary<string, Action> {
		{ "menu", Menu },
		{ "game", Game },
		{ "result", Result },
	};
	// Each button's OnClick target: the object whose scripts get the button's method.
	private static Dictionary<Button, GameObject> clicks = new Dictionary<Button, GameObject> ();
	private static GameObject root;
	private static string level;

	// Unloads the scene and builds the level's; false when the project has no scene of that name.
	public static bool Build (string name)
	{
		level = name;
		Application.LoadLevel (name);
		if (!builders.ContainsKey (name)) {
			return false;
		}
		// The objects wake together once all is in place, as when the engine loads a scene file.
		root = new GameObject (name);
		root.SetActive (false);
		builders [name] ();
		root.SetActive (true);
		return true;
	}

	// Plays frames until the time is up or a script asks for another level.
	public static void Play (float seconds)
	{
		for (int i = 0; i < Math.Round (seconds * 30) && Application.loadedLevelName == level; i++) {
			Engine.Frame (1 / 30f);
		}
	}

	// Clicks the active, enabled button of that method.
	public static bool Click (string method)
	{
		Button button = Object.FindObjectsOfType<Button> ().FirstOrDefault (b => b.name == method && b.enabled);
		if (button != null) {
			clicks [button].SendMessage (method);
		}
		return button != null;
	}

	// What the screen shows; builds the level that a script asked for first.
	public static string Show ()
	{
		List<string> lines = new List<string> ();
		if (Application.loadedLevelName != level) {
			lines.Add (Build (Application.loadedLevelName) ? "loaded " + level : "level " + level + ": no scene in this project");
		}
		lines.Add (string.Format ("time {0:F1}s", Time.time));
		foreach (Text t in Object.FindObjectsOfType<Text> ().Where (t => t.transform.parent.GetComponent<Monster> () == null)) {
			lines.Add ("  " + t.name + ": " + t.text);
		}
		foreach (Transform t in Object.FindObjectsOfType<Transform> ().Where (t => t.name.EndsWith ("Panel"))) {
			lines.Add ("  panel " + t.name + " is up");
		}
		lines.Add ("  buttons: " + string.Join (", ", Object.FindObjectsOfType<Button> ().Where (b => b.enabled).Select (b => b.name)));
		foreach (Camera c in Object.FindObjectsOfType<Camera> ()) {
			lines.Add ("  camera view " + c.fieldOfView.ToString ("F0"));
		}
		foreach (Player p in Object.FindObjectsOfType<Player> ()) {
			lines.Add ("  player at " + p.transform.position + (p.IsDead () ? " dead" : ""));
		}
		foreach (Monster m in Object.FindObjectsOfType<Monster> ()) {
			lines.Add ("  " + m.nameTxt.text + " " + m.rateTxt.text + " " + m.hpTxt.text + " at " + m.transform.position + (m.IsDead () ? " dead" : ""));
		}
		foreach (LittlePlayer p in Object.FindObjectsOfType<LittlePlayer> ()) {
			lines.Add ("  pet " + p.name + " HP " + p.HPEncry.Value + "/" + p.maxHP + (p.IsDead () ? " dead" : ""));
		}
		return string.Join (Environment.NewLine, lines);
	}

	private static void Menu ()
	{
		Make ("Main Camera", Vector3.zero, "MainCamera").AddComponent<Camera> ();
		GameObject panel = Make ("ButtonsPanel", Vector3.zero, "ButtonsPanel");
		MenuButtonCommand menu = Script<MenuButtonCommand> ("MenuButtonCommand", Vector3.zero);
		menu.clickAudio = Clip ("click");
		foreach (string method in new[] { "StartGame", "OpenShop", "QuitGame" }) {
			Button (method, menu.gameObject, panel);
		}
	}

	private static void Result ()
	{
		ResultButtonCommand result = Script<ResultButtonCommand> ("ResultButtonCommand", Vector3.zero);
		result.clickAudio = Clip ("click");
		foreach (string method in new[] { "RestartGame", "BackToMenu", "OpenShop" }) {
			Button (method, result.gameObject, root);
		}
	}

	private static void Game ()
	{
		Make ("Main Camera", new Vector3 (0, 20, -20), "MainCamera").AddComponent<Camera> ();
		GameObject hud = Make ("HUD", Vector3.zero);
		foreach (string tag in new[] { "AtkTxt", "HPTxt", "AngryTxt", "OwnGoldTxt", "TimeTxt" }) {
			Make (tag, Vector3.zero, tag, hud).AddComponent<Text> ();
		}

		Player player = Script<Player> ("Player", Vector3.zero);
		GameObject p = player.gameObject;
		p.tag = "Player";
		player.startMaxHP = 100;
		player.startAttack = player.atk1 = 5;
		Clips (p);
		player.controller = p.AddComponent<CharacterController> ();
		player.controller.radius = 1;
		player.hpObj = Make ("HPBar", Vector3.zero, "Untagged", hud);
		player.deadParticle = Make ("DeadParticle", Vector3.zero);
		player.deadParticalPoint = Make ("DeadParticalPoint", Vector3.zero, "Untagged", p);
		player.atkParticle1 = Make ("AtkParticle1", Vector3.zero);
		player.atkParticle2 = Make ("AtkParticle2", Vector3.zero);
		player.atkParticalPoint = Make ("AtkParticalPoint", new Vector3 (0, 1, 1), "Untagged", p);
		player.hitEffect = Clip ("hit");
		player.hurtEffect = Clip ("hurt");
		player.coinEffect = Clip ("coin");
		player.deadAudioClip = Clip ("dead");
		Trigger (Script<PlayerAtkControl> ("PlayerAtkControl", Vector3.zero, p), 4).playerObj = p;
		PlayerSeeControl see = Trigger (Script<PlayerSeeControl> ("PlayerSeeControl", Vector3.zero, p), 15);
		see.playerObj = p;
		see.music = Clip ("alarm");
		player.hero1 = Pet ("hero1", new Vector3 (-2, 0, -2));
		player.hero2 = Pet ("hero2", new Vector3 (2, 0, -2));
		player.hero3 = Pet ("hero3", new Vector3 (0, 0, -3));
		Button ("AtkClick1", p, hud).tag = "AtkBtn1";
		Button ("AtkClick2", p, hud).tag = "AtkBtn2";
		Make ("MoveJoystick", Vector3.zero, "Untagged", hud).AddComponent<EasyJoystick> ();

		GameControl gameControl = Script<GameControl> ("GameControl", Vector3.zero);
		gameControl.player = player;
		player.gameControl = gameControl;
		gameControl.gameoverPanel = Make ("GameoverPanel", Vector3.zero, "Untagged", hud);
		GameoverPanelCommand gameover = Script<GameoverPanelCommand> ("GameoverPanelCommand", Vector3.zero, gameControl.gameoverPanel);
		gameover.gameControl = gameControl;
		gameover.clickAudio = Clip ("click");
		Button ("Again", gameover.gameObject, gameControl.gameoverPanel);
		Button ("End", gameover.gameObject, gameControl.gameoverPanel);
		gameControl.gameoverPanel.SetActive (false);

		Monster orc = Monster<AnimCtl_M01> ("Orc", new Vector3 (0, 0, 40), "Monster", RateType.normal);
		SeeControl sight = Trigger (Script<SeeControl> ("Sight", orc.transform.position, orc.gameObject), 8);
		sight.monsterObj = orc.gameObject;
		sight.music = Clip ("roar");
		orc.gameObject.SetActive (false);
		MonsterCreater creater = Script<MonsterCreater> ("MonsterCreater", orc.transform.position);
		creater.monsterObj = orc.gameObject;
		creater.startDelay = 5;
		creater.maxNum = 5;
		creater.music = Clip ("wave");

		Monster<AnimCtl_M02> ("Wolf", new Vector3 (12, 0, 12), "Monster", RateType.normal);
		Monster golem = Monster<AnimCtl_M03> ("Golem", new Vector3 (-15, 0, 15), "Monster", RateType.elite);
		golem.startMaxHP = 40;
		Trigger (Script<MonsterSeeControl> ("Sight", golem.transform.position, golem.gameObject), 8).monsterObj = golem.gameObject;
		Monster card = Monster<AnimCtl_MCard> ("Card", new Vector3 (0, 0, -25), "Monster", RateType.boss);
		card.GetComponent<AnimCtl_MCard> ().atkParticle = Make ("CardParticle", Vector3.zero);
		Monster web = Monster<AnimCtl_M03> ("Web", new Vector3 (0, 0, 3), "monstersWall", RateType.normal);
		web.speed = 0;
		web.atkRange = 0;

		RandomTalk talk = Script<RandomTalk> ("Villager", new Vector3 (5, 0, -5));
		talk.canvas = Make ("ChatCanvas", talk.transform.position, "Untagged", talk.gameObject);
		talk.chatTxt = Make ("Chat", talk.transform.position, "Untagged", talk.canvas).AddComponent<Text> ();
		talk.chats.AddRange (new[] { "Watch out, monsters!", "Kill them for gold!", "The web calls them." });
		talk.changeChatSpanTime = 5;
		talk.canvas.SetActive (false);
		Script<RotateSelf> ("Windmill", new Vector3 (-5, 0, -5));
	}

	private static GameObject Pet (string name, Vector3 position)
	{
		LittlePlayer pet = Script<LittlePlayer> (name, position);
		pet.hpObj = Make ("HPBar", position, "Untagged", pet.gameObject);
		Clips (pet.gameObject);
		pet.gameObject.AddComponent<AnimCtl_H01> ().anim = pet.gameObject.AddComponent<Animator> ();
		pet.gameObject.AddComponent<NavMeshAgent> ().speed = 4;
		pet.gameObject.AddComponent<HeroAtkControl> ().atkParticle = Make ("HeroParticle", Vector3.zero);
		pet.gameObject.SetActive (false);
		return pet.gameObject;
	}

	private static Monster Monster<T> (string name, Vector3 position, string tag, RateType rate) where T : AnimCtl_Base, new()
	{
		Monster monster = Make (name, position, tag).AddComponent<Monster> ();
		GameObject m = monster.gameObject;
		monster.enumRate = rate;
		monster.speed = 3;
		monster.startAttack = 2;
		monster.startMaxHP = 10;
		monster.atkCD = 1;
		m.AddComponent<Collider> ().radius = 1;
		Clips (m);
		m.AddComponent<T> ().anim = m.AddComponent<Animator> ();
		m.AddComponent<NavMeshAgent> ().speed = monster.speed;
		monster.hpObj = Make ("HPBar", position, "Untagged", m);
		monster.sizeObj = Make ("Size", position, "Untagged", m);
		monster.nameTxt = Make ("Name", position, "Untagged", m).AddComponent<Text> ();
		monster.rateTxt = Make ("Rate", position, "Untagged", m).AddComponent<Text> ();
		monster.hpTxt = Make ("HP", position, "Untagged", m).AddComponent<Text> ();
		return monster;
	}

	// The clips in the order of the states: idle, walk, hurt, dead, atk.
	private static void Clips (GameObject go)
	{
		Animation animation = go.AddComponent<Animation> ();
		animation.AddClip ("idle", 1, WrapMode.Loop);
		animation.AddClip ("walk", 1, WrapMode.Loop);
		animation.AddClip ("hurt", 0.3f);
		animation.AddClip ("dead", 1);
		animation.AddClip ("atk", 0.5f);
	}

	private static T Trigger<T> (T script, float radius) where T : MonoBehaviour
	{
		Collider collider = script.gameObject.AddComponent<Collider> ();
		collider.isTrigger = true;
		collider.radius = radius;
		return script;
	}

	private static GameObject Button (string method, GameObject target, GameObject parent)
	{
		Button button = Make (method, Vector3.zero, "Untagged", parent).AddComponent<Button> ();
		clicks [button] = target;
		return button.gameObject;
	}

	// An object with an AudioSource and the script.
	private static T Script<T> (string name, Vector3 position, GameObject parent = null) where T : MonoBehaviour, new()
	{
		GameObject go = Make (name, position, "Untagged", parent);
		go.AddComponent<AudioSource> ();
		return go.AddComponent<T> ();
	}

	private static GameObject Make (string name, Vector3 position, string tag = "Untagged", GameObject parent = null)
	{
		GameObject go = new GameObject (name);
		go.tag = tag;
		go.transform.position = position;
		go.transform.parent = (parent ?? root).transform;
		return go;
	}

	private static AudioClip Clip (string name)
	{
		AudioClip clip = new AudioClip ();
		clip.name = name;
		return clip;
	}
}
