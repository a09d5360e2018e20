/*
 * Opens level index 2 and drives the player through its buttons and input: moving, stealth,
 * looking, jumping, choosing weapons and aiming. It also covers pausing, exiting, dying and
 * winning. Program.Look and Program.Joystick feed the input, while Wait and Host.Frame advance
 * time. The asserts read PlayerController's fields, the camera, PlayerPrefs-backed Coins, Ads and
 * the loaded Scene. Each test starts from a freshly built scene, and some reopen it after changing
 * saved settings.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest {

	public LevelTests () {
		Open (2);
	}

	static string[] Models (PlayerController pc) {
		// Names of the weapon models that are active, to check that exactly one is shown.
		return new[] { pc.Gun, pc.Catana, pc.Bow, pc.M16, pc.ShotGun }.Where (m => m.activeSelf).Select (m => m.name).ToArray ();
	}

	[Fact]
	public void JoystickMovesAtSpeedHalvedInStealthWithStepSounds () {
		PlayerController pc = Player;
		Program.Look (5, 0);
		Program.Joystick (0, 50);
		float z = pc.transform.position.z;
		Wait (1);
		// One second of full forward stick moves 5 units; in stealth the same move covers 2.5, and
		// the step clip changes from Run to clipWalk.
		Assert.Equal (5, pc.transform.position.z - z, 1);
		Assert.True (pc.AudioSourcePlayer.isPlaying);
		Assert.Equal (pc.Run, pc.AudioSourcePlayer.clip);
		pc.ButStels ();
		z = pc.transform.position.z;
		Wait (1);
		Assert.Equal (2.5, pc.transform.position.z - z, 1);
		Assert.Equal (pc.clipWalk, pc.AudioSourcePlayer.clip);
		Program.Joystick (0, 0);
		Assert.False (pc.AudioSourcePlayer.isPlaying);
	}

	[Fact]
	public void StealthButtonTogglesStelsAndItsImage () {
		PlayerController pc = Player;
		pc.ButStels ();
		Assert.Equal (1, pc.Stels);
		Assert.Equal (pc.spriteStels2, pc.StelsImage.sprite);
		pc.ButStels ();
		Assert.Equal (0, pc.Stels);
		Assert.Equal (pc.spriteStels1, pc.StelsImage.sprite);
	}

	[Fact]
	public void LookTurnsYawAndPitchByTheSavedSensitivity () {
		PlayerPrefs.SetFloat ("AimSlider", 1);
		// The scene is reopened after each saved sensitivity, so the look script starts with that
		// value.
		Open (2);
		Program.Look (20, -10);
		// The moved frame goes halfway to delta x sensitivity x smoothing (1.1); the lift eases out from there.
		float turned = 0.5f * (2 - 0.5f / 1.1f);
		Assert.Equal (20 * turned, Player.transform.eulerAngles.y, 1);
		Assert.Equal (10 * turned, Camera.main.transform.eulerAngles.x, 1);
		PlayerPrefs.SetFloat ("AimSlider", 0);
		Open (2);
		Program.Look (20, -10);
		// A saved sensitivity of 0 leaves the view unturned.
		Assert.Equal (0, Player.transform.eulerAngles.y);
	}

	[Fact]
	public void JumpPushesUpOnceUntilTwoSecondsHavePassed () {
		PlayerController pc = Player;
		Rigidbody body = pc.GetComponent<Rigidbody> ();
		pc.Jump ();
		// A second press straight away adds nothing, and the upward speed stays 6.
		pc.Jump ();
		Assert.Equal (6, body.velocity.y, 3);
		Wait (0.5f);
		Assert.True (pc.transform.position.y > 1);
		float falling = body.velocity.y;
		// While in the air the press is ignored. After 2.1 seconds in all, it works again.
		pc.Jump ();
		Assert.Equal (falling, body.velocity.y);
		Wait (1.6f);
		pc.Jump ();
		Assert.Equal (6, body.velocity.y, 3);
	}

	[Fact]
	public void WeaponPanelOpensAndEachChoiceShowsItsModelOnly () {
		PlayerController pc = Player;
		pc.VibOnOffGuns ();
		Assert.True (pc.ImageGuns.activeSelf);
		pc.VibOnOffGuns ();
		Assert.False (pc.ImageGuns.activeSelf);
		pc.VibOnOffGuns ();
		pc.EnableGuns (2);
		Assert.False (pc.ImageGuns.activeSelf);
		Assert.Equal (new[] { "Katana" }, Models (pc));
		pc.EnableGuns (3);
		Assert.Equal (new[] { "Bow" }, Models (pc));
		pc.EnableGuns (4);
		Assert.Empty (Models (pc));
		// The choices map to models as follows: 0 pistol, 2 katana, 3 bow, 4 none, 6 M16, 7
		// shotgun. Each choice also closes the panel.
		pc.EnableGuns (6);
		Assert.Equal (new[] { "M16" }, Models (pc));
		pc.EnableGuns (7);
		Assert.Equal (new[] { "Shotgun" }, Models (pc));
	}

	[Fact]
	public void EachGunKeepsItsOwnSightState () {
		PlayerController pc = Player;
		pc.AimNavod ();
		pc.EnableGuns (2);
		Assert.Equal (0, pc.Aim);
		Assert.Equal (60, Camera.main.fieldOfView);
		pc.EnableGuns (7);
		Assert.Equal (60, Camera.main.fieldOfView);
		Assert.False (pc.Target.activeSelf);
		// Switching back to the pistol restores its raised sight: field of view 45 and the sight
		// image shown.
		pc.EnableGuns (0);
		Assert.Equal (45, Camera.main.fieldOfView);
		Assert.True (pc.Target.activeSelf);
		Assert.Equal (1, pc.Aim);
	}

	[Fact]
	public void AimRaisesAndLowersTheSightOfGunsOnly () {
		PlayerController pc = Player;
		pc.AimNavod ();
		Assert.Equal (45, Camera.main.fieldOfView);
		Assert.True (pc.Target.activeSelf);
		// A second press at once does not lower the sight; after 0.3 seconds, longer than the
		// 0.25-second aim-on clip, it does.
		pc.AimNavod ();
		Assert.Equal (1, pc.Aim);
		Wait (0.3f);
		pc.AimNavod ();
		Assert.Equal (60, Camera.main.fieldOfView);
		Assert.False (pc.Target.activeSelf);
		Assert.Equal (0, pc.Aim);
		pc.EnableGuns (2);
		pc.AimNavod ();
		Assert.Equal (0, pc.Aim);
		Assert.Equal (60, Camera.main.fieldOfView);
	}

	[Fact]
	public void PauseStopsTimeAndTheButtonsUntilResumed () {
		PlayerController pc = Player;
		PauseMenu pause = Find<PauseMenu> ("PauseMenu");
		pause.OnPauseMenuCoutinueRestartExit (0);
		Assert.True (pause.Menu.activeSelf);
		Assert.Equal (0, Time.timeScale);
		// While paused, firing, jumping and the weapon panel have no effect.
		pc.ShotFire ();
		pc.Jump ();
		pc.VibOnOffGuns ();
		Assert.False (pc.AnimationPistol.isPlaying);
		Assert.Equal (0, pc._Jump);
		Assert.False (pc.ImageGuns.activeSelf);
		pause.OnPauseMenuCoutinueRestartExit (1);
		Assert.False (pause.Menu.activeSelf);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void PauseExitsWriteTheResultsPayTheKillsAndLoadTheirScene () {
		// Pause choices from level 3: 2 loads 3 again, 3 loads the menu (0), 4 loads the map (1),
		// and 5 loads level 4 after showing loading and one ad.
		foreach ((int choice, int scene) in new[] { (2, 3), (3, 0), (4, 1), (5, 4) }) {
			Host.Reset ();
			PlayerPrefs.SetInt ("Coins", 5);
			Open (3);
			Player._Kills._Kills = 3;
			PauseMenu pause = Find<PauseMenu> ("PauseMenu");
			pause.OnPauseMenuCoutinueRestartExit (choice);
			Assert.Equal ("KILL -3\nCOINS +3", Player.textRsult.text);
			// 3 kills add 3 coins to the saved 5.
			Assert.Equal (8, Coins);
			Assert.Equal (choice == 5, pause.FonLoad.activeSelf);
			Assert.Equal (choice == 5 ? 1 : 0, Ads);
			Host.Frame (FrameTime);
			Assert.Equal (scene, Scene);
		}
	}

	[Fact]
	public void DeathPitShowsBloodAndOneAdThenTheResultsOnceAfterThreeSeconds () {
		PlayerController pc = Player;
		PlayerPrefs.SetInt ("Coins", 5);
		pc._Kills._Kills = 2;
		// The point (0, 0, -20) is the centre of the Death pit from Scenes.
		pc.transform.position = new Vector3 (0, 0, -20);
		Host.Frame (FrameTime);
		Assert.Equal ("0", pc.TextHP.text);
		Assert.True (pc.DeadBlood.isPlaying);
		Assert.Equal (1, Ads);
		Wait (2.9f);
		Assert.False (pc.MenuVin.activeSelf);
		Wait (0.2f);
		// With the 2-second blood clip, the results appear between 2.9 and 3.1 seconds and time
		// stops.
		Assert.True (pc.MenuVin.activeSelf);
		Assert.Equal ("KILL -2\nCOINS +2", pc.textRsult.text);
		Assert.Equal (0, Time.timeScale);
		Wait (1);
		Assert.Equal (7, Coins);
		// Paying 5 + 2 coins gives 7, and the ad count stays at 1 afterwards.
		Assert.Equal (1, Ads);
	}

	[Fact]
	public void DeathScreenWaitsForTheBloodAnimationAndHpNeverShowsNegative () {
		PlayerController pc = Player;
		pc.deadbloodAnim.length = 4;
		// A negative HP is still shown as "0".
		pc.HP = -2;
		Host.Frame (FrameTime);
		Assert.Equal ("0", pc.TextHP.text);
		Wait (3.5f);
		Assert.False (pc.MenuVin.activeSelf);
		Wait (0.6f);
		// With a 4-second blood clip, the results wait past 3.5 seconds and appear by 4.1.
		Assert.True (pc.MenuVin.activeSelf);
	}

	[Fact]
	public void TwentiethKillWinsWithOneAdAndOnePayout () {
		PlayerController pc = Player;
		pc._Kills._Kills = 19;
		AimAt (Part (Host.Find ("Enemy1"), "Head"));
		pc.ShotFire ();
		Wait (2 * FrameTime);
		Assert.Equal (20, pc._Kills._Kills);
		Assert.True (pc.MenuVin.activeSelf);
		Assert.Equal ("KILL -20\nCOINS +20", pc.textRsult.text);
		Wait (1);
		// Coins start from nothing here, so 20 kills pay exactly 20.
		Assert.Equal (20, Coins);
		Assert.Equal (1, Ads);
	}
}
