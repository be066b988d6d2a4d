using UnityEngine;

/// <summary>
/// Counts the time left down by one each whole second while GamePlayUIController.isTime is set.
/// </summary>
public class TimeController : MonoBehaviour {

	public static float timeToCompleteLevel;
	float second;

	void Update ()
	{
		if (GamePlayUIController.isTime && timeToCompleteLevel > 0)
		{
			second += Time.deltaTime;
			if (second >= 1)
			{
				second -= 1;
				timeToCompleteLevel--;
			}
		}
	}
}
