/*
 * Whenever no object tagged Dirizabl exists, spawns airshipPrefab at the X and Z of the object
 * named Start, at a random height up to 10 units below it. The check runs every frame, so a
 * replacement appears as soon as the last airship is gone, provided the prefab carries that tag.
 */
using UnityEngine;

public class Star_D : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject airshipPrefab;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(GameObject.FindGameObjectWithTag("Dirizabl")==null)
        {
        // The float overload of Random.Range can return either end of the range, so with Start at
        // y 4 the spawn height lies between -6 and 4.
        Instantiate(airshipPrefab,new Vector3(GameObject.Find("Start").GetComponent<Transform>().position.x,Random.Range(GameObject.Find("Start").GetComponent<Transform>().position.y-10,GameObject.Find("Start").GetComponent<Transform>().position.y),GameObject.Find("Start").GetComponent<Transform>().position.z),Quaternion.identity);
        print("Create");
        }
        
    }
}
