/*
 * Inspector-set list of scenes, each tied to its GameLevels, plus the appKey that prefixes stored
 * menu keys.
 */
using UnityEngine;

public class GameScenes : MonoBehaviour {

	public string appKey;
	
	[System.Serializable]
	public class Scene
	{
		public string sceneName;

		public GameLevels sceneLevels;

		public bool locked;
		public string ________________;
		public int sceneIndex;
		public string sceneNum;
	};
	
	public Scene[] scenes;

}
