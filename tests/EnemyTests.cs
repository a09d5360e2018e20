/*
 * Opens level index 2 with the spawner off and checks how its enemies notice the player, hunt,
 * shoot, die, respawn and show an on-screen icon. The tests advance time through Wait and
 * Host.Frame and look objects up with Find and Part. They then assert on EnemyController's fields,
 * the player's HP and the icon's rectangles. Random.InitState fixes the seed where shots or spawn
 * choices depend on chance.
 */
using Math = System.Math;
using MathF = System.MathF;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : SceneTest {

	public EnemyTests () {
		Open (2);
		// With the spawner off, only Enemy1 and Enemy2 from Scenes act; the spawner test turns it
		// back on.
		Find<Spawns> ("Spawner").enabled = false;
	}

	/// <summary>
	/// Looked up again on every use.
	/// </summary>
	static EnemyController First => Find<EnemyController> ("Enemy1");

	[Fact]
	public void EnteringPlayerIsNoticedAtOnceButWhenSneakingOnlyInTheEnemysSight () {
		PlayerController pc = Player;
		pc.ButStels ();
		GameObject wall = new GameObject ("Wall");
		wall.transform.position = new Vector3 (0, 1.7f, 12);
		wall.AddComponent<SphereCollider> ();
		// At (6, 0, 10) the player is about 7.8 from Enemy1 at (0, 0, 15), inside its radius-10
		// trigger. Because the player is sneaking and a wall stands before the enemy, GoNavMesh
		// stays 0.
		pc.transform.position = new Vector3 (6, 0, 10);
		Wait (0.5f);
		Assert.Equal (0, First.GoNavMesh);
		wall.SetActive (false);
		// With the wall hidden, (0, 0, 8) lies straight before Enemy1, which faces -Z, so one
		// frame is enough for it to notice.
		pc.transform.position = new Vector3 (0, 0, 8);
		Host.Frame (FrameTime);
		Assert.Equal (1, First.GoNavMesh);
		Assert.Same (pc.gameObject, First.ObjectPlayer);
		Assert.Same (Camera.main.gameObject, First.ObjectCamera);
		pc.ButStels ();
		// With stealth off, this point is about 7.2 from Enemy2, so Enemy2 notices the player
		// within a frame.
		pc.transform.position = new Vector3 (14, 0, 27);
		Host.Frame (FrameTime);
		Assert.Equal (1, Find<EnemyController> ("Enemy2").GoNavMesh);
	}

	[Fact]
	public void HuntingEnemyWalksThenStandsFacingThePlayerAndHitsOneShotInThree () {
		Random.InitState (7);
		PlayerController pc = Player;
		EnemyController enemy = First;
		pc.transform.position = new Vector3 (3, 0, 4.9f);
		Wait (2 * FrameTime);
		Assert.Equal (1, enemy.Walk);
		Wait (3);
		Assert.Equal (0, enemy.Walk);
		Assert.Equal (1, enemy._AnimatorEnemy.GetInteger ("Fire"));
		Assert.True (Vector3.Distance (pc.transform.position, enemy.transform.position) < enemy.DistanceStop);
		// The player's offset from the enemy's start is x 3 and z 4.9 - 15 = -10.1, giving a yaw
		// of about 163.5 degrees, within 1.
		Assert.Equal (Math.Atan2 (3, -10.1) * 180 / Math.PI, enemy.transform.eulerAngles.y, 1);
		Assert.Equal (0, enemy.transform.eulerAngles.x);

		int shots = 0, hp = pc.HP;
		bool sounding = enemy.AudioSourcePistol.isPlaying;
		// A shot is a frame in which the pistol source goes from silent to playing. HP may change
		// only in that frame, and only by 5.
		for (int i = 0; i < 30 * 60; i++) {
			Host.Frame (FrameTime);
			bool shot = enemy.AudioSourcePistol.isPlaying && !sounding;
			shots += shot ? 1 : 0;
			Assert.True (pc.HP == hp || shot && pc.HP == hp - 5);
			sounding = enemy.AudioSourcePistol.isPlaying;
			hp = pc.HP;
		}
		Assert.InRange (shots, 28, 31);
		// Counting hits from a full 100 HP, 5 to 15 hits out of about 30 shots means roughly one
		// in three.
		Assert.InRange ((100 - pc.HP) / 5, 5, 15);
	}

	[Fact]
	public void EnemyWhoseRayMeetsSomethingElseClosesIn () {
		Player.transform.position = new Vector3 (0, 0, 4.5f);
		GameObject wall = new GameObject ("Wall");
		wall.transform.position = new Vector3 (0, 1.6f, 6);
		wall.AddComponent<SphereCollider> ();
		Wait (6);
		Assert.True (Vector3.Distance (Player.transform.position, First.transform.position) < 3.1f);
		Assert.InRange (First.DistanceStop, 3, 5);
		Assert.InRange (First._NavMeshAgent.stoppingDistance, 3, 5);
		// A new pick of 4 or 5 holds for Update too: a player who steps back within it is closed in on again.
		while (First._NavMeshAgent.stoppingDistance == 3)
			Host.Frame (FrameTime);
		// The player steps 3.5 back from the enemy along -Z, inside a stop distance of 4 or 5.
		Player.transform.position = First.transform.position - new Vector3 (0, 0, 3.5f);
		Wait (1);
		Assert.True (Vector3.Distance (Player.transform.position, First.transform.position) < 3.1f);
	}

	[Fact]
	public void EnemyDiesOnceWithItsRagdollPushedAwayAndOneKill () {
		PlayerController pc = Player;
		EnemyController enemy = First;
		GameObject head = Part (enemy.gameObject, "Head");
		AimAt (head);
		pc.ShotFire ();
		Host.Frame (FrameTime);
		Assert.False (enemy._AnimatorEnemy.enabled || enemy._NavMeshAgent.enabled);
		Assert.All (enemy.RigidbodyParts, part => Assert.True (part.useGravity));
		Assert.True (head.GetComponent<Rigidbody> ().velocity.z > 5);
		// Pushing HP further below zero after death must not add a second kill.
		enemy.HP = -50;
		Wait (1);
		Assert.Equal (1, pc._Kills._Kills);
		Assert.Equal ("KILL: 1", pc._Kills.GetComponent<Text> ().text);
		// After a second, the ragdoll's spine lies at ground height.
		Assert.Equal (0, Part (enemy.gameObject, "Spine").transform.position.y, 2);
	}

	[Fact]
	public void SpawnerBringsAHuntingEnemyEveryFourSecondsWhoseKillCounts () {
		Random.InitState (1);
		Find<Spawns> ("Spawner").enabled = true;
		// No clone exists at 3.9 seconds, and one exists by 4.1.
		Wait (3.9f);
		Assert.Null (Host.Find ("Enemy(Clone)"));
		Wait (0.2f);
		GameObject spawned = Host.Find ("Enemy(Clone)");
		EnemyController enemy = spawned.GetComponent<EnemyController> ();
		Assert.Equal (1, enemy.GoNavMesh);
		Assert.Same (Player.gameObject, enemy.ObjectPlayer);
		Assert.Contains (new[] { "SpawnPoint1", "SpawnPoint2", "SpawnPoint3" }, p => Vector3.Distance (Host.Find (p).transform.position, spawned.transform.position) < 1);
		AimAt (Part (spawned, "Head"));
		Player.ShotFire ();
		Wait (2 * FrameTime);
		Assert.True (enemy.HP <= 0);
		Assert.Equal (1, Player._Kills._Kills);
		Wait (4);
		// The dead clone stays in the scene, so the next spawn makes two.
		Assert.Equal (2, Host.scene.Count (o => o.name == "Enemy(Clone)"));
	}

	[Fact]
	public void IconIsDrawnCentredOnTheEnemyInsideTheCanvasAndNotBehindTheCamera () {
		// Camera height 1.6 over a depth of 15, against tan 30° from the 60° field of view, gives
		// about 0.185 of half the height. So y ≈ 1080 × 0.592 ≈ 640 from the top, and the corner
		// sits 16 above that.
		float y = 1080 * (0.5f + 1.6f / (15 * MathF.Tan (MathF.PI / 6)) / 2);
		Rect drawn = Assert.Single (GUI.drawn);
		Assert.Equal (960 - 16, drawn.x, 1);
		Assert.Equal (y - 16, drawn.y, 1);
		Transform camera = Camera.main.transform;
		camera.rotation = Quaternion.Euler (0, 80, 0);
		Host.Frame (FrameTime);
		// At a yaw of 80° the enemy is off the left of the screen, so the icon's centre is held 12
		// pixels in from the edge.
		Assert.Equal (12 - 16, Assert.Single (GUI.drawn).x, 1);
		camera.rotation = Quaternion.Euler (0, 180, 0);
		Host.Frame (FrameTime);
		// With the camera turned fully around, the enemy is behind it and nothing is drawn.
		Assert.Empty (GUI.drawn);
		bl_OnScreenIcon icon = Find<bl_OnScreenIcon> ("Enemy1");
		icon.useUgui = true;
		camera.rotation = Quaternion.identity;
		Host.Frame (FrameTime);
		Assert.Empty (GUI.drawn);
		// In uGUI mode nothing is drawn with GUI. The image is placed at half the pixel point
		// measured from the bottom left: 960 / 2 = 480 and (1080 - y) / 2 ≈ 220.
		Assert.Equal (480, icon.m_image.rectTransform.anchoredPosition.x, 1);
		Assert.Equal ((1080 - y) / 2, icon.m_image.rectTransform.anchoredPosition.y, 1);
	}
}
