using UnityEngine;

public class EnemyRobotScript : MonoBehaviour {

	/// <summary>
	/// The shared count of enemies killed in the level.
	/// </summary>
	public static int EnemyDead;
}
