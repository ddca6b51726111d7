/*
 * On each physics step, passes a username to the perehod component on the object named "1". A name
 * already stored in preferences sets its state to 0. Otherwise a non-empty field entry is passed
 * along with state 1.
 */
using UnityEngine;
using TMPro;

public class UsernameForm : MonoBehaviour
{
    public TMP_InputField usernameField;
    public string input_text;
    // Start is called before the first frame update
    void Start()
    {
    }
    void FixedUpdate()
    {
        if (PlayerPrefs.HasKey("username_"))
        {
            GameObject.Find("1").GetComponent<perehod>().state=0;
            GameObject.Find("1").GetComponent<perehod>().username=PlayerPrefs.GetString("username_");
        }
        input_text=usernameField.text;
            if(!string.IsNullOrEmpty(usernameField.text)&&!PlayerPrefs.HasKey("username_"))
         {
            GameObject.Find("1").GetComponent<perehod>().state=1;
            GameObject.Find("1").GetComponent<perehod>().username=input_text;
            print("g");
            // The assignment inside print sets state once more and prints the assigned value, 1.
            print(GameObject.Find("1").GetComponent<perehod>().state=1);
         }
    }
}
