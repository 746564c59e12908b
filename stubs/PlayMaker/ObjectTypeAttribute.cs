// Stand-in for PlayMaker (HutongGames.PlayMaker.ObjectTypeAttribute): an editor hint naming an object variable's type.
using System;

namespace HutongGames.PlayMaker
{
	public sealed class ObjectTypeAttribute : Attribute
	{
		public ObjectTypeAttribute(Type objectType)
		{
		}
	}
}
