/*
 * Start only assigns three local strings: an app ID, a secret and a number.
 */
using UnityEngine;

public class RegisterPushNotification : MonoBehaviour {

	// Use this for initialization
	void Start () {
		string APP_ID = "YOUR_APP_ID";
		string APP_SECRET  ="YOUR_APP_SECRET";
		string GOOGLE_NUMBER  ="optional";
	}
}
