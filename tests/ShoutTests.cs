/*
 * Checks through the test server that a shout posted by one game reaches the server, and that a
 * second game shows it in a sliding popup. Clicking the popup asks to play multiplayer, logs the
 * second player in and loads the hosts scene.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Shouts: Shout posts the player's name, ShoutPopup shows another player's and leads to multiplayer.
/// </summary>
public class ShoutTests : ServerTest
{
	/// <summary>
	/// Builds a popup whose tween starts 200 to the right, with the label on a child object; the
	/// ProfileManager object is created first.
	/// </summary>
	GameObject Popup()
	{
		new GameObject("Profiles").AddComponent<ProfileManager>();
		GameObject popup = new GameObject("ShoutPopup");
		TweenPosition tween = popup.AddComponent<TweenPosition>();
		tween.from = new Vector3(200, 0, 0);
		tween.duration = 0.5f;
		GameObject arrow = new GameObject("Arrow");
		arrow.transform.parent = popup.transform;
		popup.AddComponent<ShoutPopup>().label = arrow.AddComponent<UILabelDynamic>();
		return popup;
	}

	[Fact]
	public void AShoutPoppedUpLeadsToMultiplayerAfterLogin()
	{
		StartGame("Bob");
		new GameObject("Shout").AddComponent<Shout>();
		WaitFor(() => server.Shout == "Bob");

		// The second game's popup still expects "Bob", so the shout is read back from the server
		// after the restart.
		Restart();
		StartGame("Ann");
		// Registers a loader for the scene the multiplayer path loads, so the last wait can see
		// the level change.
		Host.Scenes["multiplayer_hosts2"] = () => new GameObject("Lobby");
		GameObject popup = Popup();
		WaitFor(() => popup.transform.localPosition.x == 200);
		Assert.Equal("Bob", popup.GetComponent<ShoutPopup>().label.text);

		popup.SendMessage("OnClick");
		Host.Frame();
		Assert.Contains(Host.Controls, control => control.text == Language.Get("Play_Multiplayer"));
		Host.Click(Language.Get("Yes"));
		WaitFor(() => Host.Controls.Exists(control => control.text == Language.Get("Login")));
		Assert.Single(server.Profiles);
		Host.Click(Language.Get("Yes"));
		WaitFor(() => Application.loadedLevelName == "multiplayer_hosts2");

		Assert.True(PRMGR.Instance.IsProfileLogged(0));
		Assert.Equal("Ann", server.Profiles[0].name);
	}
}
