/*
 * On entering the state, it finds the target object, enables its mesh renderer, starts its mobile
 * movie texture, plays its audio source, then finishes at once. Each component is optional and
 * skipped when absent.
 */
using UnityEngine;



namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.Video)]
	[Tooltip("Plays a Movie Texture. Use the Movie Texture in a Material, or in the GUI.")]
	public class PlayMovieTexture : FsmStateAction
	{
		
		[Tooltip("NOTE: This is only required for mobile devices , be sure to put video inside Resources folder"	)]
		public FsmOwnerDefault gameObject;
		
		
		public FsmBool loop;
		
		
		public override void Reset() {
			loop = false;
		}
		
		public override void OnEnter()
		{
			
			GameObject go = Fsm.GetOwnerDefaultTarget(this.gameObject);
			if(go == null)
			{
				Debug.LogWarning("target object not found");
				// Returns without calling Finish when no target is found.
				return;
			}
			
			MeshRenderer mr = go.GetComponent<MeshRenderer>();
			if (mr != null) {
				mr.enabled = true;
			}
			
			MMT.MobileMovieTexture mmt = go.GetComponent<MMT.MobileMovieTexture>();
			if (mmt != null) {
				// A false loop flag sets LoopCount to 0; a true flag sets it to -1.
				mmt.LoopCount = loop.Value == false ? 0 : -1;
				mmt.Play();
				
			}
			
			if (go.audio != null) {
				AudioSource audioSource = go.GetComponent<AudioSource>();
				audioSource.Play();
				
				Debug.Log("audio: " + audioSource.clip.name);
			}
			
			Finish();
		}
		
	}
}
