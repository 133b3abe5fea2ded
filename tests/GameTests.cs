/*
 * Integration tests that build whole scenes with Scenes.Build, advance them with Scenes.Play by a
 * given number of seconds, and press buttons with Scenes.Click, then check what a player would
 * see: tagged texts, playing animations, audio clips, positions and spawned clones. Most game
 * tests start from Game, which writes a saved game into PlayerPrefs.txt before building the scene,
 * so each test picks its own gold and pets. Static state such as GlobalClient.dif, Input axes and
 * Application.quitRequested outlives a test, so tests that change it set it back.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in holds one static scene.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Every helper looks objects up by name or tag at call time, so lookups made after a rebuild find
/// the new scene's objects.
/// </summary>
public class GameTests
{
	static T One<T> (string name) where T : Component
	{
		// LINQ First throws when nothing carries the name, which fails the test at once. When
		// several objects share a name, the first one found wins.
		return Object.FindObjectsOfType<T> ().First (c => c.name == name);
	}

	static string Txt (string tag)
	{
		// Reads the Text on the object holding this tag, such as HPTxt in the "current/max" form.
		return GameObject.FindGameObjectWithTag (tag).GetComponent<Text> ().text;
	}

	// The game scene after its first frame, with this saved game.
	static Player Game (string savedGame = "")
	{
		// The file is written before Build so the scene reads it on load. A saved game is
		// newline-separated key=value pairs, as in "ownGold=7\npet2=1".
		File.WriteAllText ("PlayerPrefs.txt", savedGame);
		Scenes.Build ("game");
		// One 1/30 s frame, so the scene has started before the test acts.
		Scenes.Play (1 / 30f);
		return One<Player> ("Player");
	}

	static void Kill (Player player)
	{
		// Hurts the player by exactly its current HP. The frame after it lets the death take hold
		// in the scene.
		player.OnHurt (player.HPEncry.Value);
		Scenes.Play (1 / 30f);
	}

	/// <summary>
	/// Clicking StartGame hides ButtonsPanel and widens the camera's field of view over time. The
	/// level stays "menu" after 1 s with the view between 150 and 175, and becomes "loading" once
	/// the view reaches 175, with en_game queued as the next scene.
	/// </summary>
	[Fact]
	public void MenuStartsGameOpensShopAndQuits ()
	{
		Scenes.Build ("menu");
		Camera camera = One<Camera> ("Main Camera");
		Assert.True (Scenes.Click ("StartGame"));
		Assert.Equal ("click", One<MenuButtonCommand> ("MenuButtonCommand").audio.clip.name);
		Assert.Null (GameObject.FindGameObjectWithTag ("ButtonsPanel"));
		Scenes.Play (1);
		Assert.InRange (camera.fieldOfView, 150, 175);
		Assert.Equal ("menu", Application.loadedLevelName);
		Scenes.Play (1);
		Assert.True (camera.fieldOfView >= 175);
		Assert.Equal ("loading", Application.loadedLevelName);
		Assert.Equal (SceneType.en_game, GlobalClient.nextScene);

		Scenes.Build ("menu");
		Scenes.Click ("OpenShop");
		Assert.Equal ("shop", Application.loadedLevelName);
		Scenes.Build ("menu");
		Scenes.Click ("QuitGame");
		Assert.True (Application.quitRequested);
		// Quitting only sets a flag, so it is cleared for later tests.
		Application.quitRequested = false;
	}

	[Theory]
	[InlineData ("RestartGame", "loading")]
	[InlineData ("BackToMenu", "menu")]
	[InlineData ("OpenShop", "shop")]
	public void ResultButtonsLoadTheirLevels (string button, string level)
	{
		Scenes.Build ("result");
		Scenes.Click (button);
		Assert.Equal (level, Application.loadedLevelName);
	}

	/// <summary>
	/// The second Again click returns false because the panel is gone after the first. After the
	/// revival and about 1 s of play, resultTime is expected between 1 and 1.2 even though more
	/// than 4 s have passed since the scene began, so it is counted from the revival.
	/// </summary>
	[Fact]
	public void GameoverPanelBringsThePlayerBackOrEnds ()
	{
		Player player = Game ();
		Kill (player);
		Scenes.Play (3);
		Assert.True (Scenes.Click ("Again"));
		Assert.False (Scenes.Click ("Again"));
		Assert.False (player.IsDead ());
		Assert.Equal ("200/100", Txt ("HPTxt"));
		Assert.True (player.animation.IsPlaying ("idle"));

		Scenes.Play (1);
		Kill (player);
		Scenes.Play (3);
		Scenes.Click ("End");
		Assert.InRange (GlobalClient.resultTime, 1, 1.2f);
		Assert.Equal ("result", Application.loadedLevelName);
	}

	/// <summary>
	/// One 1/30 s frame at full Horizontal turns the player 0.8 degrees, which is 24 degrees a
	/// second, and 1 s at full Vertical moves it 5 units. The joystick then overrides the walk and
	/// idle animations, and an attack shows "atk" until about half a second later, when walking
	/// resumes.
	/// </summary>
	[Fact]
	public void PlayerTurnsWalksAndFollowsTheJoystick ()
	{
		Player player = Game ();
		Input.SetAxis ("Horizontal", 1);
		Scenes.Play (1 / 30f);
		// Axes stay set until changed, so each is zeroed before the next step.
		Input.SetAxis ("Horizontal", 0);
		Assert.Equal (0.8f, player.transform.rotation.eulerAngles.y, 3);
		Input.SetAxis ("Vertical", 1);
		Scenes.Play (1);
		Input.SetAxis ("Vertical", 0);
		Assert.Equal (5, player.transform.position.magnitude, 2);
		Assert.True (player.transform.position.x > 0);
		Assert.True (player.animation.IsPlaying ("walk"));

		EasyJoystick joystick = Object.FindObjectsOfType<EasyJoystick> () [0];
		joystick.JoystickAxis = new Vector2 (0, 0);
		Scenes.Play (1 / 30f);
		Assert.True (player.animation.IsPlaying ("walk"));
		joystick.JoystickAxis = new Vector2 (0, 1);
		Scenes.Play (1 / 30f);
		joystick.JoystickAxis = new Vector2 (0, 0);
		Scenes.Play (1 / 30f);
		Assert.True (player.animation.IsPlaying ("idle"));
		Scenes.Click ("AtkClick1");
		joystick.JoystickAxis = new Vector2 (0, 1);
		Scenes.Play (1 / 30f);
		Assert.True (player.animation.IsPlaying ("atk"));
		Scenes.Play (0.5f);
		Assert.True (player.animation.IsPlaying ("walk"));
		joystick.JoystickAxis = new Vector2 (0, 0);
	}

	/// <summary>
	/// The Web starts at 10 HP and one hit leaves 5. The click right after the first, and the one
	/// 0.4 s after it, do not hit again; the click at 0.6 s does, so the cooldown ends between 0.4
	/// and 0.6 s.
	/// </summary>
	[Fact]
	public void QuickAttackHitsWhatIsInReachAfterItsCooldown ()
	{
		Player player = Game ();
		Monster web = One<Monster> ("Web");
		Scenes.Click ("AtkClick1");
		Assert.Equal (5, web.HPEncry.Value);
		Assert.Equal (10, One<Monster> ("Wolf").HPEncry.Value);
		Assert.True (player.animation.IsPlaying ("atk"));
		Assert.Equal ("hit", player.audio.clip.name);
		Assert.Single (Object.FindObjectsOfType<Transform> (), t => t.name == "AtkParticle1(Clone)");

		Scenes.Click ("AtkClick1");
		Scenes.Play (0.4f);
		Scenes.Click ("AtkClick1");
		Assert.Equal (5, web.HPEncry.Value);
		Scenes.Play (0.2f);
		Scenes.Click ("AtkClick1");
		Assert.True (web.IsDead ());
	}

	/// <summary>
	/// Rage follows damage taken: 60 damage gives "60/100" and a red channel of 0.6. A further 41
	/// pushes it past 100 and shows "Max!" in pure red. The rage attack kills the Wolf but leaves
	/// the Card alive, then disables its button and empties the rage.
	/// </summary>
	[Fact]
	public void RageFillsFromDamageAndFiresTheRageAttack ()
	{
		Player player = Game ();
		Scenes.Play (2);
		Assert.False (Scenes.Click ("AtkClick2"));
		player.OnHurt (60);
		Assert.Equal ("60/100", Txt ("AngryTxt"));
		Assert.Equal (0.6f, GameObject.FindGameObjectWithTag ("AngryTxt").GetComponent<Text> ().color.r, 3);
		Scenes.Click ("AtkClick1");
		Scenes.Play (0.6f);
		Scenes.Click ("AtkClick1");
		Assert.Equal ("101/101", Txt ("HPTxt"));
		player.OnHurt (41);
		Assert.Equal ("Max!", Txt ("AngryTxt"));
		Assert.Equal (Color.red, GameObject.FindGameObjectWithTag ("AngryTxt").GetComponent<Text> ().color);

		Assert.True (Scenes.Click ("AtkClick2"));
		Assert.True (One<Monster> ("Wolf").IsDead ());
		Assert.False (One<Monster> ("Card").IsDead ());
		Assert.False (GameObject.FindGameObjectWithTag ("AtkBtn2").GetComponent<Button> ().enabled);
		Assert.Equal ("0/100", Txt ("AngryTxt"));
	}

	/// <summary>
	/// Death lands at about 1/30 + 1 s, so resultTime reads 1.03. The gameover panel is absent at
	/// 2.9 s after it and present at 3.0 s.
	/// </summary>
	[Fact]
	public void PlayerDiesAndTheGameoverPanelComesThreeSecondsLater ()
	{
		Player player = Game ();
		Scenes.Play (1);
		Kill (player);
		Assert.True (player.IsDead ());
		Assert.True (player.animation.IsPlaying ("dead"));
		Assert.Equal ("dead", player.audio.clip.name);
		Assert.Equal (1.03f, GlobalClient.resultTime, 2);
		Assert.Single (Object.FindObjectsOfType<Transform> (), t => t.name == "DeadParticle(Clone)");
		Scenes.Play (2.9f);
		Assert.Null (Object.FindObjectsOfType<GameoverPanelCommand> ().FirstOrDefault ());
		Scenes.Play (0.1f);
		Assert.NotNull (Object.FindObjectsOfType<GameoverPanelCommand> ().FirstOrDefault ());
	}

	/// <summary>
	/// The second OnHurt on the dead Wolf changes nothing: attack 6, HP 101/101 and 1 gold show a
	/// single reward. The Golem's attack and max HP are raised before the kill, and the test
	/// expects a bigger reward.
	/// </summary>
	[Fact]
	public void KillPaysOnceAndMakesThePlayerStronger ()
	{
		Game ();
		Monster wolf = One<Monster> ("Wolf");
		wolf.OnHurt (10);
		wolf.OnHurt (10);
		Assert.Equal ("6", Txt ("AtkTxt"));
		Assert.Equal ("101/101", Txt ("HPTxt"));
		Assert.Equal ("1G", Txt ("OwnGoldTxt"));
		Assert.Equal (0, wolf.HPEncry.Value);

		Game ();
		Monster golem = One<Monster> ("Golem");
		golem.attackEncry.Value = 100;
		golem.maxHPEncry.Value = 1000;
		golem.OnHurt (40);
		Assert.Equal ("11", Txt ("AtkTxt"));
		Assert.Equal ("130/130", Txt ("HPTxt"));
		Assert.Equal ("5G", Txt ("OwnGoldTxt"));
	}

	[Fact]
	public void GoldAndPetsComeFromTheSavedGame ()
	{
		Player player = Game ("ownGold=7\npet2=1");
		Assert.Equal ("7G", Txt ("OwnGoldTxt"));
		Assert.False (player.hero1.activeSelf);
		Assert.True (player.hero2.activeSelf);
		One<Monster> ("Wolf").OnHurt (10);
		// Rebuilding reads the saved game again: 7 saved gold plus the 1 from the Wolf gives 8G.
		Scenes.Build ("game");
		Scenes.Play (1 / 30f);
		Assert.Equal ("8G", Txt ("OwnGoldTxt"));
	}

	/// <summary>
	/// The Wolf reaches the player and deals its 2 attack between 4 and 4.5 s. It levels up between
	/// 5.5 and 6.5 s to 12 HP and scale 1.1.
	/// </summary>
	[Fact]
	public void MonsterChasesHitsGrowsAndIsKnockedBack ()
	{
		Player player = Game ();
		Monster wolf = One<Monster> ("Wolf");
		Assert.Equal ("Wolf Lv1", wolf.nameTxt.text);
		Assert.Equal ("(Normal)", wolf.rateTxt.text);
		Assert.Equal ("HP 10/10  Atk 2 Def 0", wolf.hpTxt.text);
		Assert.Equal (new Color (0, 0, 1), One<Monster> ("Golem").rateTxt.color);
		Scenes.Play (4);
		Assert.True (wolf.animation.IsPlaying ("walk"));
		Assert.Equal ("100/100", Txt ("HPTxt"));
		Scenes.Play (0.5f);
		Assert.Equal ("98/100", Txt ("HPTxt"));
		Scenes.Play (1);
		Assert.Equal ("Wolf Lv1", wolf.nameTxt.text);
		Scenes.Play (1);
		Assert.Equal ("Wolf Lv2", wolf.nameTxt.text);
		Assert.Equal ("HP 12/12  Atk 2 Def 0", wolf.hpTxt.text);
		Assert.Equal (1.1f, wolf.transform.localScale.x, 3);

		// Three hits leave the Wolf within 1 unit of where it stood; the fourth knocks it back
		// about 20 units along z. After the player dies, the Wolf stops moving.
		float z = wolf.transform.position.z;
		wolf.OnHurt (1);
		wolf.OnHurt (1);
		wolf.OnHurt (1);
		Scenes.Play (0.5f);
		Assert.InRange (wolf.transform.position.z, z - 1, z + 1);
		wolf.OnHurt (1);
		Scenes.Play (0.5f);
		Assert.InRange (wolf.transform.position.z, z + 19, z + 21);

		Kill (player);
		Vector3 at = wolf.transform.position;
		Scenes.Play (1);
		Assert.Equal (at, wolf.transform.position);
	}

	[Fact]
	public void HurtWebSendsIdleMonstersAfterThePlayer ()
	{
		Game ();
		Monster wolf = One<Monster> ("Wolf");
		wolf.agentStop ();
		Scenes.Click ("AtkClick1");
		Assert.False (wolf.GetComponent<NavMeshAgent> ().isStopped);
		Assert.True (wolf.animation.IsPlaying ("walk"));
	}

	/// <summary>
	/// dif is raised only while the scene is built and set back at once. The first Orc shows up
	/// between 2.4 and 2.6 s, with the "wave" sound. Once maxNum Orcs exist, labelled Lv1 and Lv2,
	/// the MonsterCreater is gone.
	/// </summary>
	[Fact]
	public void CreaterSpawnsStrongerMonstersThenGoes ()
	{
		GlobalClient.dif = 2;
		Game ();
		GlobalClient.dif = 1;
		MonsterCreater creater = One<MonsterCreater> ("MonsterCreater");
		creater.maxNum = 2;
		Scenes.Play (2.4f);
		Assert.DoesNotContain (Object.FindObjectsOfType<Monster> (), m => m.name == "Orc(Clone)");
		Scenes.Play (0.2f);
		Assert.Equal ("wave", creater.audio.clip.name);
		Scenes.Play (10.1f);
		Assert.Equal (new[] { "Orc(Clone) Lv1", "Orc(Clone) Lv2" }, Object.FindObjectsOfType<Monster> ().Where (m => m.name == "Orc(Clone)").Select (m => m.nameTxt.text));
		Assert.Empty (Object.FindObjectsOfType<MonsterCreater> ());
	}

	[Fact]
	public void UnlockedPetFightsAndDies ()
	{
		// pet1 unlocks hero1 with attack 1 and 5 HP, heading for the Wolf. Over the following 24 s
		// it takes damage and dies.
		Player player = Game ("pet1=1");
		Scenes.Play (1 / 30f);
		LittlePlayer pet = One<LittlePlayer> ("hero1");
		Assert.Single (Object.FindObjectsOfType<LittlePlayer> ());
		Assert.Equal (1, pet.attack);
		Assert.Equal (5, pet.maxHP);
		Assert.InRange (Vector3.Distance (One<Monster> ("Wolf").transform.position, pet.GetComponent<NavMeshAgent> ().destination), 0, 0.5f);
		Assert.True (pet.animation.IsPlaying ("walk"));

		Scenes.Play (4);
		Assert.True (pet.HPEncry.Value < 5);
		Scenes.Play (20);
		Assert.True (pet.IsDead ());
	}

	[Fact]
	public void PetTakesAtLeastOne ()
	{
		Player player = Game ();
		// At 10 player HP the pet gets 1 HP. With the default player the pet has 5, so a small
		// share is raised to a floor of 1.
		player.HPEncry.Value = player.maxHPEncry.Value = 10;
		GameObject hero = player.hero1;
		hero.SetActive (true);
		Scenes.Play (1 / 30f);
		Assert.Equal (1, hero.GetComponent<LittlePlayer> ().maxHP);
		Assert.Equal (1, hero.GetComponent<LittlePlayer> ().HPEncry.Value);
	}

	[Fact]
	public void HeroHitsMonstersInRangeEveryCooldown ()
	{
		// pet3 hits the Wolf at once, from 10 down to 5. The second hit lands between 0.73 and
		// 0.83 s later.
		Game ("pet3=1");
		Monster wolf = One<Monster> ("Wolf");
		Scenes.Play (1 / 30f);
		Assert.Equal (5, wolf.HPEncry.Value);
		Assert.Single (Object.FindObjectsOfType<Transform> (), t => t.name == "HeroParticle(Clone)");
		Scenes.Play (0.7f);
		Assert.Equal (5, wolf.HPEncry.Value);
		Scenes.Play (0.1f);
		Assert.True (wolf.IsDead ());
	}

	[Fact]
	public void TriggersTrackSeeAndStopMonsters ()
	{
		// dif 100 makes an Orc spawn within 0.1 s. The Orc is disabled and stopped so that only
		// the sight triggers act, and placing the player 6 units behind it should set off "roar"
		// and "alarm" and restart its agent.
		GlobalClient.dif = 100;
		Player player = Game ();
		GlobalClient.dif = 1;
		Scenes.Play (0.1f);
		Monster orc = One<Monster> ("Orc(Clone)");
		orc.enabled = false;
		orc.agentStop ();
		player.transform.position = orc.transform.position + new Vector3 (0, 0, -6);
		Scenes.Play (1 / 30f);
		Assert.Equal ("roar", One<SeeControl> ("Sight").audio.clip.name);
		Assert.Equal ("alarm", One<PlayerSeeControl> ("PlayerSeeControl").audio.clip.name);
		Scenes.Play (1 / 30f);
		Assert.False (orc.GetComponent<NavMeshAgent> ().isStopped);

		Monster golem = One<Monster> ("Golem");
		golem.enabled = false;
		player.transform.position = golem.transform.position;
		Scenes.Play (1 / 30f);
		// The private list is read once, so the later DoesNotContain check relies on Player
		// changing this same list rather than replacing it.
		List<GameObject> inReach = (List<GameObject>)typeof (Player).GetField ("monsterTagList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (player);
		Assert.Contains (golem.gameObject, inReach);
		golem.GetComponent<NavMeshAgent> ().SetDestination (Vector3.zero);
		// Moving the player far away should drop the Golem from reach and stop both monster
		// agents.
		player.transform.position = new Vector3 (0, 0, -200);
		Scenes.Play (1 / 30f);
		Assert.DoesNotContain (golem.gameObject, inReach);
		Assert.True (orc.GetComponent<NavMeshAgent> ().isStopped);
		Assert.True (golem.GetComponent<NavMeshAgent> ().isStopped);
	}

	[Fact]
	public void AnimationControllersFollowTheState ()
	{
		// The controllers follow movement: the Wolf and hero2 walk, the Orc's Animator reads walk
		// 1 and clawAttack -1, and the Golem plays no clip. The Card moved 3 units from the player
		// leaves its particle at the origin.
		GlobalClient.dif = 100;
		Player player = Game ("pet2=1");
		GlobalClient.dif = 1;
		Scenes.Play (0.5f);
		Assert.True (One<Monster> ("Wolf").animation.IsPlaying ("walk"));
		Assert.True (player.hero2.animation.IsPlaying ("walk"));
		Animator animator = One<Animator> ("Orc(Clone)");
		Assert.Equal (1, animator.GetFloat ("walk"));
		Assert.Equal (-1, animator.GetFloat ("clawAttack"));
		Animation golem = One<Monster> ("Golem").animation;
		Assert.False (golem.Cast<AnimationState> ().Any (s => golem.IsPlaying (s.name)));

		Monster card = One<Monster> ("Card");
		card.transform.position = new Vector3 (0, 0, -3);
		Scenes.Play (0.3f);
		Assert.Equal (Vector3.zero, One<Transform> ("CardParticle(Clone)").position);
	}

	[Fact]
	public void VillagerTalksNowAndThen ()
	{
		// The talk canvas turns on between 4.9 and 5.1 s, shows one of its chats, and is off again
		// 5 s later.
		Game ();
		RandomTalk talk = One<RandomTalk> ("Villager");
		Scenes.Play (4.9f);
		Assert.False (talk.canvas.activeSelf);
		Scenes.Play (0.2f);
		Assert.True (talk.canvas.activeSelf);
		Assert.Contains (talk.chatTxt.text, talk.chats);
		Scenes.Play (5);
		Assert.False (talk.canvas.activeSelf);
	}

	[Fact]
	public void PropTurnsBackAndForth ()
	{
		// RotateBy with pingPong runs the turn forward and then back, so the angle rises from 15 s
		// to 30 s and comes back near the 15 s value by 45 s.
		Game ();
		Transform windmill = One<Transform> ("Windmill");
		Scenes.Play (15);
		float quarter = windmill.rotation.eulerAngles.y;
		Scenes.Play (15);
		Assert.True (windmill.rotation.eulerAngles.y > quarter);
		Scenes.Play (15);
		Assert.InRange (windmill.rotation.eulerAngles.y, quarter - 100, quarter + 100);
	}
}
