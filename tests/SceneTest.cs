using System.Linq;
using AppodealAds.Unity.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh scene, empty PlayerPrefs and an ad SDK not yet initialized, builds scenes through
/// the example's builders and runs frames of 1/60 s as the host does.
/// </summary>
public abstract class SceneTest {

	protected const float FrameTime = 1 / 60f;

	protected SceneTest () {
		Host.Reset ();
		Scenes.Install ();
		Appodeal.initialize ("", 0);
	}

	protected static void Open (int buildIndex) {
		Host.Load (buildIndex);
		Host.Frame (FrameTime);
	}

	protected static void Wait (float seconds) {
		for (int i = (int)System.Math.Round (seconds / FrameTime); i > 0; i--)
			Host.Frame (FrameTime);
	}

	protected static T Find<T> (string name) where T : class {
		return Host.Find (name).GetComponent<T> ();
	}

	protected static int Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex;
	protected static int Ads => Host.events.Count (e => e == "ad shown: interstitial");
	protected static int Coins => PlayerPrefs.GetInt ("Coins");
	protected static PlayerController Player => Find<PlayerController> ("Player");

	// A body part of an enemy in the level.
	protected static GameObject Part (GameObject enemy, string part) {
		return Host.scene.First (o => o.name == part && o.transform.parent == enemy.transform);
	}

	// Turns the camera, and so the ray origin, straight at a point.
	protected static void AimAt (GameObject target) {
		Transform camera = Camera.main.transform;
		camera.rotation = Quaternion.LookRotation (target.transform.position - camera.position);
	}
}
