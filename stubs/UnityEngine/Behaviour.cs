// Stand-in for the Unity engine (UnityEngine): Behaviour, a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool on = true;

		// Toggling calls OnEnable/OnDisable when the object is active.
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value)
					return;
				on = value;
				if (gameObject != null)
					Engine.Refresh(this);
			}
		}
	}
}
