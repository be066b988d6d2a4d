// Stand-in for the Unity engine: the built-in components the scripts use (Animator, AudioSource,
// Camera, Rigidbody, colliders) and the contact types, plus UnityEngine.UI and SocialPlatforms.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class Animator : Behaviour
	{
		// The state it last played.
		public string state { get; private set; }

		public void Play (string stateName)
		{
			state = stateName;
		}
	}

	public class AudioSource : Behaviour
	{
		// The clip it last played; none once stopped.
		public AudioClip lastPlayed { get; private set; }

		public void PlayOneShot (AudioClip clip)
		{
			lastPlayed = clip;
		}

		public void Stop ()
		{
			lastPlayed = null;
		}
	}

	public class Camera : Behaviour
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class CharacterController : Collider
	{
	}

	public class Collision
	{
		internal Collision (GameObject other)
		{
			gameObject = other;
		}

		public GameObject gameObject { get; private set; }
		public Collider collider { get { return gameObject.GetComponent<Collider> (); } }
	}

	public class ControllerColliderHit
	{
		public GameObject gameObject { get; internal set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1;
		public Color color = Color.white;

		// Kept within 0..1, as the engine does.
		public float fillAmount
		{
			get { return fill; }
			set { fill = System.Math.Max (0, System.Math.Min (1, value)); }
		}
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
	}
}
