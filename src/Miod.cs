/*
 * Keeps the player's nectar, money and shop-honey totals, loading each from PlayerPrefs in Start
 * only when its key exists. Every physics step checks whether the object tagged "Our_Player" is
 * near the rocket. If E is pressed there with enough nectar, it spends 40 nectar, saves through
 * the "Base" Saver, posts a log entry and starts the flight. The rocket then moves toward the
 * "SPH" object with "Dum" trailing below it. Above y 300 the flight resets and 40 honey is banked
 * for the shop. Setting flag3 from outside requests one more save and log upload on the next step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;


public class Miod : MonoBehaviour
{
    /// <summary>
    /// Nectar balance. It is spent 40 per launch here, reduced by Operaotrd when refuelling, and
    /// clamped back to zero at the end of each step.
    /// </summary>
    public float nektar;
    public float nektarSpeed;
    public GameObject SpareObject;
    public float miod;
    /// <summary>
    /// A value of 1 allows a launch. It drops to 0 during a flight so that holding E across steps
    /// cannot launch twice, and returns to 1 when the rocket resets.
    /// </summary>
    public float state;
    public float speed;
    /// <summary>
    /// Half-width of a square around the rocket, tested on each axis separately rather than as a
    /// circular distance.
    /// </summary>
    public float TriggerRadius;
    public GameObject vrag;
    private float Xf; 
    private float rocketFlying;
    private float rt;
    public float money;
    public float shopmiod;
    public float Criomiod;
    public float crust1;
    public float crust2;
    string username;
    /// <summary>
    /// Set to 1 by Operaotrd after a refuel, then handled and cleared on the next FixedUpdate.
    /// </summary>
    public float flag3;
    void Start()
    {
        GameObject.Find("Dum").GetComponent<SpriteRenderer>().enabled = false;
        vrag = GameObject.Find("Rocket"); 
        state = 1f;
        Xf = 128f;
        rt = 1f;
        username= PlayerPrefs.GetString("username_",username);
        // The HasKey guards keep the Inspector values when no save exists yet.
        if (PlayerPrefs.HasKey("nektar_"))
        {
            nektar = PlayerPrefs.GetFloat("nektar_", nektar);
         print("Yes");
            print(nektar);
       }
        if (PlayerPrefs.HasKey("money_"))
        {
            money = PlayerPrefs.GetFloat("money_", money);
           
        }
        if (PlayerPrefs.HasKey("shopmiod_"))
        {
            shopmiod = PlayerPrefs.GetFloat("shopmiod_", shopmiod);
        }
        
    }

    void FixedUpdate()
    {
        Vector2 vg = vrag.transform.position;
        Vector2 VG1 = GameObject.FindGameObjectWithTag("SPH").transform.position;
        Vector2 DUM1 = GameObject.Find("Dum").transform.position;
        // Example: with TriggerRadius 5, a player offset of (3, 4) passes and an offset of (6, 0)
        // fails.
        if (Mathf.Abs(GameObject.FindGameObjectWithTag("Our_Player").transform.position.x - vrag.transform.position.x) < TriggerRadius && Mathf.Abs(GameObject.FindGameObjectWithTag("Our_Player").transform.position.y - vrag.transform.position.y) < TriggerRadius)
        {
            // The test is strictly greater than 40, so exactly 40 nectar is not enough to launch.
            if (Input.GetKey(KeyCode.E) && state == 1f && nektar > 40f)
            {
                state = 0f;
                nektar -= 40f;
                GameObject.Find("Base").GetComponent<Saver>().SaveProgress();
                StartCoroutine(Upload1());
                rocketFlying = 1;
            }
        }
        if (rocketFlying == 1)
        {
            // MoveTowards caps each step at speed*deltaTime and z is forced to 0. For example,
            // speed 50 and deltaTime 0.02 give at most 1 unit per step.
            vrag.transform.position = new Vector3(Vector2.MoveTowards(vg, VG1, speed * Time.deltaTime).x, Vector2.MoveTowards(vg, VG1, speed * Time.deltaTime).y, 0);
           GameObject.Find("Dum").GetComponent<SpriteRenderer>().enabled = true;
           // Dum's x moves from its own position, while its y copies the rocket's new y minus 4,
           // so it hangs 4 units below the rocket.
           GameObject.Find("Dum").transform.position = new Vector3(Vector2.MoveTowards(DUM1, VG1, speed * Time.deltaTime).x, Vector2.MoveTowards(vg, VG1, speed * Time.deltaTime).y-4, 0);
        }
        
        // Completing a flight puts the rocket back at (-52, 2) and writes the 40 banked honey to
        // PlayerPrefs at once.
        if (vrag.transform.position.y > 300)
        {
          
            rocketFlying = 0f;
            rt = 1;
            state = 1f;
            vrag.transform.position = new Vector3(-52, 2, 0);
            shopmiod += 40;
            PlayerPrefs.SetFloat("shopmiod_", shopmiod);
            GameObject.Find("Dum").GetComponent<SpriteRenderer>().enabled = false;
        }

        if (rocketFlying == 0f)
        {
           Xf = 1690;
        }
        if (vg.y > 30)
        {
            rt = 0;
            
        }
        if (rt == 0)
       {
            
            Xf += 0.09f;
        }
        if (rt == 1 && rocketFlying == 1f)
        {
            Xf = 128;
        }

        if (nektar < 0)
        {
            nektar = 0;
        }
        // The save runs before the upload is started, which mirrors the order used for a launch.
        if(flag3 == 1f)
        {
            GameObject.Find("Base").GetComponent<Saver>().SaveProgress();
            flag3 = 0;
            StartCoroutine(Upload());
        }

    }
    private static string JsonEscape(string value)
    {
        var sb = new System.Text.StringBuilder();
        foreach (char c in value ?? "")
        {
            if (c == '"' || c == '\\') sb.Append('\\').Append(c);
            else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
            else sb.Append(c);
        }
        return sb.ToString();
    }
    /// <summary>
    /// Each literal chunk has its own Replace call, because a member call binds tighter than +. So
    /// only the template's single quotes become double quotes, and apostrophes in the escaped
    /// username are left as they are. The body always reports +10 money; a failure is only logged.
    /// </summary>
    IEnumerator Upload()
    {
        using (UnityWebRequest www = UnityWebRequest.Post("https://api.gamelogs.example/api/games/GAME_ID_PLACEHOLDER/logs/", "{ 'comment': 'Add money to player. Refueling the Airship',  'player_name': '".Replace("'", "\"") + JsonEscape(username) + "',   'resources_changed': {       'added_money_to_player': '+".Replace("'", "\"") + Mathf.Round(10) + "'   }}".Replace("'", "\"") , "application/json"))
        {
            yield return www.SendWebRequest();
            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError(www.error);
            }
            else
            {
                Debug.Log("Form upload complete!");
            }
        }
    }
    /// <summary>
    /// Built the same way as Upload, this reports a fixed 40 nectar reduction for a launch.
    /// </summary>
    IEnumerator Upload1()
    {
        using (UnityWebRequest www = UnityWebRequest.Post("https://api.gamelogs.example/api/games/GAME_ID_PLACEHOLDER/logs/", "{ 'comment': 'Reduction of nectar. Launching a rocket into orbit.',  'player_name': '".Replace("'", "\"") + JsonEscape(username) + "',   'resources_changed': {       'Reduction_of_nectar': '-".Replace("'", "\"") + Mathf.Round(40) + "'   }}".Replace("'", "\""), "application/json"))
        {
            yield return www.SendWebRequest();
            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError(www.error);
            }
            else
            {
                Debug.Log("Form upload complete!");
            }
        }
    }
}
