/*
 * An empty component with no fields or behaviour.
 */
using UnityEngine;
using TMPro;
public class Server1 : MonoBehaviour
{
   
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

}
