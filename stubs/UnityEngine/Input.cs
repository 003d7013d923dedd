// Stand-in for the Unity engine's input and screen: a pointer that the host holds or releases at a
// screen pixel, no touches, and a screen size that the host sets.
namespace UnityEngine
{
	public static class Input
	{
		internal static bool held;
		internal static int downFrame;

		public static Vector3 mousePosition { get; internal set; }

		public static int touchCount { get { return 0; } }

		public static bool GetMouseButton (int button)
		{
			return button == 0 && held;
		}

		/// <summary>
		/// True only in the first frame that the pointer is held.
		/// </summary>
		public static bool GetMouseButtonDown (int button)
		{
			return GetMouseButton (button) && downFrame == EngineHost.frameCount;
		}

		public static Touch GetTouch (int index)
		{
			return new Touch ();
		}
	}

	public struct Touch
	{
		public TouchPhase phase;
	}

	public enum TouchPhase
	{
		Began
	}

	// Declared by Move; nothing casts a ray.
	public struct Ray
	{
	}

	public struct RaycastHit
	{
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}
}
