using UnityEngine;

public class Demo_Move : MonoBehaviour
{
    public Rigidbody2D rd;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        rd = GetComponent<Rigidbody2D>();
        rd.AddForce(transform.right * -speed, ForceMode2D.Impulse);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
