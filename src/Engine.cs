using UnityEngine;

public class Engine : MonoBehaviour
{
    public float speed;
    public float height; 
    Rigidbody2D rd;
    Transform T;
    float flag;
    public float damping;
    // Start is called before the first frame update
    void Start()
    {
        rd = GetComponent<Rigidbody2D>();
        T = GetComponent<Transform>();
        flag = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
        if(T.position.y<height)
        {
            rd.AddForce(Vector2.up * speed/damping, ForceMode2D.Impulse);
        }
        if (T.position.y > height)
        {
            rd.AddForce(Vector2.up * -speed/damping, ForceMode2D.Impulse);
        }
    }
}
