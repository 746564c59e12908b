using UnityEngine;

/// <summary>Multiplayer lobby; tells whether a multiplayer game is on.</summary>
public class NetworkLobby : MonoBehaviour
{
	public static bool IsMultiplayer()
	{
		return Network.isClient || Network.isServer;
	}
}
