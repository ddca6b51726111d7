/*
 * Drives the airship named "Dirizabl(Clone)", which starts with a random amount of honey. When
 * that amount is below miodMin and the Platform lies within 1000 units, the ship first lines up
 * with the platform's x and then descends at quarter speed. Within DockTolerance it is docked
 * (State 1). While docked, a nearby player pressing E pays nectar from the "Trigger_Mioda" Miod to
 * fill the ship. That earns 10 money, raises Miod's flag3 and sends the ship toward "Final". The
 * object is destroyed shortly after the ship passes x -134.
 */
using UnityEngine;

public class Operaotrd : MonoBehaviour
{
   public   float miod;
    public float miodMax;
    public float miodMin;
    GameObject platform;
    GameObject vrag;
    public float speed;
    public float flag;
    public float height;
    public float DockTolerance;
    public float State;
    public float reg;
    public float InteractionState;

    public float InteractRadius;
    // Start is called before the first frame update
    void Start()
    {
        // The float overload of Random.Range is used, so the start value lies from 0 to miodMax
        // inclusive.
        miod = Random.Range(0, miodMax);
        platform = GameObject.Find("Platform");
        vrag = GameObject.Find("Dirizabl(Clone)");
        vrag.transform.position = new Vector3(vrag.transform.position.x, vrag.transform.position.y, 0);
        InteractionState = 3;
        reg = 0;
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 vg = vrag.transform.position;
        Vector2 platformPosition = platform.transform.position;
        if (Vector2.Distance(platformPosition, vg) < 1000 && miod < miodMin)
        {
            vrag.transform.position = new Vector3(Vector2.MoveTowards(vg, platformPosition, speed * Time.deltaTime).x, vrag.transform.position.y, 0);
              
            // The x positions are compared after rounding, so the ship counts as aligned within
            // about half a unit.
            if (Mathf.Round(vg.x) == Mathf.Round(platformPosition.x))
            {
                if (flag == 0)
                {
                    vrag.transform.position = new Vector3(platformPosition.x, Vector2.MoveTowards(vg, platformPosition, (speed/4)* Time.deltaTime).y, 0);
                    print("g");
                    reg = 1;
                }

                // Once flag is 1 the descent branch stops, so the ship stays where it docked.
                if (Mathf.Abs(vrag.transform.position.y - platform.transform.position.y) < DockTolerance)
                {
                    flag = 1;
                    State = 1;
                    reg = 2;
                } 
                   
            }
                
        }
        // Both checks are strict, so honey exactly equal to miodMin neither docks nor leaves.
        if (miod > miodMin && State == 0)
        {
            vrag.transform.position = Vector2.MoveTowards(vg, GameObject.Find("Final").GetComponent<Transform> ().position, speed * Time.deltaTime);
            reg = 0;
        }
        if (vrag.transform.position.x < -134)
        {
            Destroy(gameObject, 0.5f);
        }
        if (State == 1 && Mathf.Abs(GameObject.FindGameObjectWithTag("Our_Player").transform.position.x - vrag.transform.position.x)<InteractRadius && Mathf.Abs(GameObject.FindGameObjectWithTag("Our_Player").transform.position.y - vrag.transform.position.y) < InteractRadius)
        {
            // The cost is the shortfall, and it must be strictly exceeded. Example: with miodMax
            // 100 and miod 30, more than 70 nectar is needed and exactly 70 is deducted.
            if (Input.GetKey(KeyCode.E) && GameObject.Find("Trigger_Mioda").GetComponent<Miod>().nektar > miodMax - miod)
            {
                GameObject.Find("Trigger_Mioda").GetComponent<Miod>().nektar -= miodMax - miod;
                miod = miodMax;
                GameObject.Find("Trigger_Mioda").GetComponent<Miod>().money +=10;
                GameObject.Find("Trigger_Mioda").GetComponent<Miod>().flag3 = 1;
              
                State = 0;
                InteractionState =1;
            }
            else if (Input.GetKey(KeyCode.E))
            {
                // InteractionState is 3 at start, 1 after a refuel and 0 after an E press without
                // enough nectar.
                InteractionState = 0;
            }
        }
    }
    
}
