using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu_game : MonoBehaviour
{
    Vector3 pos1 = new Vector3(0, 0, 0);
    Vector3 pos2 = new Vector3(100, 100, 0);
    Transform T;
    float state;
    // Start is called before the first frame update
    void Start()
    {
        
            T = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        print(T.position);
        
         if (Input.GetKey("escape") && state == 0)
         {
             ShowMenu();
         }
            
    }
    public void ShowMenu()
    {
        T.position = new Vector3(960, 540, 0);
        state = 1;
    }
    public void HideMenu()
    {
        T.position = new Vector3(100,100,0);
        state = 0;
    }
}
