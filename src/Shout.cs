/*
 * Sends the stored player name as a message form to the server's /shout endpoint when the object
 * starts. With Once set, it posts a single time; otherwise it posts again 15 seconds after each
 * request completes, for as long as the coroutine runs.
 */
using System.Collections;
using UnityEngine;

public class Shout : MonoBehaviour {

    public string Message;
    public bool Once = true;

    IEnumerator Start()
    {
        Message = PlayerPrefsWrapper.GetString("playerName");
        if (Once)
        {
            WWWForm form = new WWWForm();
            form.AddField("message", Message);
            string ServerUrl = PlayerPrefsWrapper.GetString("ServerUrl");
            WWW www = new WWW(ServerUrl + "/shout", form);
            yield return www;
        }
        else
        {
            while (true)
            {
                WWWForm form = new WWWForm();
                form.AddField("message", Message);
                string ServerUrl = PlayerPrefsWrapper.GetString("ServerUrl");
                WWW www = new WWW(ServerUrl + "/shout", form);
                yield return www;
                
                yield return new WaitForSeconds(15f);
            }
        }
    }

}
