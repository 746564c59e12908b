/*
 * Keeps this object alive across scene loads and, once at startup, asks the server whether an ad
 * should play only once, storing the answer in the static PlayAdOnce flag.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;
using System.Xml.Schema;

public class AdConfig :MonoBehaviour {
	
	/// <summary>
	/// Stays false unless a successful request returns a chosen entry exactly equal to "true".
	/// </summary>
	public static bool PlayAdOnce = false;
	
	void Start() {
		DontDestroyOnLoad(gameObject);
		StartCoroutine( GetURls2( PlayerPrefsWrapper.GetString("ServerUrl") + "/links/getby/facebook/PlayAdOnce/all" ) ) ;
	}
	IEnumerator GetURls2(string url) {
		WWW www = new WWW(url);
		yield return www;
		if (www.error != null)
		{
			var gui = FindObjectOfType(typeof(GUIManager)) as GUIManager;
			if(gui)gui.ShowMessage("error in getting urls \n"+www.error,3,Color.red);
			yield break;
		}
					
		if (www.text != null) {
			try{
				var urls = LitJson.JsonMapper.ToObject<Share.URLs2 >(www.text);
				if (urls.reply.Length > 0) {
					// One reply entry is picked at random; with ["true","false"], each has even
					// odds, so the flag can differ between launches.
					string aurl=urls.reply [UnityEngine.Random.Range(0, urls.reply.Length)];
					Debug.Log ("AdConfig : " + aurl);
					if (!string.IsNullOrEmpty(aurl)) {
						PlayAdOnce = aurl == "true";
					} 
					else 
					{
						Debug.LogError ("empty aurl");
					}
				} 
				else 
				{
					Debug.LogError ("empty urls.reply");
				}
			}catch (LitJson.JsonException e) {
				Debug.LogException(e);
			}
		}
		else {
			Debug.LogError ("empty reply ");
		}
	}
}
