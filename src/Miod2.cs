/*
 * Stretches this object vertically in proportion to the nectar held by the object tagged
 * TargetTag. Mode selects which component the value comes from, the scale factor and the fixed x
 * scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class Miod2 : MonoBehaviour
{
    float nektar1;
    Transform t;
    public string TargetTag;
    public float Mode;
    // Start is called before the first frame update
    void Start()
    {
        // Modes 0 and 2 use Transform and modes 1 and 3 use RectTransform. Any other Mode leaves t
        // unset, and Update then does nothing.
        if (Mode == 0)
          t = GetComponent<Transform>();
        if (Mode == 1)
          t = GetComponent<RectTransform>();
        if (Mode == 2)
            t = GetComponent<Transform>();
        if (Mode == 3)
            t = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Mode == 1)
        {
            nektar1 = Mathf.Round(GameObject.FindGameObjectWithTag(TargetTag).GetComponent<Dobicha>().nektar);
            // The value is read from Dobicha and rounded first. Example: 50 nectar times 0.0148
            // gives a height scale of 0.74.
            t.localScale = new Vector3(1f, nektar1 * 0.0148f, 1);
        }
        if (Mode == 0)
        {
            nektar1 = GameObject.FindGameObjectWithTag(TargetTag).GetComponent<Miod>().nektar;
            // Example: 500 nectar times 0.0014 gives 0.7. Modes 2 and 3 apply the same factor but
            // fix a different width.
            t.localScale = new Vector3(1f, nektar1 * 0.0014f, 1);
        }
        if (Mode == 2)
        {
            nektar1 = GameObject.FindGameObjectWithTag(TargetTag).GetComponent<Miod>().nektar;
            t.localScale = new Vector3(8f, nektar1 * 0.0014f, 1);
        }
        if (Mode == 3)
        {
            nektar1 = GameObject.FindGameObjectWithTag(TargetTag).GetComponent<Miod>().nektar;
            t.localScale = new Vector3(0.6667f, nektar1 * 0.0014f, 1);
        }
    }
  
}
