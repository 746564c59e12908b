namespace HutongGames.PlayMaker.Actions
{
	
	using UnityEngine;
	using HutongGames.PlayMaker;

	[ActionCategory("Localization")]
	[Tooltip("")]
	public class GetTranslate : FsmStateAction
	{
		public FsmString key;
		public FsmString value;



		/// <summary>
		/// Reset our variables.
		/// </summary>
		public override void Reset()
		{
		}

		/// <summary>
		/// Executes the on enter action.
		/// </summary>
		public override void OnEnter()
		{
			// Writes the translation of key into value once, on entering the state. Reset leaves
			// both fields untouched.
			value.Value = Language.Get(key.Value);
			
		}
		
	}
}
