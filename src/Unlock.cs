/*
 * While state is 0, requests destruction of lockObject half a second later, and repeats the
 * request every frame until the object is gone.
 */
using UnityEngine;

public class Unlock : MonoBehaviour
{
    public float state;
    public GameObject lockObject;
    public GameObject icon;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    if(state==0)
        {
        Destroy(lockObject,0.5f);
        }
    }
}
