// Stand-in for PlayMaker (HutongGames.PlayMaker.FsmVariables): an FSM's variables by name.
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
	public class FsmVariables
	{
		readonly Dictionary<string, NamedVariable> variables = new Dictionary<string, NamedVariable>();

		// The variable of that name and type, made when the FSM has none yet.
		public T Get<T>(string name) where T : NamedVariable, new()
		{
			NamedVariable v;
			if (!variables.TryGetValue(name, out v) || !(v is T))
				variables[name] = v = new T { Name = name };
			return (T)v;
		}

		public FsmGameObject GetFsmGameObject(string name)
		{
			return Get<FsmGameObject>(name);
		}
	}
}
