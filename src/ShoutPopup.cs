/*
 * Shows the server's latest shout in a sliding panel and offers a way into multiplayer from it.
 * PingProc fetches /shout every 15 seconds and slides the panel in for a successful reply that
 * does not match the local player name. IsNeedForceHide checks once a second whether a HideShout
 * object or a multiplayer session should push the panel aside. Both coroutines work on forceHide
 * and the shared TweenPosition, where playing forward moves toward its to position and playing in
 * reverse moves back. Clicking pauses the game behind a yes/no dialog whose answers call GoToMP or
 * ReleaseGame.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class ShoutPopup : MonoBehaviour
{
    public UILabelDynamic label;

    private TweenPosition tweenPosition;
    private bool forceHide;

    /// <summary>
    /// PingProc needs both label and tweenPosition, so it starts only when both exist; all child
    /// objects start hidden.
    /// </summary>
    void Start()
    {
        tweenPosition = GetComponent<TweenPosition>();
        if( label != null && tweenPosition != null )
            StartCoroutine(PingProc());
        StartCoroutine(IsNeedForceHide());
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Recomputes forceHide from scratch every second. When forced, the target becomes x = -20 and
    /// the tween plays toward it. Once no longer forced, a target below -10, such as that -20, is
    /// reset to the origin and played again, so the panel returns to its normal spot.
    /// </summary>
    IEnumerator IsNeedForceHide()
    {
        while (true)
        {
            forceHide = false;
            if (GameObject.Find("HideShout") != null)
            {
                forceHide = true;
            }
            if (NetworkLobby.IsMultiplayer())
            {
                forceHide = true;
            }
            if (forceHide)
            {
                tweenPosition.to = new Vector3(-20, 0, 0);
                tweenPosition.Play(true);
            }
            else
            {
                if (tweenPosition.to.x < -10)
                {
                    tweenPosition.to = new Vector3(0, 0, 0);
                    tweenPosition.Play(true);
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }
    
    /// <summary>
    /// Reactivates every child that Start deactivated.
    /// </summary>
    void ShowArrow()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    IEnumerator PingProc()
    {
        while (true)
        {
            string ServerUrl = PlayerPrefsWrapper.GetString("ServerUrl");
            WWW www = new WWW( ServerUrl + "/shout");
            yield return www;
            // hasOnline is cleared on each poll, so OnClick's prompt reflects only the latest
            // reply.
            hasOnline = false;
            if (www.error == null)
            {
                try
                {
                    ShoutReply reply = JsonMapper.ToObject<ShoutReply>(www.text);
                    // The panel plays in reverse, sliding in, only for a successful reply that is
                    // not forced hidden and whose message differs from this player's own name.
                    // Every other outcome, including bad JSON or a request error, plays it forward
                    // to hide it.
                    if (reply.succeed && !forceHide)
                    {
                        label.TextKey = reply.message;
                        if (PlayerPrefsWrapper.GetString("playerName") != reply.message)
                        {
                            tweenPosition.Play(false);
                            hasOnline = true;
                        }
                        else
                        {
                            tweenPosition.Play(true);
                        }
                    }
                    else
                    {
                        tweenPosition.Play(true);
                    }
                }
                catch (JsonException)
                {
                    tweenPosition.Play(true);
                }
            }
            else
            {
                tweenPosition.Play(true);
            }
            yield return new WaitForSeconds(15f);
        }
    }

    string game_menu = "multiplayer_hosts2";
    bool hasOnline = false;
    /// <summary>
    /// Restores normal time, since OnClick paused it, then goes straight to the multiplayer menu
    /// for a logged-in profile. Otherwise it builds a chain of command objects under a
    /// CommandsRoot. They are created in reverse of their run order, so each successor exists
    /// before it is linked.
    /// </summary>
    void GoToMP()
    {
        Time.timeScale = 1;
        ProfileManager pmanager = FindObjectOfType(typeof(ProfileManager)) as ProfileManager;
        if (pmanager)
        {
            int profileIndex = PlayerPrefsWrapper.GetCurrentProfileIndex();
            if (PRMGR.Instance.IsProfileLogged(profileIndex))
            {
                LoadMenuCommand.Load(game_menu);
            }
            else
            {
                CommandsRoot root = FindObjectOfType(typeof(CommandsRoot)) as CommandsRoot;
                if (root == null)
                {
                    GameObject gm = new GameObject();
                    gm.name = "commandsRoot";
                    root = gm.AddComponent<CommandsRoot>();
                }

                GameObject go;
                //1
                go = new GameObject();
                go.name = "commandClone";
                go.transform.parent = root.transform;
                LoadMenuCommand lm = go.AddComponent<LoadMenuCommand>();
                lm.menuScene = game_menu;
                //2
                go = new GameObject();
                go.name = "commandClone";
                go.transform.parent = root.transform;
                SendMessageCommand sm = go.AddComponent<SendMessageCommand>();
                sm.ObjectName = gameObject.name;
                sm.Function = "DeActivate";
                //3
                go = new GameObject();
                go.name = "commandClone";
                go.transform.parent = root.transform;
                ShowMessageCommand smc = go.AddComponent<ShowMessageCommand>();
                smc.message = "login succeed you\ncan play multiplayer now";
                smc.color = Color.green;
                smc.time = 4f;
                //4
                go = new GameObject();
                go.name = "commandClone";
                go.transform.parent = root.transform;
                SyncProfileCommand syc = go.AddComponent<SyncProfileCommand>();
                syc.profileIndex = profileIndex;
                syc.clear = true;
                syc.onSucceed = lm;
                //5
                go = new GameObject();
                go.name = "commandClone";
                go.transform.parent = root.transform;
                ShowLoginCommand slc = go.AddComponent<ShowLoginCommand>();
                slc.profileIndex = profileIndex;
                slc.clear = true;
                slc.onLoginSucceed = syc;
                //6
                go = new GameObject();
                go.name = "commandClone";
                go.transform.parent = root.transform;
                SyncProfileCommand syc2 = go.AddComponent<SyncProfileCommand>();
                syc2.profileIndex = profileIndex;
                syc2.clear = true;
                syc2.onSucceed = slc;
                syc2.onFailed = sm;
                // The chain runs as follows: sync the profile; on success show login, whose
                // success syncs again and then loads the menu; a failed first sync sends
                // DeActivate to this object.
                syc2.Do();
            }
        }
    }

    /// <summary>
    /// The dialog text depends on whether the last poll found someone else's shout. The game stays
    /// paused until GoToMP or ReleaseGame sets timeScale back to 1.
    /// </summary>
    void OnClick()
    {
        GUIManager gm = FindObjectOfType(typeof(GUIManager)) as GUIManager;
        gm.ShowMessageTwoButtons(gameObject, hasOnline ? "Play_Multiplayer" : "Go_Multiplayer", "Yes", "No", "GoToMP", "ReleaseGame", string.Empty);
        Time.timeScale = 0;
    }

    void ReleaseGame()
    {
        Time.timeScale = 1;
    }

    void OnLogInSucceed(string name)
    {
    }

    /// <summary>
    /// Shape of the /shout JSON reply, which LitJson maps by field name.
    /// </summary>
    public class ShoutReply
    {
        public bool succeed;
        public string message;
    }
}
