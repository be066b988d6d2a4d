// Stand-in for hoMove, the path mover: it moves nothing, it keeps whether it is moving.
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public bool moving = true;

	public void Stop ()
	{
		moving = false;
	}

	public void Pause ()
	{
		moving = false;
	}

	public void Resume ()
	{
		moving = true;
	}
}
