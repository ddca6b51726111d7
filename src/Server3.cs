/*
 * Holds a configurable url field and a coroutine S that sends a fixed resources payload by PUT to
 * the players endpoint and logs whatever the server returns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.Networking;


public class Server3 : MonoBehaviour
{
    
    [SerializeField] private string url; // Адрес POST запроса
 
    // Start is called before the first frame update
    void Start()
    {
        
    }
 
    IEnumerator S()
    {
        using UnityWebRequest request = UnityWebRequest.Put("https://gamedev-api.example/api/games/YOUR_GAME_ID/players/player_one/", "{'resources': {   'miod': 0,'crusta':0,'crustb':0,  'nektar': 43 ,'kriomiod': 0}}".Replace("'","\""));
        // Устанавливаем заголовок
        request.SetRequestHeader("Content-Type", "application/json; charset=UTF-8");
        // The reply body is logged after the wait whatever the result, without checking for
        // errors.
        yield return request.SendWebRequest();
        //Вывод информации
        Debug.Log(request.downloadHandler.text);
    }
}
