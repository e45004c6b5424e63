/*
 * Pausing shows an ad, logs the event, opens the panel, disables the Player's input controller and
 * freezes time. Resuming undoes these steps.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    public GameObject pausePanel;

	public static PauseMenu Instance = null;


	void Start()
    {
		if (Instance == null)
		{
			Instance = this;
		}
	}
	
	
	public void PauseBtnClick()
    {
		AdsManager.Instance.Show_Unity_Skippable();
		AdsManager.Instance.Update_Firebase_Analytics("Pause_UI");
		
		pausePanel.SetActive(true);

		print("Paused");
		// This looks up the object named Player by name on every call.
		GameObject.Find("Player").GetComponent<FPSInputControllerMobile>().enabled = false;
        Time.timeScale = 0;
    }

    public void ResumeGame()
    {
		GameObject.Find("Player").GetComponent<FPSInputControllerMobile>().enabled = true;


		pausePanel.SetActive(false);
		Time.timeScale = 1;
	}
}
