/*
 * Component with empty Start and Update, adding no behaviour.
 */
using UnityEngine;

public class GrenadeExplosion : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
