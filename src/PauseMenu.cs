/*
 * Handles pause-menu buttons through one int-coded handler: 0 pauses by showing Menu and setting
 * Time.timeScale to 0, and 1 resumes. Codes 2 to 5 end the run by writing the kill count to the
 * result text, adding it to the Coins value saved in PlayerPrefs, restoring timeScale and loading
 * a scene. That scene is the current one again, or build index 0, 1 or 4.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

	public GameObject Menu;
	public GameObject FonLoad;
	public PlayerController _PlayerController;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	/// <summary>
	/// Values outside 0 to 5 do nothing. Example: with 7 kills and 20 saved coins, codes 2 to 5
	/// show "KILL -7" and "COINS +7" and save 27.
	/// </summary>
	public void OnPauseMenuCoutinueRestartExit(int nm){
		if(nm == 0){
			Menu.SetActive(true);
			Time.timeScale = 0;
		}
		if(nm == 1){
			Time.timeScale = 1f;
			Menu.SetActive(false);
		}
		if(nm == 2){
			_PlayerController.textRsult.text = "KILL -" + _PlayerController._Kills._Kills + "\nCOINS +" + _PlayerController._Kills._Kills;
			int coins = PlayerPrefs.GetInt("Coins");
			coins += _PlayerController._Kills._Kills;
			PlayerPrefs.SetInt("Coins", coins);
			// Time.timeScale is global, so it is reset to 1 before loading; otherwise a scene left
			// from pause would start frozen.
			Time.timeScale = 1f;
			int level = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
			UnityEngine.SceneManagement.SceneManager.LoadScene(level);
		}
		if(nm == 3){
			_PlayerController.textRsult.text = "KILL -" + _PlayerController._Kills._Kills + "\nCOINS +" + _PlayerController._Kills._Kills;
			int coins = PlayerPrefs.GetInt("Coins");
			coins += _PlayerController._Kills._Kills;
			PlayerPrefs.SetInt("Coins", coins);
			Time.timeScale = 1f;
			UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		}
		if(nm == 4){
			_PlayerController.textRsult.text = "KILL -" + _PlayerController._Kills._Kills + "\nCOINS +" + _PlayerController._Kills._Kills;
			int coins = PlayerPrefs.GetInt("Coins");
			coins += _PlayerController._Kills._Kills;
			PlayerPrefs.SetInt("Coins", coins);
			Time.timeScale = 1f;
			UnityEngine.SceneManagement.SceneManager.LoadScene(1);
		}
		if(nm == 5){
			_PlayerController.textRsult.text = "KILL -" + _PlayerController._Kills._Kills + "\nCOINS +" + _PlayerController._Kills._Kills;
			int coins = PlayerPrefs.GetInt("Coins");
			coins += _PlayerController._Kills._Kills;
			PlayerPrefs.SetInt("Coins", coins);
			Time.timeScale = 1f;
			// FonLoad is shown and the ad call made before the scene load begins.
			FonLoad.SetActive(true);
			AppodealAds.Unity.Api.Appodeal.show(1);
			UnityEngine.SceneManagement.SceneManager.LoadScene(4);
		}
	}
}
