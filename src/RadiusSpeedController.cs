/*
 * Moves the object forward along its own facing each frame while turning it toward a point above
 * the target, so it keeps steering around that point. The point's height bobs between the min and
 * max heights by 0.1 per frame, not per second.
 */
using UnityEngine;

public class RadiusSpeedController : MonoBehaviour
{
    public Transform target;

    public float SlerpSpeed = 3f;
    private float yPosition;

    public float Radius = 100.0f;
    public float OrbitSpeed = 0.05f;
    public float maxYPosition = 3f;
    public float minYPosition;
    public bool isMax = false;
    public bool isMin = false;

    // Start is called before the first frame update
    void Start()
    {
        yPosition = maxYPosition;
        isMax = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isMax)
        {
            // Steps down until it drops below minYPosition; in the frame the flags flip, the isMin
            // block below already adds 0.1 back.
            if (yPosition >= minYPosition)
            {
                yPosition -= 0.1f;
            }
            else
            {
                isMax = false;
                isMin = true;
            }
        }
        if (isMin)
        {
            if (yPosition <= maxYPosition)
            {
                yPosition += 0.1f;
            }
            else
            {
                isMax = true;
                isMin = false;
            }
        }

        Vector3 _direction = (target.position + new Vector3(0, 16 + yPosition, 0)) - transform.position;

        Quaternion _lookRotation = Quaternion.LookRotation(_direction);

        Quaternion _rotation = transform.localRotation;

        // With the defaults the blend factor is 3 × 0.05 = 0.15 per second times deltaTime, so the
        // turn is gradual.
        transform.localRotation = Quaternion.Slerp(_rotation, _lookRotation, SlerpSpeed * OrbitSpeed * Time.deltaTime);

        // Forward speed is Radius × OrbitSpeed, which is 5 units per second by default.
        transform.Translate(0, 0, Radius * OrbitSpeed * Time.deltaTime);
    }
}
