/*
 * At start, reads the stored username and sends one PUT request to the remote players endpoint.
 * The JSON body names that user and carries fixed resource counts. The literal uses single quotes,
 * which are replaced with double quotes to form JSON. The coroutine waits for the reply and logs
 * either the error or a completion message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;


public class Proverka : MonoBehaviour
{  
    public string username;
    // Start is called before the first frame update
    void Start()
    {
        username=PlayerPrefs.GetString("username_");
        StartCoroutine(Upload());
    
    }
    IEnumerator Upload()
    {
        using(UnityWebRequest www = UnityWebRequest.Put("https://gamedev-api.example/api/games/YOUR_GAME_ID/players/player_one/", "{'name':'".Replace("'","\"")+username+"',  'resources': {     'nektar': 43 , 'miod': 0,'kriomiod': 0,'crusta':0,'crustb':0}}".Replace("'","\"")))
        {   
            print("{'name':'"+username+"',  'resources': {     'nektar': 43 , 'miod': 0,'kriomiod': 0,'crusta':0,'crustb':0}}".Replace("'","\""));
            www.SetRequestHeader("Content-Type", "application/json");
        // Yielding suspends the coroutine until the request finishes; the using block disposes the
        // request afterwards.
        yield return www.SendWebRequest();
        if (www.result != UnityWebRequest.Result.Success) {
            Debug.Log(www.error);
        }
        else {
            Debug.Log("Upload complete!");
        }
    }
    }
}
