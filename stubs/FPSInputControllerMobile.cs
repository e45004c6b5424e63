// Stand-in for the player kit's touch controller: PauseMenu only turns it off and on.
using UnityEngine;

public class FPSInputControllerMobile : MonoBehaviour { }
