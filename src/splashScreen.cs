using UnityEngine;
using UnityEngine.SceneManagement;

public class splashScreen : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Calls mainMenu by name after 3 seconds; renaming the method breaks this.
        Invoke("mainMenu", 3);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void mainMenu()
    {
        Application.LoadLevel("MainMenu__ok");
    }
}
