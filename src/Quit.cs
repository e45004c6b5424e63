using UnityEngine;
using UnityEngine.UI;

public class Quit : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void On_click()
    {
        // Application.Quit has no effect in the Editor; it only closes a built player.
        Application.Quit();
    }

}
