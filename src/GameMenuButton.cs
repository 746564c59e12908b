/*
 * Drives the visuals of a menu button: toggles its lock cover and its "soon" marker, and shows at
 * most one of three star sprites.
 */
using UnityEngine;

public class GameMenuButton : MonoBehaviour {

    public UILabel label;
    public UISprite backImage;
    public UISprite block;
    public UISprite soon;
    public UISprite oneStar;
    public UISprite twoStars;
    public UISprite threeStars;

	// Use this for initialization
	void Start () {
	
	}
	
    public void Locked(bool on)
    {
        block.gameObject.SetActiveRecursively(on);
    }

    /// <summary>
    /// The "soon" sprite is shown only when on is false.
    /// </summary>
    public void Pressent(bool on)
    {
        soon.gameObject.SetActiveRecursively(!on);
    }

    /// <summary>
    /// All three star sprites are hidden first, so at most one remains visible; a num outside 1 to
    /// 3, such as 0, leaves none shown.
    /// </summary>
    public void Stars(int num)
    {
        oneStar.gameObject.active = false;
        twoStars.gameObject.active = false;
        threeStars.gameObject.active = false;
        switch (num)
        {
		case 1:
			oneStar.gameObject.active = true;
			break;
		case 2:
			twoStars.gameObject.active = true;
			break;
		case 3:
            threeStars.gameObject.active = true;
            break;
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
