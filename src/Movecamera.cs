/*
 * Keeps the camera at its own height above the player, looking straight down and turning with the
 * player's heading.
 */
using DG.Tweening;
using UnityEngine;

public class Movecamera : MonoBehaviour
{
    public Transform Player;
    void LateUpdate()
    {
        Vector3 newpos = Player.position;
        newpos.y = transform.position.y;
        transform.position = newpos;
        transform.rotation = Quaternion.Euler(90,Player.eulerAngles.y,0);
    }
}
