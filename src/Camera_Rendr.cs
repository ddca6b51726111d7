/*
 * Switches between two cameras and moves named scene objects to match. The Show methods set
 * viewMode and reposition rt, Iss and either Gs or I52 (the Alt variants). Update then enables the
 * matching camera each frame.
 */
using UnityEngine;

public class Camera_Rendr : MonoBehaviour
{
    public Camera cameraOne;
    public Camera cameraTwo;
    public float viewMode;
    // Start is called before the first frame update
    void Start()
    {

    }
  
    // Update is called once per frame
    void Update()
    {
        // Mode 0 shows cameraTwo and mode 1 shows cameraOne; any other value leaves both cameras
        // as they were.
        if (viewMode == 0)
        {
            cameraOne.enabled = false;
            cameraTwo.enabled = true;
        }
        if (viewMode == 1)
        {
            cameraOne.enabled = true;
            cameraTwo.enabled = false;
        }
    }
    public void ShowViewOne()
    {
        
        viewMode = 0;
        // Each of these methods puts rt, Iss and one other object into opposite positions from its
        // paired method, and these positions are absolute world coordinates.
        GameObject.Find("rt").transform.position = new Vector3(-2220, 0, 0);
        GameObject.Find("Iss").transform.position = new Vector3(-4220, 0, 0);
        GameObject.Find("Gs").transform.position = new Vector3(963, 575, 0);
    }
    public void ShowViewTwo()
    {
        viewMode = 1;
        GameObject.Find("rt").transform.position = new Vector3(963, 575, 0);
        GameObject.Find("Iss").transform.position = new Vector3(980, 560, 0);
        GameObject.Find("Gs").transform.position = new Vector3(-2220, 0, 0);
    }
    public void ShowViewOneAlt()
    {
        viewMode = 0;
        GameObject.Find("rt").transform.position = new Vector3(-2220, 0, 0);
        GameObject.Find("Iss").transform.position = new Vector3(-4220, 0, 0);
        GameObject.Find("I52").transform.position = new Vector3(963, 575, 0);
    }
    public void ShowViewTwoAlt()
    {
        viewMode = 1;
        GameObject.Find("rt").transform.position = new Vector3(963, 575, 0);
        GameObject.Find("Iss").transform.position = new Vector3(980, 560, 0);
        GameObject.Find("I52").transform.position = new Vector3(-2220, 0, 0);
    }
}
