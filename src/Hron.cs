using UnityEngine;

public class Hron : MonoBehaviour
{
    public float state;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        print(state);
    }
}
