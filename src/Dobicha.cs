/*
 * Gathers and delivers nectar through 2D collisions. Holding E against an object tagged with namee
 * starts filling, and Update adds 0.1 per frame up to ogranic. Holding E against a "Trig" object
 * moves 0.1 per contact step into its Miod component. When the contact ends, any nectar delivered
 * is saved through the Saver on "Base" and logged to the server.
 */
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

public class Dobicha : MonoBehaviour
{
    public string namee;
    Rigidbody2D rd;
    public float nektar;
    public float ogranic;
    float flag1;
    float flag;
    float flag2;
    string username;
    float addedNektar;
    public SpriteRenderer spriteRenderer;
    public Sprite mySprite2;
    public Sprite mySprite;
    public string result;
    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer.sprite = mySprite2;
        rd = GetComponent<Rigidbody2D>();
        if (PlayerPrefs.HasKey("knektar_") == true)
        {
            // The current field value is only the fallback; it is not used because the key was
            // checked above.
            nektar = PlayerPrefs.GetFloat("knektar_", nektar);
            print("Yes");
            print(nektar);
        }
        username = PlayerPrefs.GetString("username_", username);
    }

    // Update is called once per frame
    void Update()
    {
        // The check allows one step past the cap, which the next block clamps; for example,
        // ogranic 10 and nektar 9.95 become 10.05 and then 10.
        if (flag == 1 && nektar < ogranic+1)
        {
            nektar += 0.1f;
        }
        if (nektar> ogranic)
        {
            nektar=ogranic;
        }
    }
    void OnCollisionStay2D(Collision2D collision)
    {
        // The flag == 0 check means only the first E press during a contact switches the sprite
        // and starts filling.
        if (collision.gameObject.tag == namee && Input.GetKey(KeyCode.E) && flag == 0)
        {
            flag = 1;
            spriteRenderer.sprite = mySprite;
        }
        if (collision.gameObject.tag == "Trig")
        {
            if (Input.GetKey(KeyCode.E) && nektar > 0 && flag1 == 0)
            {
                flag1 = 1;
            }
            // Transfer continues while the Miod's nektar is below its nektarSpeed and this object
            // still holds nectar.
            if (flag1 == 1 && nektar > 0 && collision.gameObject.GetComponent<Miod>().nektar < collision.gameObject.GetComponent<Miod>().nektarSpeed)
            {
                collision.gameObject.GetComponent<Miod>().nektar += 0.1f;
                nektar -= 0.1f;
                addedNektar += 0.1f;
            }
            if(flag1 == 1)
            {
                // Once nectar reaches zero or below, delivery stops until E is pressed again.
                if (nektar == 0 || nektar < 0)
                {
                    flag1 = 0;
                }
            }
            // flag2 records whether the latest contact was a "Trig" object; any other contact sets
            // it back to 1.
            flag2 = 0;
        }
        else
        {
            flag2 = 1;
        }
    }
    void OnCollisionExit2D(Collision2D collision)
    {
        // Every contact exit resets filling, delivery and the sprite, whichever object was
        // touched.
        flag = 0;
        flag1 = 0;
        spriteRenderer.sprite = mySprite2;
        if (flag2 == 0 && addedNektar!=0)
        {
            GameObject.Find("Base").GetComponent<Saver>().SaveProgress();
            flag2 = 1;
            // The coroutine builds its JSON before its first yield, so the reset of addedNektar
            // below does not change the reported amount.
            StartCoroutine(Upload());
        }
        addedNektar = 0;
    }
    IEnumerator Upload()
    {
        // The amount is rounded, for example 3.3 delivered gives "+3"; the JSON is built the same
        // way as in the other upload methods.
        var data = "{ 'comment': 'Add nektar in Base',  'player_name': '".Replace("'", "\"") + JsonEscape(username) + "',   'resources_changed': {       'added_nektar_in_base': '+".Replace("'", "\"") + Mathf.Round(addedNektar) + "'   }}".Replace("'", "\"");
        {
            

            using (var request = UnityWebRequest.Post("https://game-api.example/api/games/GAME_ID_PLACEHOLDER/logs/", data, "application/json"))
            {
                yield return request.SendWebRequest();
                if (request.result != UnityWebRequest.Result.Success)
                {
                    Debug.LogError(request.error);
                    Debug.LogError(request.result);
                }
                    else
                        Debug.Log("Form upload complete!");
            }

        }
    }
    /// <summary>
    /// Null becomes an empty string; quotes, backslashes and characters below 0x20 are escaped, and
    /// other characters pass through unchanged.
    /// </summary>
    private static string JsonEscape(string value)
    {
        if (value == null) return string.Empty;
        var sb = new StringBuilder();
        foreach (char c in value)
        {
            if (c == '"') sb.Append("\\\"");
            else if (c == '\\') sb.Append("\\\\");
            else if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4"));
            else sb.Append(c);
        }
        return sb.ToString();
    }
}
