// Stand-in for the racing AI and timing kit: BaseMachineLearning, an empty base.
using UnityEngine;

public class BaseMachineLearning : MonoBehaviour {
}
