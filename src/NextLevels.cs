using UnityEngine;

public class NextLevels : MonoBehaviour {
    public GameObject FirstLevelPage;
    public GameObject SecondLevelPage;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Only one of the two level pages shows at a time; HomeBtnClick reverses this.
    /// </summary>
    public void NextBtnClick()
    {
        FirstLevelPage.SetActive(false);
        SecondLevelPage.SetActive(true);
    }

    public void HomeBtnClick()
    {
        FirstLevelPage.SetActive(true);
        SecondLevelPage.SetActive(false);
    }
}
