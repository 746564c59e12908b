/*
 * Links the game's sharing screen to the Facebook and Twitter plugins on Android. Start hides the
 * dialogs, initialises both plugins and fetches a share text, while OnEnable subscribes to the
 * plugins' login and request events. Update handles a one-time session check, polls the two avatar
 * downloads, and asks for "me" while a Facebook session is valid; getMeHandler then requests the
 * friends list, and getFriendsHandler fills the grid with FacebookFriendFace objects. PostScore
 * pauses the game and shows a screenshot in the submit dialog. SubmitScore encodes that screenshot
 * as JPEG and posts it with the typed message to both services.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FacebookUIManager : MonoBehaviour 
{
	public GameObject msgDlg = null;
	public UILabel msgLabel = null;

	public GameObject sbmDlg = null;
	public UITexture sbmImage = null;
	public UILabel sbmLabel = null;
	public UIInput msgInput = null;

	public GameObject cnfDlg = null;
	
	public UITexture fbIcon = null;
	public UITexture twIcon = null;

	public UIGrid fbGrid = null;
	public GameObject fbPrefab = null;

	public Camera scrShtCam = null;

	public UnityEngine.Material waitMaterial = null;

	/// <summary>
	/// The Facebook avatar download, started by getMeHandler. Update polls it and sets it back to
	/// null once it is done.
	/// </summary>
	private WWW www = null;
	/// <summary>
	/// The Twitter avatar download, started by twitterRequestSucceededEvent and polled the same way
	/// in Update.
	/// </summary>
	private WWW www2 = null;

	/// <summary>
	/// Set by the session and reauthorisation events. Update uses it, together with a valid
	/// session, to decide whether to fetch "me".
	/// </summary>
	private bool loggedIn = false;
	/// <summary>
	/// True while a "me" request is in flight, so Update does not send the same request again every
	/// frame.
	/// </summary>
	private bool requestMe = false;
	/// <summary>
	/// Set once "me" succeeds. Each login resets it, which makes Update fetch "me" again.
	/// </summary>
	private bool completedMe = false;
	private string userId;

	private Texture2D screen = null;

	/// <summary>
	/// Stops PostScore from running again until hideSbmDialog clears it.
	/// </summary>
	private bool submit = false;

	private string screenshotFilename = "someScreenshot.png";

	public UILabelDynamic fbBtnLabel = null;
	public UILabelDynamic twBtnLabel = null;

    /// <summary>
    /// Makes the session checks run on the first Update only, which comes after Start has called
    /// init on both plugins.
    /// </summary>
    private bool once = true;
	
	/// <summary>
	/// Static, so a text fetched earlier is still there for a later instance. Start shows it at
	/// once, before the new fetch finishes.
	/// </summary>
	private static string facebookShareText = string.Empty;

	void OnStart()
	{
		Debug.Log("FacebookUIManager OnStart");
	}
	
	void OnDestroy()
	{
		Debug.Log("FacebookUIManager OnDestroy");
	}

    public string UserID
    {
        get { return userId; }
    }

	void completionHandler( string error, object result )
	{
		if( error != null )
		{
			if (Manager.Instance != null && !Manager.Instance.Release)
			{
				Debug.Log(error);
			}
		}
		else
			ResultLogger.logObject( result );
	}

	void getFriendsHandler( string error, object result )
	{	
		if (Manager.Instance != null && !Manager.Instance.Release)
		{
			Debug.Log("0");
		}
		if( error != null )
		{
			if (Manager.Instance != null && !Manager.Instance.Release)
			{
				Debug.Log(error);
			}
		}
		else
			ResultLogger.logObject( result );
		
		// Builds faces only when the result is a Hashtable with a "data" list. Each entry must
		// carry an "id". A failed request may bring no result.
		if (result != null && result.GetType () == typeof(Hashtable))
		{
			if (Manager.Instance != null && !Manager.Instance.Release)
			{
				Debug.Log("1");
			}
			// If my app has friend permission
			// This hashtable is "data" content
			ArrayList arrayList = (ArrayList)((Hashtable)result)["data"];
			
			if (arrayList != null)
			{
				foreach (object o in arrayList)
				{
					if (Manager.Instance != null && !Manager.Instance.Release)
					{
						Debug.Log("2");
					}
					string id = ((Hashtable)o)["id"] as string;
					
					// Each friend gets a new prefab instance under the grid. Reposition after the
					// loop lays them all out.
					GameObject go = (GameObject)Instantiate(fbPrefab);
					UIDragObject drag = go.GetComponent<UIDragObject>();
					drag.target = fbGrid.transform;
					go.transform.parent = fbGrid.transform;
					go.transform.position = Vector3.zero;
					go.transform.rotation = Quaternion.identity;
					go.transform.localScale = new Vector3 (40, 40, 0);
					FacebookFriendFace ffb = go.GetComponent<FacebookFriendFace>();
					if (ffb != null)
					{
						if (Manager.Instance != null && !Manager.Instance.Release)
						{
							Debug.Log("3");
						}
						ffb.setUserID(id);
					}
				}
				fbGrid.Reposition();
			}
		}
	}

	void getMeHandler( string error, object result )
	{
		// Cleared on success and on error alike. After an error completedMe stays false, so Update
		// sends "me" again on the next frame while the session is still valid.
		requestMe = false;

		if( error != null )
		{
			if (Manager.Instance != null && !Manager.Instance.Release)
			{
				Debug.Log(error);
			}
		}
		else
		{
			completedMe = true;

			Hashtable hashtable = result as Hashtable;
			if (hashtable != null) {

				userId = hashtable["id"].ToString();

				string urlIMG = "https://graph.facebook.com/" + (hashtable["id"]) + "/picture";

				if (Manager.Instance != null && !Manager.Instance.Release)
				{
					Debug.Log(urlIMG);
				}
				www = new WWW(urlIMG);

				// The friends' faces are built from the friends of the user just read.
				Facebook.instance.graphRequest("me/friends", getFriendsHandler);
			}
		}
	}
	
	public void newLevel()
	{
		// Update Score List
		if (fbGrid != null) {
			// Every child of the grid must carry a FacebookFriendFace.
			for (int i = 0; i < fbGrid.transform.childCount; i++) {
				Transform t = fbGrid.transform.GetChild (i);
				t.GetComponent<FacebookFriendFace> ().updateScore ();
			}
		}
	}

	void hideSbmDialog()
	{
		submit = false;
		if (sbmDlg != null) {
			sbmDlg.SetActiveRecursively(false);
		}

		// Undoes PostScore's pause. If a CarMain exists and time is stopped, CarMain handles the
		// change; without one, timeScale is set back to 1 directly.
		CarMain main = FindObjectOfType(typeof(CarMain)) as CarMain;
		if (main) {
			if (Time.timeScale == 0.0f) {
				main.PauseGame ();
			}
		} else {
			Time.timeScale = 1.0f;
		}
	}

	void hideMsgDialog()
	{
		if (msgDlg != null) {
			msgDlg.SetActiveRecursively(false);
		}
	}
	
	void hideCnfDialog()
	{
		if (cnfDlg != null) {
			cnfDlg.SetActiveRecursively(false);
		}
	}

	void showMsgDialog(string msg)
	{
		if (msgDlg != null) {
			if (msgLabel != null) {
				msgLabel.text = msg;
			}
			msgDlg.SetActiveRecursively (true);
		}
	}

	void showSubmitDialog(string msg, Texture2D screen) {
		
		Debug.LogError ("showSubmitDialog");
		
		// Returns while the dialog is visible, so a second screenshot does not replace the first.
		if (sbmDlg.active) {
			return;
		}

		if (sbmDlg != null) {
			if (sbmLabel != null) {
				sbmLabel.text = msg;
			}
			if (sbmImage && screen != null) {
				sbmImage.material.mainTexture = screen;
			}
			sbmDlg.SetActiveRecursively (true);
		}
	}

	void showCnfDialog()
	{
		if (cnfDlg != null) {
			if (Manager.Instance != null && !Manager.Instance.Release)
			{
				Debug.Log("-------------------- showCnfDialog --------------------");
			}
			cnfDlg.SetActiveRecursively(true);
		}
	}

	void Update()
	{

	    if (once)
	    {
	        once = false;

            fbBtnLabel.TextKey = "Login";
            twBtnLabel.TextKey = "Login";

            fbIcon.enabled = false;
            twIcon.enabled = false;
            if (FacebookAndroid.isSessionValid())
            {
                facebookLogin();
            }
            if (TwitterAndroid.isLoggedIn())
            {
                StartCoroutine(GetTwitterFace());
            }
	    }

		if (www != null)
		{
			if (www.isDone)
			{
				if (fbIcon != null && www.texture != null && www.error == null)
				{
					// A new material keeps the avatar texture off waitMaterial, which
					// facebookLogin assigns to this icon.
					fbIcon.material = new Material(Shader.Find("Unlit/Transparent Colored"));
					fbIcon.material.mainTexture = www.texture; 
					fbIcon.enabled = true;
					fbBtnLabel.TextKey = "Logout";
				}
				www = null;
			}
			// A finished request was already set to null above, so this branch only handles a
			// request that has failed.
			if (www != null && www.error != null)
			{
				if(!Manager.Instance.Release)
				{
					Debug.Log(www.error);
				}
				www = null;
			}
		}

		// Runs every frame. While logged in with a valid session it sends "me" once and then keeps
		// showing the icon and "Logout"; otherwise it forgets the user and shows "Login".
		if(loggedIn && FacebookAndroid.isSessionValid())
		{
			if (!completedMe)
			{
				if (!requestMe)
				{
					requestMe = true;
					Facebook.instance.graphRequest("me", getMeHandler);	
				}
			}
			else
			{
				if (fbIcon != null)
				{
					fbIcon.enabled = true;
				}
				fbBtnLabel.TextKey = "Logout";
			}
		}
		else
		{
			// Makes UserID return null whenever there is no valid logged-in session.
			userId = null;
			if (fbIcon != null) {
				fbIcon.enabled = false;
			}
			fbBtnLabel.TextKey = "Login";
		}

		if (www2 != null) {
			if (www2.isDone) {
				if (twIcon != null && www2.texture != null) {
					twIcon.material = new Material (Shader.Find ("Unlit/Transparent Colored"));
					twIcon.material.mainTexture = www2.texture; 
					twIcon.enabled = true;
					twBtnLabel.TextKey = "Logout";
				}
				www2 = null;
			}
			if (www2 != null && www2.error != null) {
				if (!Manager.Instance.Release) {
					Debug.Log (www2.error);
				}
				www2 = null;
			}
		}		
	}

	/// <summary>
	/// Resets the request flags so that Update sends a fresh "me" request. waitMaterial stays on
	/// the icon until the avatar arrives.
	/// </summary>
	void facebookLogin()
	{
		loggedIn = true;
		completedMe = false;
		requestMe = false;

		fbIcon.material = waitMaterial;
		fbIcon.enabled = true;
		fbBtnLabel.TextKey = "Logout";
	}	

	void reauthorizationSucceededEvent()
	{
		loggedIn = true;
		completedMe = false;
		requestMe = false;
		
		fbIcon.material = waitMaterial;
		fbIcon.enabled = true;
		fbBtnLabel.TextKey = "Logout";
	}
	
	void reauthorizationFailedEvent( object error )
	{
		fbIcon.enabled = false;
		fbBtnLabel.TextKey = "Login";
	}	

	void facebookLoginFailed( object error )
	{
		fbIcon.enabled = false;
		fbBtnLabel.TextKey = "Login";
	}

	
	void facebookDidLogoutEvent()
	{
		hideCnfDialog();
		if (fbIcon != null) {
			fbIcon.enabled = false;
		}
		fbBtnLabel.TextKey = "Login";
	}

	void twitterLoginDidSucceedEvent( string username )
	{
		if(!Manager.Instance.Release)
			Debug.Log( username );
		twIcon.material = waitMaterial;
		twIcon.enabled = true;
		twBtnLabel.TextKey = "Logout";

		StartCoroutine(GetTwitterFace());
	}


	// Use this for initialization
	void Start ()
	{
		fbIcon.enabled = false;
		twIcon.enabled = false;

		fbBtnLabel.TextKey = "Login";
		twBtnLabel.TextKey = "Login";

		hideSbmDialog ();
		hideMsgDialog ();
		hideCnfDialog ();

		// Shows the cached text at once. getFacebookShareText overwrites it when its fetch
		// succeeds.
		msgInput.text = facebookShareText;
		
		StartCoroutine (getFacebookShareText ());
		
		FacebookAndroid.init(true);
		
		TwitterAndroid.init( ConfigFile.TwitterConsumerKeyAndroid, ConfigFile.TwitterConsumerSecretAndroid, "twitterplugin" );
	}

	private IEnumerator getFacebookShareText()
	{
		// A local request, separate from the avatar field of the same name.
		WWW www = new WWW(PlayerPrefsWrapper.GetString("ServerUrl") + "/links/getby/facebook/shareText/all");
		yield return www;
		if(www.error != null)
		{
			Debug.LogError("Can not get facebook share text " + www.error);
			yield break;
		}
		else if(www.text != null)
		{
			try {
				Share.URLs2 urls = LitJson.JsonMapper.ToObject<Share.URLs2>(www.text);
				if(urls.reply.Length > 0) {
					// Random.Range with ints excludes the upper bound, so three replies give an
					// index of 0, 1 or 2.
					string aurl = urls.reply[UnityEngine.Random.Range(0, urls.reply.Length)];
					Debug.Log("open : " + aurl);
					if(!string.IsNullOrEmpty(aurl)) {
						facebookShareText = aurl.Trim();
					} else {
						Debug.LogError("empty aurl");
					}
				} else {
					Debug.LogError("empty urls.reply");
				}
			} catch(LitJson.JsonException e) {
				Debug.LogException(e);
			}
		} else {
			Debug.LogError("empty reply ");
		}
		// Reached on a parse error or an empty reply as well, but not after a request error, where
		// yield break leaves the input unchanged.
		msgInput.text = facebookShareText;
	}

	void OnEnable()
	{
		// Removed in OnDisable, so the static plugin events stop calling into this object while
		// it is off, and added again each time it is on.
		FacebookManager.sessionOpenedEvent += facebookLogin;
		FacebookManager.loginFailedEvent += facebookLoginFailed;
		
		TwitterManager.loginSucceededEvent += twitterLoginDidSucceedEvent;
		TwitterManager.requestDidFinishEvent += twitterRequestSucceededEvent;
	}

	/*------------ ------------------------ ------------ OnDisable ------------ ------------ ------------ ------------*/
	void OnDisable()
	{
		FacebookManager.sessionOpenedEvent -= facebookLogin;
		FacebookManager.loginFailedEvent -= facebookLoginFailed;

		TwitterManager.loginSucceededEvent -= twitterLoginDidSucceedEvent;
		TwitterManager.requestDidFinishEvent -= twitterRequestSucceededEvent;
	}

	IEnumerator GetTwitterFace() {

		Dictionary<string,string> parameters = null;
		// Only sends the request. The reply comes back through twitterRequestSucceededEvent, which
		// looks for the profile image URL.
		TwitterAndroid.performRequest( "get", "/1/account/verify_credentials.json", parameters );
		yield break;
	}
	
	// Twitter Manager Binded
	void twitterRequestSucceededEvent( object response ) 
	{
		if (Manager.Instance != null && !Manager.Instance.Release)
		{
			Debug.Log("-------------------- twitterRequestSucceededEvent --------------------");
		}

		if (response.GetType () == typeof(Hashtable))
		{
			Hashtable htUser = (Hashtable)response;
			// Enumerating a Hashtable yields DictionaryEntry items. The loop stops at the first
			// "profile_image_url" key.
			foreach (object key in htUser) {
				DictionaryEntry entry = (DictionaryEntry)key;
				
				if (entry.Key.Equals("profile_image_url")) {
					if (Manager.Instance != null && !Manager.Instance.Release)
					{
						Debug.Log("-------------------- Twitter face :" + (string)entry.Value);
					}
					www2 = new WWW ((string)entry.Value);
					break;
				}
			}
		}
	}

	IEnumerator DoScreenShot()
	{
		// Waits for the end of the frame so that ReadPixels captures a fully rendered frame.
		yield return new WaitForEndOfFrame();
		
		screen = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		screen.ReadPixels(new Rect(0, 0, Screen.width , Screen.height), 0, 0);
		screen.Apply();

		float aspect = (float)Screen.width / (float)Screen.height;

		Vector3 size = sbmImage.transform.localScale;

		// Keeps the preview at the screen's shape. For example, a 1280x720 screen with a y scale
		// of 300 gives an x scale of about 533. The two-argument Vector3 sets z to 0.
		float width = size.y * aspect;

		sbmImage.transform.localScale = new Vector3(width, sbmImage.transform.localScale.y);

		showSubmitDialog("test", screen);
	}


	void PostScore()
	{
		Debug.Log (" Do submit score ");

		if (submit) {
			return;
		}
	
		// Set before the visibility check, so a call made while the dialog is already open still
		// leaves submit true until hideSbmDialog runs.
		submit = true;

		if (sbmDlg.active) {
			return;
		}

		Debug.Log("-------------------- PostScore --------------------");

		CarMain main = FindObjectOfType(typeof(CarMain)) as CarMain;
		if (main) {
			// Pauses through CarMain only when the game runs at normal speed or faster.
			// hideSbmDialog reverses this.
			if (Time.timeScale >= 1.0f) {
				main.PauseGame ();
			}
		} else {
			Time.timeScale = 0.0f;
		}

		// Show Dialog
		StartCoroutine(DoScreenShot ());
	}
	
	void SubmitScore()
	{
		Debug.Log (" SubmitScore ");

		string content = string.Empty;
		if(msgInput != null){
			content = msgInput.text;
			// A newline separates the typed message from anything the services add after it.
			content += '\n';
		}

		// Hide Dialog
		hideSbmDialog ();
		
		// Encodes the captured frame as JPEG at quality 75. The same bytes go to both services.
		JPGEncoder dorin = new JPGEncoder(screen, 75.0f);
		dorin.doEncoding();
		byte[] data = dorin.GetBytes();

		Facebook.instance.postImage(data, content, completionHandler);

		TwitterAndroid.postStatusUpdate(content, data);

		// Frees the captured texture; DoScreenShot makes a new one the next time.
		Object.Destroy (screen);
		screen = null;

		// Flurry
		Prime31.FlurryAnalytics.logEvent("Take Photo");
		// "Take Photo" is logged on every submit. The share events are logged only for services
		// that are logged in at this moment.
		if (FacebookAndroid.isSessionValid()) {
			Prime31.FlurryAnalytics.logEvent("Share Facebook");
		}
		if (TwitterAndroid.isLoggedIn()) {
			Prime31.FlurryAnalytics.logEvent("Share Twitter");
		}
	}
	
	void LoginToFB()
	{
		Debug.Log("LoginToFB");

		// The same button logs out when a session is valid and logs in otherwise.
		if (FacebookAndroid.isSessionValid()) {
			FacebookAndroid.logout();
			fbIcon.enabled = false;
			fbBtnLabel.TextKey = "Login";
		} else {
			FacebookAndroid.loginWithPublishPermissions(new string[] { "publish_stream", "email",  "user_birthday"});
		}
	}

	void LoginToTw()
	{
		if (TwitterAndroid.isLoggedIn ()) {
			TwitterAndroid.logout ();
			TwitterAndroid.init( "YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET", "twitterplugin" );

			twIcon.enabled = false;
			twBtnLabel.TextKey = "Login";
		} else {
			TwitterAndroid.showLoginDialog( false );
		}
	}

	/// <summary>
	/// Only logs the key and value, and only in non-release builds.
	/// </summary>
	void userDataRequestReceived( string key, object value )
	{
		if (Manager.Instance != null && !Manager.Instance.Release)
		{
			Debug.Log(key);
		}
		if (Manager.Instance != null && !Manager.Instance.Release)
		{
			Debug.Log(value.ToString());
		}
	}

}
