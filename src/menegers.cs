/*
 * Loads the scene named by logo when ChangeScene is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menegers : MonoBehaviour
{
    public string logo;
    public void ChangeScene()
    {
        SceneManager.LoadScene(logo);
    }
}
