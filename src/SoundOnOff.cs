/*
 * Toggles a pair of on/off icons by swapping their alpha, with isOn holding the current state.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundOnOff : MonoBehaviour {
    public Image on;
    public Image off;
    public bool isOn;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Flips isOn and starts or stops the AudioSource on the object named BgSound; GameObject.Find
    /// returns null if no active object has that name, which makes the GetComponent call throw.
    /// </summary>
    public void sound()
    {
        if(isOn)
        {
           
            on.color = new Color(1, 1, 1, 0);
            off.color = new Color(1, 1, 1, 1);
            GameObject.Find("BgSound").GetComponent<AudioSource>().Stop();
            isOn = false;
        }
        else
        {
           
            on.color = new Color(1, 1, 1, 1);
            off.color = new Color(1, 1, 1, 0);
            GameObject.Find("BgSound").GetComponent<AudioSource>().Play();
            isOn = true;
        }
    }
    /// <summary>
    /// Same icon swap as sound, but touches no audio source.
    /// </summary>
    public void music()
    {
        if (isOn)
        {
            on.color = new Color(1, 1, 1, 0);
            off.color = new Color(1, 1, 1, 1);
            isOn = false;
        }
        else
        {
            on.color = new Color(1, 1, 1, 1);
            off.color = new Color(1, 1, 1, 0);
            isOn = true;
        }
    }
}
