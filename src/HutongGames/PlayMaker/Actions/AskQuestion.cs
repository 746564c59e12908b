/*
 * State action that shows a question with clickable answers through the immediate-mode GUI and
 * turns the chosen answer into FSM events. OnEnter checks the skin and responder, lays out every
 * entry through setupQuestions and plays an optional clip. It does not finish, so OnGUI keeps
 * drawing each frame until an event leaves the state. Caption ids pass through Language.Get for
 * display but are used raw as event names.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DialogSystem")]
	public class AskQuestion : FsmStateAction
	{
		public enum QuestionType
		{
			none,
			radio,
			checkBox
		}

		public class Response 
		{	
			public string captionId;
			public bool isChecked;
			public Rect rect;
		}
		
		public GUISkin skin;
		public FsmOwnerDefault responder;
		private GameObject responderGo;
		public FsmGameObject response;
		private GameObject responseGo;
		public FsmString questionId;
		/// <summary>
		/// Each value is both a caption id and the name of the FSM event it sends.
		/// </summary>
		public FsmString[] responses;
		private Response[] responses_info;
		public QuestionType type = QuestionType.none;
		[CheckForComponent(typeof(AudioSource))]
		[RequiredField]
		public AudioClip audioClip;
		private int dialogsCount;
		
		public override void Reset()
		{
		}

		/// <summary>
		/// Returns false when there are no responses. Entry 0 is the question, then one entry per
		/// response, plus a final answer entry when the type is radio or checkBox; e.g. three
		/// responses with radio give five entries.
		/// </summary>
		private bool setupQuestions()
		{
			if(responses.Length==0)
				return false;

			if(responses.Length>0)
			{
				dialogsCount = responses.Length+1;
				if(type != QuestionType.none)
					dialogsCount++;
				float width = Screen.width*0.50f;
				responses_info = new Response[dialogsCount];
				
				float height = 0;			
				for(int i=0;i<dialogsCount; i++)
				{
					responses_info[i] = new Response();
					if(i==0)
						responses_info[i].captionId = questionId.Value;
					else if(type != QuestionType.none && i==dialogsCount-1)
						responses_info[i].captionId = "Enter The Answer";
					else
						responses_info[i].captionId = responses[i-1].Value;
					
					string cap = Language.Get(responses_info[i].captionId);
					
					Vector2 oneLineSize = skin.button.CalcSize(new GUIContent(cap));
					// Height comes from wrapping the text at half the screen width with the skin's
					// button style.
					float wrappedHeight = skin.button.CalcHeight(new GUIContent(cap), width);
					responses_info[i].rect = new Rect();
					responses_info[i].rect.width = width;
					responses_info[i].rect.height = wrappedHeight;

					while(responses_info[i].rect.width>width)
					{
						responses_info[i].rect.width -= width;
						responses_info[i].rect.height += oneLineSize.y;
					}

					if(responses_info[i].rect.width<width)
						responses_info[i].rect.width = width;
					
					height += responses_info[i].rect.height;
				}
				// Entries stack upward from three quarters of the screen height, last entry
				// lowest, each centred horizontally; on 800 by 600 with five 30-high entries,
				// entry 4 sits at y 420 and entry 0 at 300, all at x 200 with width 400.
				float startPosition = Screen.height*0.75f;
				for(int i=dialogsCount-1;i>=0; i--)
				{
					startPosition -= responses_info[i].rect.height;
					responses_info[i].rect = new Rect(Screen.width*0.5f - responses_info[i].rect.width/2, startPosition, responses_info[i].rect.width, responses_info[i].rect.height );
				}
			}
			return true;
		}
		
		public override void OnEnter()
		{
			if(skin== null)
			{
				if(Manager.Instance!= null && !Manager.Instance.Release)
					Debug.Log("AskQuestion : no default skin is seted");
				Finish();
				return;
			}
			responderGo 		= Fsm.GetOwnerDefaultTarget(responder);
			responseGo	= response.Value;
			
			// Without a responder the action finishes and shows nothing.
			if(responderGo==null)
			{ Finish(); return; }
			
			if(!setupQuestions())
			{ Finish(); return; }
			// Owner.audio is the owner's AudioSource; the clip replaces whatever it held.
			if(Owner.audio != null && audioClip != null)
			{
				Owner.audio.clip = audioClip;
				Owner.audio.Play();
			}
		}
		
		public override void OnUpdate()
		{
			
		}
		
		public override void OnGUI()
		{
			for(int i=0; i<dialogsCount; i++)
			{
				Response rr = responses_info[i];
				if(i==0)
				{
					GUI.Label(rr.rect,Language.Get(rr.captionId), skin.label );
				}
				else
				if(type != QuestionType.none && i < dialogsCount-1)
				{
					// Radio and check box responses keep their checked state until the answer is
					// entered; checking a radio response unchecks the others.
					bool isChecked = GUI.Toggle(rr.rect, rr.isChecked, Language.Get(rr.captionId), skin.button);
					if(isChecked && !rr.isChecked && type == QuestionType.radio)
						foreach(Response other in responses_info)
							other.isChecked = false;
					rr.isChecked = isChecked;
				}
				else
				if(GUI.Button(rr.rect,Language.Get(rr.captionId), skin.button ))
				{
					// Sends an FSM event named by the caption id, so the state needs transitions
					// with those exact names. Entry 0 is a label and cannot be clicked. The answer
					// button sends the event of each checked response.
					if(type == QuestionType.none)
						Fsm.Event(rr.captionId);
					else
						foreach(Response checkedResponse in responses_info)
							if(checkedResponse.isChecked)
								Fsm.Event(checkedResponse.captionId);
				}
			}
		}
		
		public override void OnExit()
		{
			
		}
	}
}
