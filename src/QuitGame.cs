using UnityEngine;
using UnityEngine.UI;

public class QuitGame : MonoBehaviour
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
        // Application.Quit is ignored in the Editor and only exits a build.
        Application.Quit();
    }
}
