using UnityEngine;

public class Move_Camera : MonoBehaviour
{
  public  float g;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Transform t = GetComponent<Transform>();
        if (Input.GetKey(KeyCode.W))
            {
            t.position += new Vector3(0, 0.1f*g, 0);
            }
        if (Input.GetKey(KeyCode.S))
        {
            t.position += new Vector3(0, -0.1f*g, 0);
        }
        if (Input.GetKey(KeyCode.A))
        {
            t.position += new Vector3(-0.1f * g, 0, 0);
        }
        if (Input.GetKey(KeyCode.D))
        {
            t.position += new Vector3(0.1f * g, 0, 0);
        }
    }
}
