/*
 * Exercises PlayerController weapons in scene 2, with the Spawns component on Spawner turned off.
 * Tests aim the main camera at a named body part, fire, and advance time with Host.Frame or Wait.
 * They then check enemy HP, which starts at 100, along with GoNavMesh, effects, sounds and spawned
 * clones. EnableGuns picks the weapon slot: 5 for the M16, 1 for the shuriken, 4 for the dart, 2
 * for the katana and 3 for the bow.
 */
using UnityEngine;
using Xunit;

public class WeaponTests : SceneTest {

	/// <summary>
	/// xUnit builds a new instance per test, so every test starts from a freshly opened scene.
	/// </summary>
	public WeaponTests () {
		Open (2);
		Find<Spawns> ("Spawner").enabled = false;
	}

	[Fact]
	public void PistolShotHitsOncePerAnimationWithFlashesSoundAndBlood () {
		PlayerController pc = Player;
		GameObject hips = Part (Host.Find ("Enemy1"), "Hips");
		AimAt (hips);
		pc.ShotFire ();
		// The second call falls inside the shot animation, so only one 30-point hit lands: 100 →
		// 70.
		pc.ShotFire ();
		EnemyController enemy = Find<EnemyController> ("Enemy1");
		Assert.Equal (70, enemy.HP);
		Assert.True (pc.MusFlashPist1.enabled && pc.MusFlashPist2.enabled && pc.AudioSourcePistol.isPlaying);
		Assert.True (pc._SphereCollider.enabled);
		Assert.Equal (1, enemy.GoNavMesh);
		Assert.Same (pc.gameObject, enemy.ObjectPlayer);
		// TolkNap is parented to the hit bone, placed within 0.25 of it, and faces back along the
		// shot (forward z below -0.9).
		Assert.Same (hips.transform, enemy.TolkNap.transform.parent);
		Assert.True (Vector3.Distance (enemy.TolkNap.transform.position, hips.transform.position) < 0.25f);
		Assert.True (enemy.TolkNap.transform.forward.z < -0.9f);
		Host.Frame (FrameTime);
		Assert.NotNull (Host.Find ("Blood(Clone)"));
		// After 0.1 s the muzzle flashes are off; one more second removes the blood clone.
		Wait (0.1f);
		Assert.False (pc.MusFlashPist1.enabled || pc.MusFlashPist2.enabled);
		Wait (1);
		Assert.Null (Host.Find ("Blood(Clone)"));
		// Once the animation is over a new shot hits again: 70 → 40.
		AimAt (hips);
		pc.ShotFire ();
		Assert.Equal (40, enemy.HP);
	}

	[Fact]
	public void DamageDependsOnPartWeaponAndDistance () {
		// Rows are slot, enemy, part, damage and whether stealth is toggled; expected HP is 100
		// minus damage, so Enemy2 taking 130 ends at -30.
		foreach ((int gun, string enemy, string part, int damage, bool stealth) in new[] {
			(0, "Enemy1", "Foot", 30, false), (0, "Enemy1", "Spine", 40, false), (0, "Enemy1", "Head", 100, false),
			(5, "Enemy1", "Hips", 10, false), (5, "Enemy1", "Spine", 15, false), (7, "Enemy1", "Foot", 80, false),
			(7, "Enemy1", "Head", 100, true), (0, "Enemy2", "Hips", 130, true), (7, "Enemy2", "Head", 100, false) }) {
			// Reopening per row resets HP, weapon and stealth state, since all rows share one test
			// instance.
			Open (2);
			PlayerController pc = Player;
			pc.EnableGuns (gun);
			if (stealth)
				pc.ButStels ();
			AimAt (Part (Host.Find (enemy), part));
			pc.ShotFire ();
			Host.Frame (FrameTime);
			pc.ShotFireStop ();
			Assert.Equal (100 - damage, Find<EnemyController> (enemy).HP);
			// A head hit plays the headshot text only without stealth, and stealth plays its own
			// text. Only non-head hits on Enemy1 set GoNavMesh to 1.
			Assert.Equal (part == "Head" && !stealth, pc.TextHeadShot.GetComponent<Animation> ().isPlaying);
			Assert.Equal (stealth, pc.TextStels.GetComponent<Animation> ().isPlaying);
			Assert.Equal (enemy == "Enemy1" && part != "Head" ? 1 : 0, Find<EnemyController> (enemy).GoNavMesh);
		}
	}

