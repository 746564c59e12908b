using UnityEngine;

/// <summary>Holds the shapes of the server's share replies.</summary>
public class Share
{
	public class URLs2
	{
		public string[] reply;
	}
}
