// Stand-in for the Unity engine: Transform, in world coordinates, with parents and children.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Transform parent { get { return parentTransform; } set { SetParent (value); } }
		public int childCount { get { return children.Count; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value.x, value.y, value.z); }
		}

		// The world position and rotation are kept.
		public void SetParent (Transform newParent)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			if (parentTransform != null)
			{
				parentTransform.children.Remove (this);
			}
			parentTransform = newParent;
			if (newParent != null)
			{
				newParent.children.Add (this);
			}
			position = worldPosition;
			rotation = worldRotation;
		}

		public Transform GetChild (int index)
		{
			return children[index];
		}

		public Transform Find (string childName)
		{
			// Only direct children are searched, by exact name; Unity's Transform.Find also takes
			// a slash-separated path through nested children.
			return children.FirstOrDefault (child => child.name == childName);
		}

		public void LookAt (Transform target)
		{
			LookAt (target.position, Vector3.up);
		}

		public void LookAt (Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 direction = worldPosition - position;
			if (direction.magnitude > 1e-5f)
			{
				rotation = Quaternion.LookRotation (direction, worldUp);
			}
		}

		public Vector3 TransformDirection (Vector3 direction)
		{
			return rotation * direction;
		}
	}
}
