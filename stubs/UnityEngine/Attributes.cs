// Stand-in for the Unity engine (UnityEngine): the attributes scripts carry (AddComponentMenu, RequireComponent, HideInInspector, SerializeField).
using System;

namespace UnityEngine
{
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	// AddComponent adds the required component first.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type type;

		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	public sealed class HideInInspector : Attribute
	{
	}

	// A private field Unity's serializer fills.
	public sealed class SerializeField : Attribute
	{
	}
}
