/*
 * Destroys blockObject half a second after state reaches 0. ReleaseIfUnlocked sets state to 0 once
 * the Razbloc on targetBlock is already at 0, so unlocks pass from block to block.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Networking;


public class Razbloc : MonoBehaviour
{
    public GameObject targetBlock;
    public GameObject icon;
    public GameObject blockObject;
    public float state;
    // Start is called before the first frame update
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        if(state==0&&blockObject!=null)
        {
        // This runs on every frame while state is 0, until the destroyed object compares equal to
        // null.
        Destroy(blockObject,0.5f);
        }
    }
    public void ReleaseIfUnlocked()
    {
        if(targetBlock.GetComponent<Razbloc>().state==0)
        {
            state=0f;
        }
    }
}
