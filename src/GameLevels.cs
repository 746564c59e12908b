/*
 * Holds a save-key prefix and an ordered list of levels, each pairing designer-set star thresholds
 * with an index, best score and lock flag filled in at run time.
 */
using UnityEngine;

public class GameLevels : MonoBehaviour 
{
    [System.Serializable]
    public class Level
    {
        public string levelName;
        public string levelOpts;
        public int firstStar;
        public int secondStart;
        public int thirdStart;
        public string ________________;
        public int levelIndex;
        public int maxScore;
        public string levelNum;
        public bool locked;

    }
    public string appKey;
    public Level[] levels;
}
