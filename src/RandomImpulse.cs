using UnityEngine;
public class RandomImpulse : MonoBehaviour 
{ 
   public GameObject targetObject;
    float f;
    float Z;
    Rigidbody2D rd;
    // Start is called before the first frame update
    void Start()
    {
        f = Random.Range(10, 30);
        Z = Random.Range(1f, 5f);
        rd = GetComponent<Rigidbody2D>();
        rd.position = new Vector3(rd.position.x, rd.position.y, 12);
        rd.AddForce(transform.right*-f, ForceMode2D.Impulse);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
