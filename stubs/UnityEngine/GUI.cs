// Stand-in for the Unity engine's immediate-mode GUI: each call is recorded for the host to print
// (kind, rect, text or texture name, line breaks as \n), and a button returns true in the frame where
// the host's pending click names its text, as recorded, or its texture.
namespace UnityEngine
{
	public static class GUI
	{
		public static readonly GUISkin skin = new GUISkin ();

		public static void Box (Rect position, string text, GUIStyle style = null)
		{
			record ("Box", position, text);
		}

		public static void Label (Rect position, string text)
		{
			record ("Label", position, text);
		}

		public static void Label (Rect position, Texture image)
		{
			record ("Label", position, image?.name);
		}

		public static bool Button (Rect position, string text, GUIStyle style = null)
		{
			string shown = record ("Button", position, text);
			if (shown == null || shown != EngineHost.pendingClick)
				return false;
			EngineHost.pendingClick = null;
			return true;
		}

		public static bool Button (Rect position, Texture image, GUIStyle style = null)
		{
			return Button (position, image?.name, style);
		}

		static string record (string kind, Rect position, string text)
		{
			string shown = text?.Replace ("\n", "\\n");
			EngineHost.guiCalls.Add (kind + " " + position + " " + shown);
			return shown;
		}
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle ();
		public GUIStyle button = new GUIStyle ();
		public GUIStyle box = new GUIStyle ();
		public GUIStyle textField = new GUIStyle ();
	}

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
		public Font font;
		public GUIStyleState normal = new GUIStyleState ();
	}

	public class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}
}
