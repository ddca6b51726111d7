/*
 * Launches the body once at a random angle: it rotates the body and applies an impulse along the
 * rotated right direction.
 */
using UnityEngine;

public class RandomSpinner : MonoBehaviour
{
    Rigidbody2D rd;
    public float speed;
    public float moveSpeed;
    public float moveSpeedMultiplier;

    void Start()
    {
        rd = GetComponent<Rigidbody2D>();
        moveSpeed = Random.Range(1f, 180f);
        Quaternion currentRotation = Quaternion.Euler(new Vector3(0f, 0f, moveSpeed));
        rd.MoveRotation(currentRotation);
        // Scaling by speed sets the impulse size; for example, an angle of 90 pushes straight up.
        rd.AddForce(currentRotation * Vector3.right * speed, ForceMode2D.Impulse);
    }

    void Update()
    {
    }
}
