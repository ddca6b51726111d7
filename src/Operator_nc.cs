using UnityEngine;

public class Operator_nc : MonoBehaviour
{
    float nektar1;
    Transform t;
    public string nic;
    // Start is called before the first frame update
    void Start()
    {
      t = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
       
               nektar1 = GameObject.FindGameObjectWithTag(nic).GetComponent<Dobicha>().nektar;
              t.localScale = new Vector3(1f, nektar1 * 0.0185f, -0.1f);
         
    }
}
