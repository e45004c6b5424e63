/*
 * Shows the level-complete and game-over screens after a delay. Before showing a screen, it shows
 * an interstitial ad, logs an analytics event through AdsManager and freezes time. The first
 * instance to run Start becomes the static Instance.
 */
using UnityEngine;

public class GameUIManager : MonoBehaviour
{
    public GameObject ref_levelCompleteUi;
    public GameObject ref_gameOver;
    public GameObject ref_loading;

    public static GameUIManager Instance = null;

    void Start()
    {
        if (Instance == null)
		{
			Instance = this;
		}
		
    }   

    public void levelComplete()
    {
		// Invoke counts scaled time, so this delay does not run out while timeScale is 0.
		Invoke("LevelCompleteDelay", 2f);
	}

    void LevelCompleteDelay()
    {
		AdsManager.Instance.Show_AdmobInterstitial();
		AdsManager.Instance.Update_Firebase_Analytics("LevelComplete_UI");
		
		// Time stays frozen until loading sets timeScale back to 1.
		Time.timeScale = 0;
		ref_levelCompleteUi.SetActive(true);
    }


    public void GameOver()
    {        
        Invoke("GameOverDelay", 0.5f);
    }
    public void GameOverDelay()
    {
		AdsManager.Instance.Show_AdmobInterstitial();
        AdsManager.Instance.Update_Firebase_Analytics("GameOver_UI");
	
		Time.timeScale = 0;
        ref_gameOver.SetActive(true);
    }

    public void loading()
    {

        print("loading");

        Time.timeScale = 1;
        ref_loading.SetActive(true);
    }

    void Update()
    {

    }
}
