// Stand-in for the Unity engine's built-in components and assets that the game's scripts use:
// colliders, renderers, the animator, audio, the orthographic camera, and named placeholder assets.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;

		internal virtual float size { get { return 0; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override float size { get { return radius; } }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;

		internal override float size { get { return radius; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TrailRenderer : Renderer
	{
	}

	public class Animator : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	/// <summary>
	/// An orthographic camera looking along +z.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>
		/// The camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> (); } }

		/// <summary>
		/// Screen pixels (origin bottom-left; z is the distance in front of the camera) to world.
		/// </summary>
		public Vector3 ScreenToWorldPoint (Vector3 point)
		{
			float unitsPerPixel = orthographicSize * 2 / Screen.height;
			Vector3 center = transform.position;
			return new Vector3 (center.x + (point.x - Screen.width / 2f) * unitsPerPixel, center.y + (point.y - Screen.height / 2f) * unitsPerPixel, center.z + point.z);
		}
	}

	public class Sprite : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Font : Object
	{
	}

	public class AudioClip : Object
	{
	}
}
