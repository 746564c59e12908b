// Stand-in for the Unity engine (UnityEngine): GUISkin, a set of named GUI styles.
namespace UnityEngine
{
	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle box = new GUIStyle { name = "box" };
		public GUIStyle button = new GUIStyle { name = "button" };
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle horizontalSlider = new GUIStyle { name = "horizontalslider" };
		public GUIStyle horizontalSliderThumb = new GUIStyle { name = "horizontalsliderthumb" };
		public GUIStyle[] customStyles = new GUIStyle[0];

		// The style of that name (case ignored), or null.
		public GUIStyle FindStyle(string styleName)
		{
			foreach (GUIStyle s in new[] { box, button, label, horizontalSlider, horizontalSliderThumb })
				if (s != null && string.Equals(s.name, styleName, System.StringComparison.OrdinalIgnoreCase))
					return s;
			if (customStyles != null)
				foreach (GUIStyle s in customStyles)
					if (s != null && string.Equals(s.name, styleName, System.StringComparison.OrdinalIgnoreCase))
						return s;
			return null;
		}
	}
}
