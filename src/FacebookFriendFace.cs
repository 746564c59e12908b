/*
 * Shows one friend's picture and a score text. setUserID starts a picture download and then a
 * score query built from the stored server URL, the application key, the level and the friend's
 * id. Update polls both requests each frame: the picture goes onto this object's UITexture, the
 * query's text goes into the child UILabel, and each finished or failed request is dropped.
 */
using UnityEngine;

public class FacebookFriendFace : MonoBehaviour
{
	private string userId;
	private WWW www;
	private WWW www2;

	public void setUserID (string id)
	{
		userId = id;
		string url = "https://graph.facebook.com/" + userId + "/picture";
		www = new WWW(url);
		updateScore();
	}

	public void updateScore() {
		string url = PlayerPrefsWrapper.GetString("ServerUrl");
		// newLevel calls this again for every face, so the query always uses the current level.
		// Assigning www2 replaces any query still pending.
		string query = url + "?application=" + Prefs.Manager.ApplicationKey + "&level=" + Prefs.Manager.Level + "&fb_id=" + userId;
		www2 = new WWW(query);
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (www != null)
		{
			if (www.isDone && www.error == null)
			{
				UITexture texture = GetComponent<UITexture>();
				if (texture != null)
				{
					// Copies the material before setting the texture, so the picture lands on this
					// face's own material and not on one that other faces may share.
					texture.material = new Material(texture.material);
					texture.material.mainTexture = www.texture;
				}
				UILabel label = GetComponentInChildren<UILabel>();
				if (label != null)
				{
					// The label is made visible only after the picture has arrived.
					label.enabled = true;
				}
				www = null;
			}
			if (www != null && www.error != null)
			{
				if (Manager.Instance != null && !Manager.Instance.Release)
				{
					Debug.Log(www.error);
				}
				www = null;
			}
		}
		if (www2 != null)
		{
			if (www2.isDone && www2.error == null)
			{
				UILabel label2 = GetComponentInChildren<UILabel>();
				if (label2 != null)
				{
					label2.text= www2.text;
				}
				www2 = null;
			}
		}
		if (www2 != null && www2.error != null) {
			if (Manager.Instance != null && !Manager.Instance.Release) {
				Debug.Log(www2.error);
			}
			www2 = null;
		}
	}
}
