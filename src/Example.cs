/*
 * Starts two identical GET coroutines to the players endpoint on start and logs each outcome. Both
 * requests are in flight at once, so their log lines can appear in either order. Each message is
 * labelled with the last path segment of the requested address.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class Example : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(GetRequest("https://gamedev-api.example/api/games/YOUR_GAME_ID/players/"));
        StartCoroutine(GetRequest("https://gamedev-api.example/api/games/YOUR_GAME_ID/players/"));
    }

    IEnumerator GetRequest(string uri)
    {
        //Адрес для запроса
        using (UnityWebRequest webRequest = UnityWebRequest.Get(uri))
        {
            // Request and wait for the desired page.
            yield return webRequest.SendWebRequest();
            //Начало проверки
            string[] pages = uri.TrimEnd('/').Split('/');
            // This is the index of the last element after a trailing '/' is dropped and the rest split
            // on '/'; for ".../players/bob/" the label is "bob".
            int page = pages.Length - 1;
            
            switch (webRequest.result)
            //Проверка на правильность ответа от сервера
            {
                // Connection and data-processing failures share one branch. HTTP status errors
                // arrive as ProtocolError. Only Success logs the response body.
                case UnityWebRequest.Result.ConnectionError:
                case UnityWebRequest.Result.DataProcessingError:
                    Debug.LogError(pages[page] + ": Error: " + webRequest.error);
                    break;
                case UnityWebRequest.Result.ProtocolError:
                    Debug.LogError(pages[page] + ": HTTP Error: " + webRequest.error);
                    break;
                case UnityWebRequest.Result.Success:
                    Debug.Log(pages[page] + ":Received: " + webRequest.downloadHandler.text);
                    break;
            }
        }
    }
}
