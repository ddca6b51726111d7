using UnityEngine;

public class Day_Night : MonoBehaviour
{
    Camera C;
    public float Time;
    // Start is called before the first frame update
    void Start()
    {
        C = GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
