/*
 * Holds a single public miod value and has no behaviour of its own.
 */
using UnityEngine;

public class UP_M : MonoBehaviour
{
    public float miod;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