	[Fact]
	public void M16FiresWhileHeldUntilStoppedOrChanged () {
		PlayerController pc = Player;
		EnemyController enemy = Find<EnemyController> ("Enemy2");
		// The raised HP keeps repeated 115-point hits from killing, so each hit can be counted.
		enemy.HP = 10000;
		pc.EnableGuns (5);
		AimAt (Part (Host.Find ("Enemy2"), "Spine"));
		pc.ShotFire ();
		Host.Frame (FrameTime);
		Assert.Equal (10000 - 115, enemy.HP);
		// While fire is held, a second hit lands 0.15 s later.
		Wait (0.15f);
		Assert.Equal (10000 - 2 * 115, enemy.HP);
		pc.ShotFireStop ();
		Wait (1);
		Assert.Equal (10000 - 2 * 115, enemy.HP);
		// Calling EnableGuns during fire also ends the automatic shots, since no further damage
		// follows.
		pc.ShotFire ();
		pc.EnableGuns (5);
		Wait (1);
		Assert.Equal (10000 - 2 * 115, enemy.HP);
	}

	[Fact]
	public void ShurikenFliesToThePartAndIsGoneOrExpiresAfterFiveSeconds () {
		PlayerController pc = Player;
		pc.EnableGuns (1);
		AimAt (Part (Host.Find ("Enemy1"), "Hips"));
		pc.ShotFire ();
		Assert.True (pc.AudioSourceShirik.isPlaying);
		Wait (1.5f);
		Assert.Equal (60, Find<EnemyController> ("Enemy1").HP);
		Assert.Equal (1, Find<EnemyController> ("Enemy1").GoNavMesh);
		Assert.Null (Host.Find ("Shuriken(Clone)"));
		// Pitching the camera up to -60 makes the next shuriken miss, so its clone lasts until
		// just past five seconds.
		Camera.main.transform.rotation = Quaternion.Euler (-60, 0, 0);
		pc.ShotFire ();
		Wait (4.9f);
		Assert.NotNull (Host.Find ("Shuriken(Clone)"));
		Wait (0.2f);
		Assert.Null (Host.Find ("Shuriken(Clone)"));
	}

	[Fact]
	public void DartFliesAlongTheRayOriginAndHitsLikeItsScript () {
		PlayerController pc = Player;
		pc.EnableGuns (4);
		AimAt (Part (Host.Find ("Enemy1"), "Spine"));
		pc.ShotFire ();
		Wait (1.5f);
		// A spine hit takes the dart's 45 (100 → 55), and the clone is gone after the hit.
		Assert.Equal (55, Find<EnemyController> ("Enemy1").HP);
		Assert.Null (Host.Find ("Dart(Clone)"));
	}

	[Fact]
	public void KatanaSwingsOncePerAnimationAndItsBladeTakesAHundredPerPart () {
		PlayerController pc = Player;
		pc.EnableGuns (2);
		pc.ShotFire ();
		Assert.True (pc.AnimationCatana.isPlaying && pc.AudioSourceCatana.isPlaying);
		Wait (0.3f);
		// Stopping the sound by hand shows that a second call during the swing does not restart
		// it.
		pc.AudioSourceCatana.Stop ();
		pc.ShotFire ();
		Assert.False (pc.AudioSourceCatana.isPlaying);
		// At z 14 the blade reaches Enemy1, and three parts at 100 each give 100 - 300 = -200.
		pc.transform.position = new Vector3 (0, 0, 14);
		Host.Frame (FrameTime);
		Assert.Equal (100 - 300, Find<EnemyController> ("Enemy1").HP);
		Assert.True (pc.TextHeadShot.GetComponent<Animation> ().isPlaying);
		Assert.NotNull (Host.Find ("Blade"));
		// With kat set to 0 and the player moved away, the Blade object is removed within two
		// frames.
		Host.Find ("Blade").GetComponent<Katana> ().kat = 0;
		pc.transform.position = new Vector3 (10, 0, 32);
		Wait (2 * FrameTime);
		Assert.Null (Host.Find ("Blade"));
	}

