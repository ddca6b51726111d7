using UnityEngine;

public class Cut : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.HasKey("username_") == true)
        {
            Destroy(gameObject, 0.5f);
        }
    }
}
