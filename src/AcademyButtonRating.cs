using UnityEngine;

/// <summary>
/// Driving academy level button: shows its lock, its star rating and whether its level is the one
/// chosen; a click on an unlocked button chooses its level on the DriveAcademySetup above it.
/// </summary>
public class AcademyButtonRating : MonoBehaviour
{
	public int eventId;
	public GameObject trackImage;
	public GameObject lockedImage;
	public UISprite rating;
	public GameObject selection;

	bool locked;

	public void Lock(int on)
	{
		locked = on != 0;
		trackImage.SetActiveRecursively(!locked);
		lockedImage.SetActiveRecursively(locked);
	}

	public void SetRating(int stars)
	{
		rating.spriteName = "Stars" + stars;
	}

	public void Activate()
	{
		selection.SetActiveRecursively(true);
	}

	public void Deactivate()
	{
		selection.SetActiveRecursively(false);
	}

	void OnClick()
	{
		if (locked)
			return;
		foreach (Transform button in transform.parent)
			button.gameObject.SendMessage("Deactivate", SendMessageOptions.DontRequireReceiver);
		Activate();
		transform.parent.GetComponent<DriveAcademySetup>().SetLevel(eventId);
	}
}
