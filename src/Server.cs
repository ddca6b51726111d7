/*
 * An empty component with no fields or behaviour.
 */
using UnityEngine;

public class Server : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
