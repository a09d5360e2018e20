/*
 * Builds by hand, in code, the objects that each scene index would otherwise load with, so the
 * game's scripts find their fields already filled in. Build chooses a layout by index: the three
 * level indexes share Level, index 5 gets a settings menu, and the other indexes get the menu with
 * coins and a loading screen. Level creates the player, camera, weapons, sounds, interface and
 * enemies, and links them to each other through public fields. Small helpers make a named object
 * (Obj), add a component (Add), or create a sprite or clip that carries only a name and a length.
 * Prefabs are built like live objects and then passed to Host.KeepOut.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects as the scene would hold them, by the build indexes the scripts load: 0 main menu,
/// 1 map, 5 settings, 2 to 4 the three levels (one layout).
/// </summary>
public static class Scenes {

	public static void Install () {
		// Stores Build in Host.buildScene, so Host can ask this class for the objects that belong
		// to a build index.
		Host.buildScene = Build;
	}

	/// <summary>
	/// Any index other than 2 to 5 gets the menu layout, so 0 and an unknown index such as 7 both
	/// get coins and the loading picture; only index 1 adds the map sprites.
	/// </summary>
	public static void Build (int buildIndex) {
		if (buildIndex >= 2 && buildIndex <= 4) {
			Level ();
			return;
		}
		GameObject ui = Obj ("Canvas");
		Menu menu = Add<Menu> ("Menu", ui);
		if (buildIndex == 5) {
			menu._SliderAim = Add<Slider> ("AimSlider", ui);
			return;
		}
		menu.textCoins = Add<Text> ("Coins", ui);
		menu.FonLoad = Picture ("Loading", ui, Art ("loading"));
		// The loading picture starts hidden and the menu turns it on when needed.
		menu.FonLoad.enabled = false;
		if (buildIndex == 1) {
			menu.SpriteMap1 = Art ("map 1 open");
			menu.SpriteFonMap0 = Art ("background 0");
			menu.SpriteFonMap1 = Art ("background 1");
			menu.SpriteFonMap2 = Art ("background 2");
			// The map image starts with the locked sprite; the open sprite is kept apart, on
			// SpriteMap1.
			menu.MapOpen1 = Picture ("Map1", ui, Art ("map 1 locked"));
			menu.FonMap = Picture ("MapBackground", ui, menu.SpriteFonMap0);
		}
	}

	static void Level () {
		GameObject ui = Obj ("Canvas");
		// Only the level canvas gets a Canvas component, because the enemy icon at 174 needs one
		// to draw into.
		Canvas canvas = ui.AddComponent<Canvas> ();

		// The "Player" tag must match ec.TagPlayer, set at 202, for enemies to recognise the
		// player.
		GameObject player = Obj ("Player", null, Vector3.zero, "Player");
		PlayerController pc = player.AddComponent<PlayerController> ();
		pc._SphereCollider = player.AddComponent<SphereCollider> ();
		// A centre raised by 1 with radius 0.8 makes the collider reach from 0.2 to 1.8 above the
		// player's feet.
		pc._SphereCollider.center = new Vector3 (0, 1, 0);
		pc._SphereCollider.radius = 0.8f;
		player.AddComponent<Rigidbody> ();
		pc.SpeedMove = 0.1f;
		pc.JumpForce = 300;
		pc.ForceShiriken = 750;
		// These four strings match the tags that Part gives to enemy body parts and that Tagged
		// writes onto hit scripts.
		pc.TagHips = "Hips";
		pc.TagFoot = "Foot";
		pc.TagSpine = "Spine";
		pc.TagHead = "Head";

		// The camera sits at eye height 1.6 on the player and is tagged MainCamera; the icon
		// test's 1.6 comes from this height.
		Camera camera = Add<Camera> ("Camera", player, new Vector3 (0, 1.6f, 0), "MainCamera");
		GameObject cam = camera.gameObject;
		pc._MainCamera = cam;
		// RayOrigin is a child of the camera, so it turns with the view.
		pc.RayObject = Obj ("RayOrigin", cam);
		SimpleSmoothMouseLook look = cam.AddComponent<SimpleSmoothMouseLook> ();
		look.characterBody = player;
		look._PlayerController = pc;
		look.X = true;
		look.Y = true;
		pc._SimpleSmoothMouseLook = look;

		// Weapons, held before the camera.
		pc.AnimationPistol = Weapon ("Pistol", cam);
		// The pistol model is the only weapon left active by the loop at 114.
		pc.Gun = pc.AnimationPistol.gameObject;
		pc.AnimatorPistol = pc.Gun.AddComponent<Animator> ();
		pc.MusFlashPist1 = Flash ("PistolFlash1", pc.Gun);
		pc.MusFlashPist2 = Flash ("PistolFlash2", pc.Gun);
		pc.AnimPistol = Clip<AnimationClip> ("pistol fire", 0.3f);
		pc.AnimPostolAimOn = Clip<AnimationClip> ("pistol aim on", 0.25f);
		pc.AnimPostolAimOff = Clip<AnimationClip> ("pistol aim off", 0.25f);

		pc.AnimationM16 = Weapon ("M16", cam);
		pc.M16 = pc.AnimationM16.gameObject;
		pc.MusFlashM161 = Flash ("M16Flash1", pc.M16);
		pc.MusFlashM162 = Flash ("M16Flash2", pc.M16);
		pc.Anim16 = Clip<AnimationClip> ("m16 fire", 0.3f);
		pc.Anim16AnimOn = Clip<AnimationClip> ("m16 aim on", 0.25f);
		pc.Anim16AimOff = Clip<AnimationClip> ("m16 aim off", 0.25f);

		// The shotgun sits under an extra ShotgunHands object, so it has two Animation components,
		// the parent's and the model's, which are stored separately.
		pc.AnimationDropParent = Obj ("ShotgunHands", cam).AddComponent<Animation> ();
		pc.AnimationDrob = Weapon ("Shotgun", pc.AnimationDropParent.gameObject);
		pc.ShotGun = pc.AnimationDrob.gameObject;
		pc.AnimDrob = Clip<AnimationClip> ("shotgun fire", 0.8f);
		pc.AnimDrobAimOn = Clip<AnimationClip> ("shotgun aim on", 0.25f);
		pc.AnimDrobAimOff = Clip<AnimationClip> ("shotgun aim off", 0.25f);

		pc.AnimationCatana = Weapon ("Katana", cam);
		pc.Catana = pc.AnimationCatana.gameObject;
		pc.animCatana = Clip<AnimationClip> ("katana swing", 0.5f);
		// The blade sits offset inside the katana model, and Tagged fills in its body-part tag
		// fields by reflection. Its trigger sphere has radius 0.6.
		Katana blade = Tagged (Add<Katana> ("Blade", pc.Catana, new Vector3 (-0.3f, 0.3f, 0.5f)));
		blade._AnimationCat = pc.AnimationCatana;
		blade.kat = 1;
		Sphere (blade.gameObject, 0.6f, true);

		Animation bowAnimation = Weapon ("Bow", cam);
		pc.Bow = bowAnimation.gameObject;
		// The bow's own script holds its animation, sound, spawn point and camera. Its force of
		// 750 equals ForceShiriken.
		pc._Bow = pc.Bow.AddComponent<Bow> ();
		pc._Bow.AnimationBow = bowAnimation;
		pc._Bow.animBow = Clip<AnimationClip> ("bow draw", 1);
		pc._Bow.SpawnBow = Obj ("ArrowSpawn", pc.Bow);
		pc._Bow._AudioSource = pc.Bow.AddComponent<AudioSource> ();
		pc._Bow.clip = Clip<AudioClip> ("bow", 0.5f);
		pc._Bow._Camera = cam;
		pc._Bow.ForceAddStrel = 750;
		// Arrows are kinematic, while shurikens and darts, made at 133, are not. None of the three
		// uses gravity.
		pc._Bow.PrefabBow = Projectile<Strela> ("Arrow", true);

		foreach (GameObject model in new[] { pc.M16, pc.ShotGun, pc.Catana, pc.Bow })
			model.SetActive (false);

		// Sounds.
		pc.AudioSourcePistol = player.AddComponent<AudioSource> ();
		pc.AudioSourceShirik = player.AddComponent<AudioSource> ();
		pc.AudioSourceCatana = player.AddComponent<AudioSource> ();
		pc.AudioSourceM16 = player.AddComponent<AudioSource> ();
		pc.AudioSourceDrob = player.AddComponent<AudioSource> ();
		pc.AudioSourcePlayer = player.AddComponent<AudioSource> ();
		pc.clipShootPistol = Clip<AudioClip> ("pistol shot", 0.4f);
		pc.clipShirik = Clip<AudioClip> ("throw", 0.3f);
		pc.clipCatana = Clip<AudioClip> ("katana", 0.5f);
		pc.clipM16 = Clip<AudioClip> ("m16 shot", 0.1f);
		pc.clipDrob = Clip<AudioClip> ("shotgun shot", 0.6f);
		pc.clipWalk = Clip<AudioClip> ("walk steps", 0.6f);
		pc.Run = Clip<AudioClip> ("run steps", 0.4f);

		// Prefabs.
		pc.ShirikenPrefab = Projectile<Shiriken> ("Shuriken", false);
		pc.DartPrefab = Projectile<Shiriken> ("Dart", false);
		pc.BloodPrefab = Obj ("Blood");
		pc.BloodPrefab.AddComponent<MeshRenderer> ();
		pc.BloodPrefab.AddComponent<DestroyBlood> ().timeDest = 1;
		// Every prefab built here (blood, projectiles, the enemy prefab) is passed to
		// Host.KeepOut.
		Host.KeepOut (pc.BloodPrefab);

		// The UI.
		pc.TextHP = Add<Text> ("HP", ui);
		Kills kills = Add<Kills> ("Kills", ui);
		pc._Kills = kills;
		// The Text sits on the same object as Kills, and that object is handed to every enemy as
		// textKils at 201.
		Text killsText = kills.gameObject.AddComponent<Text> ();
		pc.TextHeadShot = Add<Text> ("HeadShot", ui);
		pc.TextHeadShot.text = "HEADSHOT";
		pc.TextHeadShot.gameObject.AddComponent<Animation> ();
		pc.TextStels = Add<Text> ("StealthKill", ui);
		pc.TextStels.text = "STEALTH KILL";
		pc.TextStels.gameObject.AddComponent<Animation> ();
		pc.clipHeadShot = Clip<AnimationClip> ("notice", 1.5f);
		pc.ImageJoyLeft = Picture ("Joystick", ui, Art ("joystick"));
		// The knob is a child of the joystick base image.
		pc.ImageJoyRight = Picture ("JoystickKnob", pc.ImageJoyLeft.gameObject, Art ("knob"));
		pc.ImageGuns = Picture ("WeaponPanel", ui, Art ("weapons")).gameObject;
		pc.spriteStels1 = Art ("stealth off");
		pc.spriteStels2 = Art ("stealth on");
		pc.StelsImage = Picture ("Stealth", ui, pc.spriteStels1);
		pc.Target = Picture ("Sight", ui, Art ("sight")).gameObject;
		pc.MenuVin = Picture ("Results", ui, Art ("results")).gameObject;
		pc.textRsult = Add<Text> ("ResultText", pc.MenuVin);
		pc.DeadBlood = Picture ("BloodScreen", ui, Art ("blood")).gameObject.AddComponent<Animation> ();
		pc.deadbloodAnim = Clip<AnimationClip> ("blood", 2);
		PauseMenu pause = Add<PauseMenu> ("PauseMenu", ui);
		pause.Menu = Picture ("PausePanel", ui, Art ("pause")).gameObject;
		pause.FonLoad = Picture ("Loading", ui, Art ("loading")).gameObject;
		pause._PlayerController = pc;
		// These panels start hidden and the scripts show them when needed.
		foreach (GameObject hidden in new[] { pc.ImageGuns, pc.Target, pc.MenuVin, pc.DeadBlood.gameObject, pause.Menu, pause.FonLoad })
			hidden.SetActive (false);

		// Enemies, the spawner and its prefab, and a pit that kills.
		GameObject first = Enemy ("Enemy1", new Vector3 (0, 0, 15), killsText);
		Enemy ("Enemy2", new Vector3 (10, 0, 33), killsText);
		bl_OnScreenIcon icon = first.AddComponent<bl_OnScreenIcon> ();
		icon.m_canvas = canvas;
		// The tests subtract 16, half of this 32-pixel size, to get the drawn corner from the
		// enemy's screen point.
		icon.m_icon = new Texture2D (32, 32) { name = "enemy icon" };
		icon.m_image = Picture ("EnemyIcon", ui, Art ("enemy icon"));
		icon.m_image.enabled = false;

		Spawns spawns = Add<Spawns> ("Spawner");
		spawns.Player = player;
		// The spawner's prefab comes from the same Enemy helper, built at the origin.
		spawns.EnemyPrefab = Enemy ("Enemy", Vector3.zero, killsText);
		Host.KeepOut (spawns.EnemyPrefab);
		spawns.objectSpawn1 = Obj ("SpawnPoint1", null, new Vector3 (-20, 0, 40));
		spawns.objectSpawn2 = Obj ("SpawnPoint2", null, new Vector3 (0, 0, 45));
		spawns.objectSpawn3 = Obj ("SpawnPoint3", null, new Vector3 (20, 0, 40));

		// The pit is a trigger of radius 3 at z -20 with the "Death" tag.
		Sphere (Obj ("Pit", null, new Vector3 (0, 0, -20), "Death"), 3, true);
	}

	static GameObject Enemy (string name, Vector3 position, Text kills) {
		GameObject enemy = Obj (name, null, position, "Enemy");
		// A 180-degree yaw turns the enemy toward -Z, where the player starts at the origin.
		enemy.transform.rotation = Quaternion.Euler (0, 180, 0);
		EnemyController ec = enemy.AddComponent<EnemyController> ();
		// A trigger sphere of radius 10 around each enemy.
		Sphere (enemy, 10, true);
		ec._NavMeshAgent = enemy.AddComponent<NavMeshAgent> ();
		ec._AnimatorEnemy = enemy.AddComponent<Animator> ();
		ec.AudioSourcePistol = enemy.AddComponent<AudioSource> ();
		ec.clipShootPistol = Clip<AudioClip> ("enemy shot", 0.3f);
		ec.RayEnemy = Obj ("EnemyRay", enemy, new Vector3 (0, 1.7f, 0));
		ec.TolkNap = Obj ("PushDirection", enemy);
		ec.textKils = kills.gameObject;
		ec.TagPlayer = "Player";
		ec.DistMin = 5;
		ec.DistMax = 10;
		ec.TimeFire = 1;
		ec.SpeedForce = 300;
		// The parts are stacked by height: foot at 0.4, hips at 0.95, spine at 1.3, head at 1.7.
		ec.RigidbodyParts = new[] { Part (ec, "Hips", 0.95f, 0.2f), Part (ec, "Spine", 1.3f, 0.25f), Part (ec, "Head", 1.7f, 0.15f), Part (ec, "Foot", 0.4f, 0.2f) };
		return enemy;
	}

	static Rigidbody Part (EnemyController ec, string tag, float height, float radius) {
		// Each part's name and tag are the same string. Its sphere is solid, not a trigger, so
		// hits can strike it.
		GameObject part = Obj (tag, ec.gameObject, new Vector3 (0, height, 0), tag);
		Sphere (part, radius, false);
		// PosredEnemyContrl points back to the enemy, and the Rigidbody is returned into
		// RigidbodyParts.
		part.AddComponent<PosredEnemyContrl> ()._EnemyController = ec;
		return part.AddComponent<Rigidbody> ();
	}

	// A thrown or shot projectile prefab carrying its hit script.
	static GameObject Projectile<T> (string name, bool kinematic) where T : Component, new() {
		GameObject shot = Obj (name);
		shot.AddComponent<MeshRenderer> ();
		// T is added before Tagged runs, so the reflection sets its fields. A projectile radius of
		// 0.1 is used as a trigger.
		Tagged (shot.AddComponent<T> ());
		Sphere (shot, 0.1f, true);
		Rigidbody body = shot.AddComponent<Rigidbody> ();
		body.useGravity = false;
		body.isKinematic = kinematic;
		Host.KeepOut (shot);
		return shot;
	}

	// The body-part tags on a hit script.
	static T Tagged<T> (T script) where T : Component {
		// T must have public fields named TagHips, TagFoot, TagSpine and TagHead. If one is
		// missing, GetField returns null and SetValue throws a NullReferenceException.
		foreach (string part in new[] { "Hips", "Foot", "Spine", "Head" })
			script.GetType ().GetField ("Tag" + part).SetValue (script, part);
		return script;
	}

	// A weapon's model held before the camera, with its animation.
	static Animation Weapon (string name, GameObject parent) {
		// The offset (0.3, -0.3, 0.5) puts the weapon right of, below and ahead of its parent.
		GameObject model = Obj (name, parent, new Vector3 (0.3f, -0.3f, 0.5f));
		model.AddComponent<MeshRenderer> ();
		return model.AddComponent<Animation> ();
	}

	static MeshRenderer Flash (string name, GameObject weapon) {
		// The flash sits 0.3 ahead of the weapon and starts hidden. MuzzleFlash is given 0.05 as
		// timeDisable.
		MeshRenderer flash = Obj (name, weapon, new Vector3 (0, 0, 0.3f)).AddComponent<MeshRenderer> ();
		flash.enabled = false;
		flash.gameObject.AddComponent<MuzzleFlash> ().timeDisable = 0.05f;
		return flash;
	}

	static SphereCollider Sphere (GameObject go, float radius, bool trigger) {
		SphereCollider sphere = go.AddComponent<SphereCollider> ();
		sphere.radius = radius;
		sphere.isTrigger = trigger;
		return sphere;
	}

	static GameObject Obj (string name, GameObject parent = null, Vector3 position = default, string tag = "Untagged") {
		GameObject go = new GameObject (name) { tag = tag };
		// SetParent keeps the world pose, so the local position and rotation are set after it to
		// place the child relative to its parent.
		if (parent != null)
			go.transform.SetParent (parent.transform);
		go.transform.localPosition = position;
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	static T Add<T> (string name, GameObject parent = null, Vector3 position = default, string tag = "Untagged") where T : Component, new() {
		return Obj (name, parent, position, tag).AddComponent<T> ();
	}

	static Image Picture (string name, GameObject parent, Sprite sprite) {
		Image image = Add<Image> (name, parent);
		image.sprite = sprite;
		return image;
	}

	/// <summary>
	/// Sprites and clips created here carry only a name, plus a length for clips.
	/// </summary>
	static Sprite Art (string name) {
		return new Sprite { name = name };
	}

	/// <summary>
	/// The Clip base lets one helper make both AnimationClip and AudioClip.
	/// </summary>
	static T Clip<T> (string name, float length) where T : Clip, new() {
		return new T { name = name, length = length };
	}
}
