/*
 * Switches between the main menu, level selection, settings and exit panels by toggling
 * GameObjects, and logs each panel opened through AdsManager. Opening level selection reads the
 * "unlockLevel" key that LoadLevels writes, then reveals the buttons up to that mission. Each
 * mission branch repeats the unlocks of the lower missions, so the single saved name is enough to
 * set every lock without a stored count.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu2 : MonoBehaviour {

    public GameObject mainMenu;
    public GameObject levelMenu;
    public GameObject exitWindow;
    public GameObject settingWindow;
    public GameObject text2Active;
    public GameObject text3Active;
    public GameObject text4Active;
    // Use this for initialization
    void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void PlayBtnClick()
    {
        print("click");
        AdsManager.Instance.Update_Firebase_Analytics("LevelSelection_UI");
        mainMenu.SetActive(false);
        // The level menu is activated before the lookups below because GameObject.Find only
        // returns active objects, so any lock or button inside it would otherwise not be found.
        levelMenu.SetActive(true);
        if(PlayerPrefs.GetString("unlockLevel") != null || PlayerPrefs.GetString("unlockLevel") != string.Empty)
        {
            print("not Empty");
            print("PlayerPrefs store Level = " + PlayerPrefs.GetString("unlockLevel"));
            if(PlayerPrefs.GetString("unlockLevel") == "Mission2")
            {
                print("Mission2");
                // Setting alpha to zero hides the lock image while leaving it in place; the button
                // is then enabled so the level can be chosen.
                GameObject.Find("lock2").GetComponent<Image>().color = new Color(1, 1, 1, 0);
                text2Active.SetActive(true);
                GameObject.Find("Btn2").GetComponent<Button>().enabled = true;
                print("Lock Disable");
            }
            // A saved value of Mission3 skips the Mission2 branch but still clears lock2 and lock3
            // here and enables Btn2 and Btn3.
            if (PlayerPrefs.GetString("unlockLevel") == "Mission3")
            {
                print("Mission3");
                GameObject.Find("lock2").GetComponent<Image>().color = new Color(1, 1, 1, 0);
                text2Active.SetActive(true);
                GameObject.Find("Btn2").GetComponent<Button>().enabled = true;
                GameObject.Find("lock3").GetComponent<Image>().color = new Color(1, 1, 1, 0);
                GameObject.Find("Btn3").GetComponent<Button>().enabled = true;
                text3Active.SetActive(true);
                print("Lock Disable");
            }
            if (PlayerPrefs.GetString("unlockLevel") == "Mission4")
            {
                print("Mission4");
                GameObject.Find("lock2").GetComponent<Image>().color = new Color(1, 1, 1, 0);
                text2Active.SetActive(true);
                GameObject.Find("Btn2").GetComponent<Button>().enabled = true;
                GameObject.Find("lock3").GetComponent<Image>().color = new Color(1, 1, 1, 0);
                text3Active.SetActive(true);
                GameObject.Find("Btn3").GetComponent<Button>().enabled = true;
                GameObject.Find("lock4").GetComponent<Image>().color = new Color(1, 1, 1, 0);
                text4Active.SetActive(true);
                GameObject.Find("Btn4").GetComponent<Button>().enabled = true;
                print("Lock Disable");
            }
        }
    }

    public void LevelExitBtnClick()
    {
        levelMenu.SetActive(false);
        mainMenu.SetActive(true);
    }

    public void ExitWindow()
    {
        // Shows a skippable ad before the exit window appears.
        AdsManager.Instance.Show_Unity_Skippable();
        AdsManager.Instance.Update_Firebase_Analytics("Exit_UI");
        mainMenu.SetActive(false);
        exitWindow.SetActive(true);
    }
    /// <summary>
    /// Closes every secondary panel and returns to the main menu, so it works as the back action
    /// from the exit or settings window.
    /// </summary>
    public void NoBtnClick()
    {
        exitWindow.SetActive(false);
        settingWindow.SetActive(false);
        levelMenu.SetActive(false);
        mainMenu.SetActive(true);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void MoreGames()
    {

    }

    public void Setting()
    {
        AdsManager.Instance.Update_Firebase_Analytics("Setting_UI");
        mainMenu.SetActive(false);
        settingWindow.SetActive(true);
    }

}
