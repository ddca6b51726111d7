/*
 * Keeps game progress in device preferences and mirrors the player's resources on the remote
 * server. Start loads the stored username and nektar and fetches the player record. SaveProgress
 * writes nektar, money, shop stock, the Bear's nektar and the player's position, then starts a
 * fetch and a PUT upload together, so either can finish first. Values are read from the Miod on
 * Trigger_Mioda, the Dobicha on Bear and the object tagged pla_g, and all three must exist in the
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using TMPro;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class Saver : MonoBehaviour
{
    public float nektar;
    public string username;
    public string password1;
    public string elements;
    public string zapros;
    // Start is called before the first frame update
    public void Start()
    {
        // The username set in the inspector is the default when no name has been stored.
        username=PlayerPrefs.GetString("username_",username);
        // Reads 0 when nothing has been stored yet.
        nektar=PlayerPrefs.GetFloat("nektar_");
        print(username);
        StartCoroutine(GetRequest("https://gamedev-api.example/api/games/YOUR_GAME_ID/players/"));
    }
    public void SaveProgress()
    {
        PlayerPrefs.SetFloat("nektar_",GameObject.Find("Trigger_Mioda").GetComponent<Miod>().nektar);
        // Player_Control reads these two position keys on start to place the player.
        PlayerPrefs.SetFloat("playerX_",GameObject.FindGameObjectWithTag("pla_g").GetComponent<Transform>().position.x);
        PlayerPrefs.SetFloat("playerY_",GameObject.FindGameObjectWithTag("pla_g").GetComponent<Transform>().position.y);
        PlayerPrefs.SetFloat("money_",GameObject.Find("Trigger_Mioda").GetComponent<Miod>().money);
        PlayerPrefs.SetFloat("knektar_",GameObject.Find("Bear").GetComponent<Dobicha>().nektar);
        PlayerPrefs.SetFloat("shopmiod_",GameObject.Find("Trigger_Mioda").GetComponent<Miod>().shopmiod);
        StartCoroutine(GetRequest("https://gamedev-api.example/api/games/YOUR_GAME_ID/players/"+username+"/"));
        StartCoroutine(Upload());
        //Сохранение данных включая позицию игрока

    }
    /// <summary>
    /// With these keys removed, Player_Control leaves the player at its scene position on the next
    /// start.
    /// </summary>
    public void ClearSavedPosition()
    {
        PlayerPrefs.DeleteKey("playerX_");
        PlayerPrefs.DeleteKey("playerY_");
    }
    void FixedUpdate()
    {

    }

    IEnumerator Upload()
    {
        // The body carries rounded nektar and unrounded money from Miod. For nektar 12.6 and money
        // 5, resources read "nektar": 13, "miodinshop": 0, "kriomiod": 0, "money":5.
        using(UnityWebRequest www = UnityWebRequest.Put("https://gamedev-api.example/api/games/YOUR_GAME_ID/players/"+username+"/", "{'name':'".Replace("'","\"")+username+"',  'resources': {     'nektar': ".Replace("'","\"")+Mathf.Round(GameObject.Find("Trigger_Mioda").GetComponent<Miod>().nektar)+", 'miodinshop': 0,'kriomiod': 0,'money':".Replace("'","\"")+GameObject.Find("Trigger_Mioda").GetComponent<Miod>().money.ToString(System.Globalization.CultureInfo.InvariantCulture)+"}}".Replace("'","\"")))
        {   
            Debug.Log("{'name':'".Replace("'","\"")+username+"',  'resources': {     'nektar': ".Replace("'","\"")+Mathf.Round(GameObject.Find("Trigger_Mioda").GetComponent<Miod>().nektar)+", 'miodinshop': 0,'kriomiod': 0,'money':".Replace("'","\"")+GameObject.Find("Trigger_Mioda").GetComponent<Miod>().money+"}}".Replace("'","\""));
            www.SetRequestHeader("Content-Type", "application/json");
        yield return www.SendWebRequest();
        if (www.result != UnityWebRequest.Result.Success) {
            Debug.Log(www.error);
            // The response body is logged on failure as well as on success, so any error details
            // the server sends can be seen.
            Debug.Log(www.downloadHandler.text);
        }
        else {
            Debug.Log("Upload complete!");
            Debug.Log(www.downloadHandler.text);
        }
    }
    }
    /// <summary>
    /// The request always goes to the address built from username. uri is split only to label the
    /// log lines with its last segment.
    /// </summary>
    IEnumerator GetRequest(string uri)
    {
    //Адрес для запроса
    using (UnityWebRequest webRequest = UnityWebRequest.Get("https://gamedev-api.example/api/games/YOUR_GAME_ID/players/"+username+"/"))
    {
        // Request and wait for the desired page.
        yield return webRequest.SendWebRequest();
        //Начало проверки
        string[] pages = uri.TrimEnd('/').Split('/');
        int page = pages.Length - 1;
        switch (webRequest.result)
        //Проверка на правильность ответа от сервера
        {
            case UnityWebRequest.Result.ConnectionError:
            case UnityWebRequest.Result.DataProcessingError:
                Debug.LogError(pages[page] + ": Error: " + webRequest.error);
                break;
            case UnityWebRequest.Result.ProtocolError:
                Debug.LogError(pages[page] + ": HTTP Error: " + webRequest.error);
                break;
            case UnityWebRequest.Result.Success:
                Debug.Log(pages[page] + ":\nReceived: " + webRequest.downloadHandler.text);
                //Вывод информации в консоль
                Debug.Log(webRequest.downloadHandler.text);
                // Keeps the raw response in password1. The next line prints it with every
                // non-digit replaced by a space, so "a1b2" prints as " 1 2".
                password1=webRequest.downloadHandler.text;
                print(Regex.Replace(password1, @"[^\d]", " "));
                break;
        }
        
    }
    }
}
