/*
 * Login and signup screen. loadp registers a new player name with starting resources, and on
 * success stores it as "username_". TryLogin either enters scene namee after a fresh signup, or
 * checks a stored name with a GET and loads the scene on success. StartDeleteProfile wipes all
 * local prefs and asks the server to delete the player. The error box "Tekster" is hidden by
 * moving it off-screen to x 3000 and shown by moving it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class perehod : MonoBehaviour
{
    public string namee;
    public float state;
    public string username;
    public string page;
    public string CompareName;
    public string url;
    /// <summary>
    /// This becomes 1 only after a successful signup POST and 0 after a failed one.
    /// </summary>
    public float SignupSucceeded;
    private string zapros;
    public TMP_Text UsernameLabel;
    public TMP_Text Vivod1;
    GameObject errorBox;
    float signal;
    float rect;
    void Start()
    {
        signal = 1;
        print(PlayerPrefs.GetString("username_", username));
        
        UsernameLabel.text = username;
        print(username);
        print("https://api.gamelogs.example/api/games/GAME_ID_PLACEHOLDER/players/" +username+"/");
        // A stored "signalerror_" key only switches signal to 0 and logs a message.
        if (PlayerPrefs.HasKey("signalerror_"))
        {
            signal = 0;
            Debug.Log("Error conected. Server is not avalibal now. Please, play with save fale.");
        }
        errorBox = GameObject.Find("Tekster");
        errorBox.GetComponent<RectTransform>().position = new Vector3(3000, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        UsernameLabel.text = username;
    }
    IEnumerator DeleteProfile()
    {
         
        PlayerPrefs.DeleteKey("username_");
        // Local data is cleared before the DELETE is sent, whatever the server replies.
        PlayerPrefs.DeleteAll();
        // EscapeDataString keeps the name a single path segment. Example: "a b" becomes "a%20b".
        using var request = UnityWebRequest.Delete("https://api.gamelogs.example/api/games/GAME_ID_PLACEHOLDER/players/" + System.Uri.EscapeDataString(username ?? "") + "/");
        yield return request.SendWebRequest();

    }
   public void StartDeleteProfile()
    {
        StartCoroutine(DeleteProfile());
    }

        public void TryLogin()
    {
        // All five conditions must hold. The one on object "9" reads its PanelToggle state.
        if (state == 1 && GameObject.Find("9").GetComponent<PanelToggle>().state == 0 && username != CompareName && SignupSucceeded == 1 && !PlayerPrefs.HasKey("username_"))
        {
            PlayerPrefs.SetString("username_", username);

            SceneManager.LoadScene(namee);
        }
        // The first block may have just stored the key, so this check can also pass in the same
        // call.
        if (PlayerPrefs.HasKey("username_"))
        {
            StartCoroutine(GetRequest("https://api.gamelogs.example/api/games/GAME_ID_PLACEHOLDER/players/" + System.Uri.EscapeDataString(username ?? "") + "/"));
            print(username);
        }
    }
    public void loadp()
    {
        // Registration is attempted only while no username is stored.
        if (!PlayerPrefs.HasKey("username_"))
        {
            StartCoroutine(Upload());
            print("h");
           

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
    IEnumerator Upload()
    {
        // A new player starts with 42 nectar, 0 shop honey, 0 of the resource named kriomiod and
        // 100 money.
        zapros = "{'name':'".Replace("'", "\"") + JsonEscape(username) + "',  'resources': {     'nektar': 42 , 'miodinshop': 0,'kriomiod': 0,'money': 100}}".Replace("'", "\"");
        
        using (UnityWebRequest www = UnityWebRequest.Post("https://api.gamelogs.example/api/games/GAME_ID_PLACEHOLDER/players/",zapros, "application/json"))
        {
          yield return www.SendWebRequest();

            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError(www.error);
                // On failure the message is shown by moving the error box to (1093, 789).
                SignupSucceeded = 0; print("Произошла ошибка. Такое имя пользователя уже есть или вы не подключены к Интернету. Пожалуйста, повторите попытку."); Vivod1.text = "Произошла ошибка. Такое имя пользователя уже есть. Пожалуйста, повторите попытку."; errorBox.GetComponent<RectTransform>().position = new Vector3(1093, 789, 0);
            }
            else
            {
                Debug.Log("Form upload complete!");
                SignupSucceeded = 1;
                print(username);
                // On success the name is stored and the error box is hidden again.
                PlayerPrefs.SetString("username_", username);
                errorBox.GetComponent<RectTransform>().position = new Vector3(3000, 0, 0);
            }
        }
    }
    /// <summary>
    /// The request URL is built from the username field. The uri argument only labels errors with
    /// its last path segment, so ".../players/bob/" gives "bob".
    /// </summary>
    IEnumerator GetRequest(string uri)
    {
        using (UnityWebRequest webRequest = UnityWebRequest.Get("https://api.gamelogs.example/api/games/GAME_ID_PLACEHOLDER/players/" + System.Uri.EscapeDataString(username ?? "") + "/"))
        {
            // Request and wait for the desired page.
            yield return webRequest.SendWebRequest();

            string[] pages = uri.TrimEnd('/').Split('/');
            int page = pages.Length - 1;

            switch (webRequest.result)
            {
                case UnityWebRequest.Result.ConnectionError:
                case UnityWebRequest.Result.DataProcessingError:
                    Debug.LogError(pages[page] + ": Error: " + webRequest.error);
                    break;
                case UnityWebRequest.Result.ProtocolError:
                    Debug.LogError(pages[page] + ": HTTP Error: " + webRequest.error);
                    break;
                // Only a successful response loads scene namee; errors are just logged.
                case UnityWebRequest.Result.Success:
                    webRequest.downloadHandler.text.Split('"');
                    SceneManager.LoadScene(namee);
                    break;

            }
        }
    }
}
