// Stand-in for the Unity engine (UnityEngine): Renderer, draws nothing; whether it is on, and its materials.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials;

		// One material of its own when none was set.
		public Material[] materials
		{
			get
			{
				if (sharedMaterials == null || sharedMaterials.Length == 0)
					sharedMaterials = new[] { new Material((Shader)null) };
				return sharedMaterials;
			}
			set { sharedMaterials = value; }
		}

		public Material material
		{
			get { return materials[0]; }
			set { materials = new[] { value }; }
		}
	}
}
