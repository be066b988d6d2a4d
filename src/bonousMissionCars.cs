using UnityEngine;

/// <summary>
/// A bonus car of level 3: the player's car smashes it once, and three smashed cars pay the bonus.
/// </summary>
public class bonousMissionCars : MonoBehaviour {

	public static int carDestroied;
	bool isDestroied;

	void Awake ()
	{
		carDestroied = 0;
	}

	void OnCollisionEnter (Collision col)
	{
		if (col.gameObject.tag == "PlayerVan" && !isDestroied)
		{
			isDestroied = true;
			carDestroied++;
			gameObject.SetActive (false);
			GameObject.FindWithTag ("GameController").GetComponent<GamePlayController> ().CheckWin ();
		}
	}
}
