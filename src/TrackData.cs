/*
 * Serializable per-track settings such as player limit, prefab name, map position and boost
 * factors, held in TrackListData assets where lookups match on name.
 */
using System;
using UnityEngine;
[Serializable] public class TrackData {

	public string name;
	public string readableName;
	public int maxPlayers;
	public string trackPrefab;
	public Texture2D  postProcessImage;
	public float postProcessImageBlend;
	public string plateType;

	public Vector3 posOnMap = Vector3.zero;
	public float difficultyFactor= 1;
     
    public float playerBoostFactor = 2;
    public float aiBoostFactor = 5;
	public float checkpointTime = 20;
	public float clippingrange = 200;
	public string flag;
}
