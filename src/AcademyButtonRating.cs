using UnityEngine;

/// <summary>Driving academy level button showing its star rating.</summary>
public class AcademyButtonRating : MonoBehaviour
{
	public int eventId;
}
