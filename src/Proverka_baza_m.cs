/*
 * Holds two inspector links, one to a GameObject and one to another Proverka_baza_m, so instances
 * can reference each other.
 */
using UnityEngine;

public class Proverka_baza_m : MonoBehaviour
{
    public GameObject targetObject;
    public Proverka_baza_m neighbor;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