	[Fact]
	public void BowLaunchesTheHeldArrowAndHoldsANewOneAfterTheDraw () {
		PlayerController pc = Player;
		pc.EnableGuns (3);
		// One frame lets the bow hold an arrow under SpawnBow.
		Host.Frame (FrameTime);
		GameObject arrow = pc._Bow.FireStrelObject;
		Assert.Same (pc._Bow.SpawnBow.transform, arrow.transform.parent);
		AimAt (Part (Host.Find ("Enemy1"), "Foot"));
		pc.ShotFire ();
		Assert.Null (arrow.transform.parent);
		Assert.True (pc._Bow.AnimationBow.isPlaying && pc._Bow._AudioSource.isPlaying);
		// At 0.9 s no arrow is held and by 1.1 s a new one is. The launched arrow has hit the foot
		// (100 → 60) and been destroyed, which Unity's == null reports.
		Wait (0.9f);
		Assert.Null (pc._Bow.FireStrelObject);
		Wait (0.2f);
		Assert.NotNull (pc._Bow.FireStrelObject);
		Assert.Equal (60, Find<EnemyController> ("Enemy1").HP);
		Assert.Equal (1, Find<EnemyController> ("Enemy1").GoNavMesh);
		Assert.True (arrow == null);
	}

	[Fact]
	public void RaisedSightLocksOntoALivingEnemyUntilATouchTheSightOrDeathLetsGo () {
		PlayerController pc = Player;
		Transform body = pc.transform, camera = Camera.main.transform;
		GameObject spine = Part (Host.Find ("Enemy2"), "Spine");
		// The yaw toward the spine is taken before locking, because the body should turn to it
		// while the camera's local yaw returns to 0.
		float yaw = Quaternion.LookRotation (spine.transform.position - camera.position).eulerAngles.y;
		AimAt (spine);
		pc.AimNavod ();
		Wait (0.3f);
		Assert.Equal (1, pc.AutoNavodka);
		Assert.Equal (yaw, body.eulerAngles.y, 1);
		Assert.Equal (0, body.eulerAngles.x, 1);
		Assert.Equal (0, camera.localRotation.eulerAngles.y, 1);

		// A touch that begins sets AutoNavodka to 2, and turning the camera off the target then
		// drops it to 0.
		Input.touches.Add (new Touch { phase = TouchPhase.Began, position = new Vector2 (100, 100) });
		Host.Frame (FrameTime);
		Input.touches.Clear ();
		Assert.Equal (2, pc.AutoNavodka);
		camera.rotation = Quaternion.Euler (-30, 0, 0);
		Host.Frame (FrameTime);
		Assert.Equal (0, pc.AutoNavodka);

		// Aiming back re-locks within one frame, and another AimNavod call releases it.
		AimAt (spine);
		Host.Frame (FrameTime);
		Assert.Equal (1, pc.AutoNavodka);
		pc.AimNavod ();
		Host.Frame (FrameTime);
		Assert.Equal (0, pc.AutoNavodka);

		Wait (0.3f);
		pc.AimNavod ();
		Wait (0.3f);
		Assert.Equal (1, pc.AutoNavodka);
		// Setting the target's HP to 0 releases the lock, and a further frame keeps it released.
		Find<EnemyController> ("Enemy2").HP = 0;
		Host.Frame (FrameTime);
		Assert.Equal (0, pc.AutoNavodka);
		Host.Frame (FrameTime);
		Assert.Equal (0, pc.AutoNavodka);
	}
}
