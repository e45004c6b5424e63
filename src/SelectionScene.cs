using UnityEngine;
using UnityEngine.UI;


public class SelectionScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
    }
    public void NextScene()
    {
       
        // The scene named Mission1 must be listed in the build settings to load.
        Application.LoadLevel("Mission1");
    }
}
