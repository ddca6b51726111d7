/*
 * Moves a UI object and the rt object between fixed positions and toggles the Bear's
 * Player_Control. Escape always applies one fixed layout. The stage field decides what retry and
 * undo do: stage 0 toggles controlEnabled, and stage 1 moves rt instead. With any other stage
 * value, retry and undo do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms.Impl;

public class LevelResetter : MonoBehaviour
{
    public GameObject movingObject;
    public float stage;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            movingObject.transform.position = new Vector3(-1276, 0, 0);
            // Pressing Escape turns player control off no matter which stage is set.
            GameObject.Find("Bear").GetComponent<Player_Control>().controlEnabled = 0;
            GameObject.Find("rt").transform.position = new Vector3(963, 575, 0);
        }
    }
    public void retry()
    {
        if (stage == 0)
        {
            // Stage 0 retry turns control back on, and stage 0 undo turns it off again.
            movingObject.transform.position = new Vector3(-2276, 0, 0);
            GameObject.Find("Bear").GetComponent<Player_Control>().controlEnabled = 1;

        }
        if (stage == 1)
        {
            movingObject.transform.position = new Vector3(-1195, 0, 0);
            GameObject.Find("rt").transform.position = new Vector3(963, 575, 0);
        }
    }
    public void undo()
    {
        if (stage == 0)
        {
            movingObject.transform.position = new Vector3(963, 575, 0);
            GameObject.Find("Bear").GetComponent<Player_Control>().controlEnabled = 0;
        }
        if (stage == 1)
        {
            movingObject.transform.position = new Vector3(963, 535, 0);
            GameObject.Find("rt").transform.position = new Vector3(-1276, 0, 0);
        }
    }
}
