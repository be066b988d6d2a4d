// Stand-in for the minimap: MapMarker, an object's marker on the map, and MapCanvasController,
// which centres the map on playerTransform. Nothing is drawn.
using UnityEngine;

public class MapMarker : MonoBehaviour
{
	public bool isActive = true;
}

public class MapCanvasController : MonoBehaviour
{
	public Transform playerTransform;
}
