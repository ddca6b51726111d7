using UnityEngine;

public class Malieculs : MonoBehaviour
{
    public float experience;
    public float state;
    Transform T;
    // Start is called before the first frame update
    void Start()
    {
        T = GetComponent<Transform>();
    }
    void Update()
    {
        Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
}
