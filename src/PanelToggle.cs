using UnityEngine;

public class PanelToggle : MonoBehaviour
{
    public float state;
    public GameObject panel;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        print(state);
    }
    public void ShowPanel()
    {
        panel.GetComponent<RectTransform>().position = new Vector3(880, 470, 0);
        state = 1;
    }
    public void HidePanel()
    {
        panel.GetComponent<RectTransform>().position = new Vector3(9120, 0, 0);
        state = 0;
    }
}
