// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour) with the members the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		// The engine's test for a missing object: `if (!target)`.
		public static implicit operator bool (Object o)
		{
			// Only null reads as false in this stub; Unity also treats a destroyed object as
			// false.
			return o != null;
		}

		// Copies a GameObject with its components and children and places the copy there.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here, since any other Object fails this cast;
			// Unity's Instantiate also takes a component, clones its GameObject and returns the
			// cloned component.
			GameObject copy = ((GameObject)original).Copy (null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		bool active = true;
		internal readonly List<Component> components = new List<Component> ();
		public Transform transform { get; private set; }

		public GameObject (string name = "New Game Object")
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Host.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (active && !value)
			{
				// A deactivated object's coroutines stop, and so do its children's.
				foreach (MonoBehaviour script in GetComponentsInChildren<MonoBehaviour> ())
				{
					script.StopAllCoroutines ();
				}
			}
			active = value;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		internal IEnumerable<T> GetComponentsInChildren<T> ()
		{
			return components.OfType<T> ().Concat (transform.children.SelectMany (child => child.gameObject.GetComponentsInChildren<T> ()));
		}

		public static GameObject FindWithTag (string tag)
		{
			return Host.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return FindWithTag (tag);
		}

		internal GameObject Copy (Transform parent)
		{
			GameObject copy = new GameObject (name) { tag = tag, active = active };
			copy.transform.SetParent (parent);
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			foreach (Component component in components.Where (c => !(c is Transform)))
			{
				copy.components.Add (component.CopyTo (copy));
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Copy (copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		internal virtual Component CopyTo (GameObject owner)
		{
			// MemberwiseClone shares every reference field with the source, so a field that points
			// at an object inside the copied hierarchy still points at the original; Unity's
			// Instantiate remaps such references to the copies.
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine)
		{
			Host.StartCoroutine (this, routine);
		}

		public void StopAllCoroutines ()
		{
			Host.StopCoroutines (this);
		}

		public void Invoke (string methodName, float time)
		{
			Host.Invoke (this, methodName, time, 0);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Host.Invoke (this, methodName, time, repeatRate);
		}

		internal override Component CopyTo (GameObject owner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.CopyTo (owner);
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	[System.AttributeUsage (System.AttributeTargets.All)]
	public class AddComponentMenu : System.Attribute
	{
		public AddComponentMenu (string menuName)
		{
		}
	}
}
