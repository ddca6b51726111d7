/*
 * Runs one shop offer for nectar. Start sets a random price, which a purchase checks against the
 * money held by the Operator's Opers component. A successful BuyNectar updates money and nectar in
 * PlayerPrefs, moves the offer away and raises state1. On the next frame, Update starts three
 * uploads: two log entries and a full player resource record.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Text;
public class Byer : MonoBehaviour
{
    public float cena;
    public GameObject priceText;
    float state;
    public string[] pred;
    public string objec;
    float state1;
    // Start is called before the first frame update
    void Start()
    {
        transform.SetParent(GameObject.Find("uid").GetComponent<Transform>());
        // With int arguments Random.Range excludes the upper bound, so the price is a whole number
        // from 10 to 49.
        cena = Random.Range(10, 50);
        priceText.GetComponent<TMP_Text>().text = cena.ToString();
        state = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // state1 carries a purchase into the next frame; resetting it makes each purchase start
        // the three uploads only once.
        if (state1 == 1)
        {
            StartCoroutine(Upload());
            StartCoroutine(Upload1());
            StartCoroutine(Upload2());
            state1 = 0;
        }
    }
    public void BuyNectar()
    {
        // state stays 1 after a purchase, so each offer can be bought once; for example, money 30
        // and price 25 leave 5.
        if (GameObject.Find("Operator").GetComponent<Opers>().money >= cena && state == 0)
        {
            GameObject.Find("Operator").GetComponent<Opers>().money -= cena;
            state = 1;
            // Money is stored before the uploads run, so Upload2 reads the reduced value.
            PlayerPrefs.SetFloat("money_", GameObject.Find("Operator").GetComponent<Opers>().money);
            state1 = 1;
            // GetFloat returns 0 for a missing key, so the first purchase stores 10.
            PlayerPrefs.SetFloat("nektar_", PlayerPrefs.GetFloat("nektar_") + 10);
            gameObject.GetComponent<RectTransform>().position = new Vector3(10000, 0, 0);
        }
    }
    IEnumerator Upload()
    {
        {
           // Replace applies only to each literal piece, turning single quotes into JSON double
           // quotes; the escaped name is appended unchanged, so any apostrophes in it stay as they
           // are.
           var data = "{ 'comment': 'Add some nektar.Buy in The Orbital Shop.',  'player_name': '".Replace("'", "\"") + JsonEscape(PlayerPrefs.GetString("username_")) + "',   'resources_changed': {       'Add_of_honney': '+".Replace("'", "\"") + Mathf.Round(10) + "'   }}".Replace("'", "\"");
           using (var request = UnityWebRequest.Post("https://game-api.example/api/games/GAME_ID_PLACEHOLDER/logs/", data, "application/json"))
            {
                yield return request.SendWebRequest();
                if (request.result != UnityWebRequest.Result.Success)
                    Debug.LogError(request.error);
                else
                    Debug.Log("Form upload complete!");
            }

        }
    }
    IEnumerator Upload1()
    {
        // The price is sent as a quoted string, for example price 37 gives "-37".
        var data = "{ 'comment': 'Reduction of money. Buy in The Orbital Shop.',  'player_name': '".Replace("'", "\"") + JsonEscape(PlayerPrefs.GetString("username_")) + "',   'resources_changed': {       'Reduction_of_money': '-".Replace("'", "\"") + Mathf.Round(cena) + "'   }}".Replace("'", "\"");
        using (var request = UnityWebRequest.Post("https://game-api.example/api/games/GAME_ID_PLACEHOLDER/logs/", data, "application/json"))
        {
            yield return request.SendWebRequest();
            if (request.result != UnityWebRequest.Result.Success)
                Debug.LogError(request.error);
            else
                Debug.Log("Form upload complete!");
        }
    }
    IEnumerator Upload2()
    {
        {
            // Nectar is sent as a quoted string, while money is a bare number formatted with the
            // invariant culture so the decimal separator is a dot; miod and kriomiod are always 0.
            var data = "{'name':'".Replace("'", "\"") + JsonEscape(PlayerPrefs.GetString("username_")) + "',  'resources': {     'nektar': '".Replace("'", "\"") + Mathf.Round(PlayerPrefs.GetFloat("nektar_")) + "', 'miod': 0,'kriomiod': 0,'money':".Replace("'", "\"") + PlayerPrefs.GetFloat("money_").ToString(System.Globalization.CultureInfo.InvariantCulture) + "}}".Replace("'", "\"");
            using (var request = UnityWebRequest.Put("https://game-api.example/api/games/GAME_ID_PLACEHOLDER/players/" + PlayerPrefs.GetString("username_") + "/", data))
            {
                // The Put overload used takes no content type, so the JSON header is set here.
                request.SetRequestHeader("Content-Type", "application/json");
                yield return request.SendWebRequest();
                if (request.result != UnityWebRequest.Result.Success)
                {
                    Debug.Log(request.error);
                    Debug.Log(request.downloadHandler.text);
                }

                else
                {
                    Debug.Log("Upload complete!");
                    Debug.Log(request.downloadHandler.text);
                }

            }
        }
    }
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
