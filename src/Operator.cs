using UnityEngine;
using  UnityEngine.SceneManagement;


public class Operator : MonoBehaviour
{
    public string namee;
    // Start is called before the first frame update
    void Start()
    {
          
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LoadConfiguredScene()
    {
        SceneManager.LoadScene(namee);
    }
}
