// Stand-in for the Pushwoosh push notification plug-in (Pushwoosh): a component that does nothing here.
using UnityEngine;

public class Pushwoosh : MonoBehaviour
{
}
