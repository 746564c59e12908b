/*
 * Builds the sharing panel in code on a started game and checks FacebookUIManager against the
 * test's server and the Facebook, Twitter and Flurry classes that record calls. The panel fetches
 * its share text from the server's shareText link when it starts. The other tests post a
 * screenshot with the typed text to both networks and toggle the two logins from the panel's
 * buttons. They also fill the friends grid with one face per friend, showing that friend's score
 * from the server.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Sharing through FacebookUIManager and FacebookFriendFace, with the game's server stand-in.
/// </summary>
public class SharingTests : ServerTest
{
	public SharingTests()
	{
		// The server answers each shareText request with this text, which the first test waits to
		// see logged as open : Play with me.
		server.Links["shareText"] = new List<string> { "Play with me" };
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	static T Part<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	// The sharing panel as the scene holds it, in the started game.
	static FacebookUIManager Panel()
	{
		GameObject root = new GameObject("Sharing");
		FacebookUIManager ui = root.AddComponent<FacebookUIManager>();
		ui.msgDlg = Child(root, "Message");
		ui.msgLabel = Part<UILabel>(ui.msgDlg, "Text");
		ui.cnfDlg = Child(root, "Confirm");
		ui.sbmDlg = Child(root, "Submit");
		ui.sbmLabel = Part<UILabel>(ui.sbmDlg, "Title");
		ui.msgInput = Part<UIInput>(ui.sbmDlg, "Input");
		ui.sbmImage = Part<UITexture>(ui.sbmDlg, "Shot");
		ui.sbmImage.material = new Material(Shader.Find("Unlit/Transparent Colored"));
		ui.sbmImage.transform.localScale = new Vector3(400, 300, 1);
		ui.waitMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
		ui.fbIcon = Part<UITexture>(root, "FacebookIcon");
		ui.twIcon = Part<UITexture>(root, "TwitterIcon");
		ui.fbBtnLabel = Part<UILabelDynamic>(root, "FacebookButton");
		ui.twBtnLabel = Part<UILabelDynamic>(root, "TwitterButton");
		ui.fbGrid = Part<UIGrid>(root, "Friends");
		// The Face object is the prefab the panel copies into the Friends grid for each friend,
		// with a Score label for that friend's best.
		ui.fbPrefab = Part<FacebookFriendFace>(root, "Face").gameObject;
		ui.fbPrefab.AddComponent<UIDragObject>();
		ui.fbPrefab.AddComponent<UITexture>().material = ui.waitMaterial;
		Part<UILabel>(ui.fbPrefab, "Score");
		// A frame runs the panel's start, which asks the server for the share text.
		Host.Frame();
		return ui;
	}

	// A server that answers one request with a web page instead of JSON.
	static string NotJson()
	{
		// Binding port 0 lets the system pick a free port, which is released at once so that
		// HttpListener can take it.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(url + "/");
		listener.Start();
		listener.BeginGetContext(result =>
		{
			HttpListenerResponse response = listener.EndGetContext(result).Response;
			byte[] page = Encoding.UTF8.GetBytes("<html>Bad gateway</html>");
			response.OutputStream.Write(page, 0, page.Length);
			response.Close();
			// The listener closes after its one answer.
			listener.Close();
		}, null);
		return url;
	}

	[Fact]
	public void TheShareTextComesFromTheServerAndStaysWhenItCannotBeRead()
	{
		StartGame("Sam");
		FacebookUIManager ui = Panel();
		WaitFor(() => Logged("open : Play with me"));
		Assert.Equal("Play with me", ui.msgInput.text);

		Object.Destroy(ui.gameObject);
		// The replacement server returns HTML, which fails JSON parsing, yet the new panel still
		// shows the text fetched earlier.
		PlayerPrefsWrapper.SetString("ServerUrl", NotJson());
		ui = Panel();
		WaitFor(() => Logged("JsonException"));
		Assert.Equal("Play with me", ui.msgInput.text);

		// With the server closed the request fails outright, and the text is still kept.
		server.Dispose();
		Object.Destroy(ui.gameObject);
		PlayerPrefsWrapper.SetString("ServerUrl", server.Url);
		ui = Panel();
		WaitFor(() => Logged("Can not get facebook share text"));
		Assert.Equal("Play with me", ui.msgInput.text);
	}

	[Fact]
	public void ALoggedInPlayerPostsTheScreenshotAndTextToBothNetworks()
	{
		new GameObject("Car").AddComponent<CarMain>();
		FacebookAndroid.SetLoggedIn(true);
		TwitterAndroid.SetLoggedIn(true);
		StartGame("Sam");
		FacebookUIManager ui = Panel();
		WaitFor(() => Logged("open : Play with me"));

		// PostScore pauses the game and shows the submit dialog with a screenshot at the screen's
		// width.
		ui.SendMessage("PostScore");
		Host.Frame();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(ui.sbmDlg.activeSelf);
		Assert.Equal(Screen.width, ui.sbmImage.material.mainTexture.width);

		ui.msgInput.text = "Beat my time";
		// SubmitScore resumes time and hides the dialog. It sends the same encoded screenshot, at
		// full screen height, with the typed text to Facebook and Twitter, then logs posted and
		// three Flurry events in order.
		ui.SendMessage("SubmitScore");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(ui.sbmDlg.activeSelf);
		Texture2D posted = new Texture2D(2, 2);
		Assert.True(posted.LoadImage(Facebook.PostedImage));
		Assert.Equal(Screen.height, posted.height);
		Assert.Equal(0xD8, Facebook.PostedImage[1]);
		Assert.Same(Facebook.PostedImage, TwitterAndroid.PostedImage);
		Assert.Contains("postImage Beat my time\n", Facebook.Calls);
		Assert.Contains("postStatusUpdate Beat my time\n", TwitterAndroid.Calls);
		Assert.True(Logged("posted"));
		Assert.Equal(new[] { "Take Photo", "Share Facebook", "Share Twitter" }, Prime31.FlurryAnalytics.Calls);
	}

	[Fact]
	public void TheLoginButtonsToggleBothSessionsAndAFailedLoginShowsLogin()
	{
		StartGame("Sam");
		FacebookUIManager ui = Panel();
		ui.SendMessage("LoginToFB");
		// Logging in asks Facebook for publish_stream, email and user_birthday.
		Assert.Contains("loginWithPublishPermissions publish_stream,email,user_birthday", FacebookAndroid.Calls);
		// A failed login leaves the button on the translated Login text and the icon off.
		FacebookAndroid.FailLogin("denied");
		Host.Frame();
		Assert.Equal(Language.Get("Login"), ui.fbBtnLabel.text);
		Assert.False(ui.fbIcon.enabled);

		// The panel closed and opened again still hears the logins.
		ui.gameObject.SetActive(false);
		ui.gameObject.SetActive(true);
		// Each network's login completes after the panel asks for it, and the next frame shows
		// Logout with both icons on.
		ui.SendMessage("LoginToFB");
		FacebookAndroid.SetLoggedIn(true);
		ui.SendMessage("LoginToTw");
		TwitterAndroid.SetLoggedIn(true);
		Host.Frame();
		Assert.Equal("Logout", ui.fbBtnLabel.text);
		Assert.Equal("Logout", ui.twBtnLabel.text);
		Assert.True(ui.fbIcon.enabled && ui.twIcon.enabled);

		// Pressed again while logged in, each button logs out.
		ui.SendMessage("LoginToFB");
		ui.SendMessage("LoginToTw");
		Host.Frame();
		Assert.False(FacebookAndroid.isSessionValid() || TwitterAndroid.isLoggedIn());
		Assert.Equal(Language.Get("Login"), ui.fbBtnLabel.text);
		Assert.Equal(Language.Get("Login"), ui.twBtnLabel.text);
		Assert.False(ui.fbIcon.enabled || ui.twIcon.enabled);
	}

	[Fact]
	public void AFriendsFaceShowsThatFriendsBestFromTheServer()
	{
		StartGame("Sam");
		// The friend's score is stored for the game's application key and current level under
		// Facebook id 7.
		server.Scores.Add(new GameServer.Score { application = Prefs.Manager.ApplicationKey, level = Prefs.Manager.Level, fb_id = "7", score = 93.5 });
		FacebookAndroid.SetLoggedIn(true);
		Facebook.GraphReplies["me"] = new Hashtable { { "id", "42" } };
		// The graph replies give the player id 42 and one friend with id 7, so one face is made,
		// and its label waits for the server's 93.5.
		Facebook.GraphReplies["me/friends"] = new Hashtable { { "data", new ArrayList { new Hashtable { { "id", "7" } } } } };
		FacebookUIManager ui = Panel();
		Host.Frame();
		Assert.Equal("42", ui.UserID);
		Assert.Equal(1, ui.fbGrid.transform.childCount);
		UILabel score = ui.fbGrid.transform.GetChild(0).GetComponentInChildren<UILabel>();
		WaitFor(() => score.text == "93.5");
	}
}
