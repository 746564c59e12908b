// Stand-in for the racing AI and timing kit: BaseRacingLine, the nodes of a closed racing line and its length.
using UnityEngine;

public class BaseRacingLine : MonoBehaviour {
	public Vector3[] nodes = new Vector3[0];
	public float trackLength;

	// The length of the closed loop through the nodes, when nodes are given.
	protected virtual void Awake() {
		if (nodes.Length > 1) {
			trackLength = 0;
			for (int i = 0; i < nodes.Length; i++) {
				trackLength += Vector3.Distance(nodes[i], nodes[(i + 1) % nodes.Length]);
			}
		}
	}
}
