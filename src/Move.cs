using UnityEngine;

public class Move : MonoBehaviour
{
    Rigidbody2D rd;
    Transform t;

    // Start is called before the first frame update
    void Start()
    {
        rd = GetComponent<Rigidbody2D>();
        rd.AddForce(transform.right * Random.Range(1, 3)*10, ForceMode2D.Impulse);
        t = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (t.position.x > 2500)
            t.position = new Vector3(-2500, t.position.y, t.position.z);
        if (t.position.x  < -2500)
            t.position = new Vector3(2500, t.position.y, t.position.z);
    }
}
