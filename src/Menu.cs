/*
 * Runs the menu scenes through Appodeal and PlayerPrefs. It shows the saved coin count, loads
 * scenes by build index and keeps the aim slider value. It also sells the level-1 map for 40 coins
 * and grants 15 coins for a finished rewarded video. Scenes with and without an aim slider share
 * this script, and a missing slider decides where Appodeal is initialized. The field one gates the
 * rewarded video. VideoNagrad shows it only while one is 0, and finishing a video resets it to 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement; // Добавляем необходимую для смены сцены библиотеку
using UnityEngine.UI;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class Menu : MonoBehaviour, IRewardedVideoAdListener {
    public int loadgo;
	public float tm;
    public Text textCoins;
    public Image FonLoad;
    public Image MapOpen1;
    public Image FonMap;
    public Sprite SpriteMap1, SpriteFonMap1, SpriteFonMap2, SpriteFonMap0;
    public int ModeLevel;
    public int one;
    public Slider _SliderAim;

    // Use this for initialization
    void Start () {
        if(_SliderAim != null)
        {
            // Restores the value saved by BackMenu. GetFloat gives 0 when nothing was saved yet.
            _SliderAim.value = PlayerPrefs.GetFloat("AimSlider");           
        }
        // Appodeal is initialized only in the scene whose Menu has no slider assigned.
        if(_SliderAim == null)
        {
            string appKey = "YOUR_APPODEAL_APP_KEY";
            Appodeal.disableLocationPermissionCheck();
            Appodeal.initialize(appKey, 129);
        }
        // ButOpenLevel saves Level1 as 1 on purchase, so the unlocked map sprite persists across
        // runs.
        if(PlayerPrefs.GetInt("Level1") == 1)
        {
            if(MapOpen1 != null)
            {
                MapOpen1.sprite = SpriteMap1;
            }
        }        
        Appodeal.setRewardedVideoCallbacks(this);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(one == 1)
        {
            if(Appodeal.isLoaded(128))
            {
                one = 2;
            }
        }
        if(textCoins != null)
        {
            // Reading coins every frame shows purchases and rewards without separate refresh code.
            textCoins.text = PlayerPrefs.GetInt("Coins").ToString();
        }
        
    }

    public void Play()
    {
        FonLoad.enabled = true;
        Appodeal.show(1);
        SceneManager.LoadScene(1);
        loadgo = 1;
    }

    public void PlayGame()
    {
        FonLoad.enabled = true;
        Appodeal.show(1);
        // ModeLevel 0, 1 or 2 loads scene 2, 3 or 4. Any other value loads nothing while the
        // loading background stays shown.
        if(ModeLevel == 0)
        {            
            SceneManager.LoadScene(2);
        }
        if(ModeLevel == 1)
        {            
            SceneManager.LoadScene(3);
        }
        if(ModeLevel == 2)
        {           
            SceneManager.LoadScene(4);
        }

    }


    public void ExitGame()
    {
        Application.Quit();
    }

    public void BackMenu()
    {
        if(_SliderAim != null)
        {
            // Saved so Start can restore it the next time a menu with a slider opens.
            PlayerPrefs.SetFloat("AimSlider", _SliderAim.value);
        }
        SceneManager.LoadScene(0);
    }

    public void VideoNagrad()
    {
        if(one == 0)
        {
            Appodeal.show(128);
        }
    }
     

    public void PoluchNag()
    {
    }

    /// <summary>
    /// Maps 0 and 2 are always selectable. Map 1 must be unlocked first. Example: 50 coins and a
    /// locked map leave 10 coins, save Level1 and select mode 1. With 30 coins and a locked map,
    /// nothing changes.
    /// </summary>
    public void ButOpenLevel(int nm)
    {
        if (nm == 0)
        {
            FonMap.sprite = SpriteFonMap0;
            ModeLevel = nm;
        }
        if (nm == 1)
        {
            if(PlayerPrefs.GetInt("Coins") >= 40)
            {
                if (MapOpen1.sprite != SpriteMap1)
                {
                    MapOpen1.sprite = SpriteMap1;
                    FonMap.sprite = SpriteFonMap1;
                    int coins = PlayerPrefs.GetInt("Coins");
                    coins -= 40; PlayerPrefs.SetInt("Coins", coins);
                    PlayerPrefs.SetInt("Level1", 1);
                }
                else
                {
                    FonMap.sprite = SpriteFonMap1;
                }

            }
            // Runs after the purchase branch, so a map just bought is selected at once. An already
            // unlocked map is selected even with fewer than 40 coins.
            if (MapOpen1.sprite == SpriteMap1)
            {
                FonMap.sprite = SpriteFonMap1;
                ModeLevel = nm;
            }
        }
       if (nm == 2)
        {
            FonMap.sprite = SpriteFonMap2;
            ModeLevel = nm;
        }
    }


    public void onRewardedVideoLoaded()
    {
        print("Video loaded");
    }

    public void onRewardedVideoFailedToLoad()
    {
        print("Video failed");
    }
 
    public void onRewardedVideoShown()
    {
        print("Video shown");
    }
 
    public void onRewardedVideoClosed()
    {
        print("Video closed");
    }
 
    public void onRewardedVideoFinished(int amount, string name)
    {
        // Each finished rewarded video adds 15 coins, and resetting one lets VideoNagrad show
        // another.
        int coins = PlayerPrefs.GetInt("Coins"); coins += 15; PlayerPrefs.SetInt("Coins", coins);
        one = 0;
    }


    public void OnSettings()
    {
        SceneManager.LoadScene(5);
    }
}
