/*
 * Loads the scene named by Level asynchronously behind a loading screen, updating a fill image
 * with load progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LoadLevels : MonoBehaviour
{
    public string Level;
    public Image fill;
    public GameObject loadScreen;

    void Start()
    {

    }
    void Update()
    {

    }

    public void On_click()
    {
        // WaitForSeconds runs on scaled time, so a time scale of zero left by a pause would stall
        // the delay below.
        Time.timeScale = 1;
        if (Level != "MainMenu__ok")
        {
            // MainMenu2 reads this key to unlock level buttons.
            PlayerPrefs.SetString("unlockLevel", Level); 
        }
        loadScreen.SetActive(true);
        StartCoroutine(LoadLevel());
    }
    public IEnumerator LoadLevel()
    {
        yield return new WaitForSeconds(0.5f);
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(Level);

        while (!asyncLoad.isDone)
        {
            fill.fillAmount = asyncLoad.progress;

            yield return null;
        }

    }
}
