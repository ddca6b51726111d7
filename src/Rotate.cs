/*
 * Turns the attached Rigidbody2D about Z by a further 0.05 degrees every rendered frame, so the
 * spin speed follows the frame rate.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    private Rigidbody2D body;
    float r=0;
    // Start is called before the first frame update
    void Start()
    {
        body=GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        r=r+0.05f;
        Quaternion rotation = Quaternion.Euler(new Vector3(0f, 0f, r));
        body.MoveRotation(rotation);
    }
}
