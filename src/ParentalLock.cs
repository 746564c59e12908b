using UnityEngine;

/// <summary>
/// Parental gate: before a grown-up's action goes on, asks a sum with three answers to pick; the
/// right one sends the action's function id to the GUIManager, any other closes the lock.
/// </summary>
public class ParentalLock : MonoBehaviour
{
	string functionId;
	int[] answers;
	int right;
	string question;

	public void openLockScreenWithID(string function)
	{
		functionId = function;
		int first = Random.Range(2, 10);
		int second = Random.Range(2, 10);
		right = Random.Range(0, 3);
		answers = new int[] { first * second - first, first * second + second, first * second + first + second };
		answers[right] = first * second;
		question = first + " x " + second + " = ?";
	}

	void OnGUI()
	{
		if (functionId == null)
			return;
		Rect box = new Rect(Screen.width / 2 - 160, Screen.height / 2 - 100, 320, 200);
		GUI.Box(box, Language.Get("Ask_Parent"));
		GUI.Label(new Rect(box.x + 20, box.y + 50, 280, 30), question);
		for (int i = 0; i < answers.Length; i++)
		{
			if (GUI.Button(new Rect(box.x + 20 + i * 100, box.y + 120, 80, 50), answers[i].ToString()))
			{
				string function = functionId;
				functionId = null;
				if (i == right)
				{
					GUIManager gui = FindObjectOfType(typeof(GUIManager)) as GUIManager;
					gui.SendMessage(function, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
