/*
 * Builds PlayMaker FSMs around the dialog system's actions and runs them through the test host,
 * reading the drawn controls, the FSM variables the actions fill and the events they send. Loaded
 * fills empty FSM variable fields, and Fsm puts the actions into one state of a new PlayMakerFSM.
 * Story and StartGame build the story scene and the kept start object with its music, so clicks
 * and scene loads can be followed to the next scene and the next clip.
 */
using System;
using System.Reflection;
using DialogSystem;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

/// <summary>
/// The dialog system and its PlayMaker actions, the story dialogs, the music.
/// </summary>
public class DialogTests : GameTest
{
	// As PlayMaker's Send Message action: calls its function on the owner on entering the state.
	class SendMessageAction : FsmStateAction
	{
		public string function;

		public override void OnEnter()
		{
			Owner.SendMessage(function);
			// Finish is called right after the send, so the action completes within OnEnter.
			Finish();
		}
	}

	// As PlayMaker loads an action: each FSM variable the scene left unset is there, empty.
	static T Loaded<T>(T action) where T : FsmStateAction
	{
		// Only public fields are seen, and any already set, such as responder in the tests, are
		// kept; each filled one needs a parameterless constructor for Activator. Arrays such as
		// FsmString[] are not NamedVariable subclasses and stay as given.
		foreach (FieldInfo f in typeof(T).GetFields())
			if (f.GetValue(action) == null && (f.FieldType.IsSubclassOf(typeof(NamedVariable)) || f.FieldType == typeof(FsmOwnerDefault)))
				f.SetValue(action, Activator.CreateInstance(f.FieldType));
		return action;
	}

	static PlayMakerFSM Fsm(GameObject go, params FsmStateAction[] actions)
	{
		PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("State", actions);
		return fsm;
	}

	static FsmOwnerDefault Target(GameObject go)
	{
		// Points an action at go itself instead of at the FSM's owner.
		return new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject, GameObject = go };
	}

	// A group on go with one dialog per caption key, each named after its caption.
	static DialogSystemComponent Dialogs(GameObject go, string name, params string[] captions)
	{
		DialogSystemComponent component = go.AddComponent<DialogSystemComponent>();
		component.DialogsGroupName = name;
		// Each Dialog is created with the group it belongs to, and its Name and caption key are
		// the same string.
		component.DialogsGroup.Dialogs = Array.ConvertAll(captions, caption => new Dialog(component.DialogsGroup) { Name = caption, caption = caption });
		return component;
	}

	static AudioClip Clip(string name, float length)
	{
		// Mono at 1000 samples per second, so the length in seconds becomes length × 1000 samples:
		// 3 s gives 3000, which reads back as the 3 s caption period.
		return AudioClip.Create(name, (int)(length * 1000), 1, 1000, false, false);
	}

	// The kept start object: the Manager, with the music and the listener beside it.
	static MusicManager StartGame(AudioClip menu, AudioClip story)
	{
		GameObject go = new GameObject("Manager");
		go.AddComponent<Manager>();
		go.AddComponent<AudioListener>();
		MusicManager music = go.AddComponent<MusicManager>();
		music.menueMusics = new[] { menu.name };
		music.menueMusicsClip = new[] { menu };
		music.storyMusic = new[] { story.name };
		music.storyMusicClip = new[] { story };
		return music;
	}

	// The story scene: three numbered dialogs under a DialogManager whose "dialogFSM" calls ChangeScene once hidden.
	static DialogManager Story(string nextScene)
	{
		GameObject go = new GameObject("Story");
		go.AddComponent<AudioSource>();
		DialogManager story = go.AddComponent<DialogManager>();
		story.dialogPanel = new GameObject("Panel");
		story.dialogPanel.transform.parent = new GameObject("UI Root").transform;
		story.dialogPanel.transform.parent.position = new Vector3(0, 50, 10);
		story.dialogPanel.transform.localPosition = new Vector3(0, 20, 0);
		story.dialogName = new GameObject("Name").AddComponent<UILabelDynamic>();
		story.dialogDesc = new GameObject("Desc").AddComponent<UILabelDynamic>();
		story.dialogImage = new GameObject("Image").AddComponent<UITextureDynamic>();
		foreach (int i in new[] { 2, 0, 1 })
		{
			DialogInfo info = new GameObject(i.ToString()).AddComponent<DialogInfo>();
			info.transform.parent = go.transform;
			info.player = "Yes";
			info.desc = "Line " + i;
			info.nextDialogID = (i + 1).ToString();
			info.nextScene = i == 2 ? nextScene : "";
		}
		PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
		fsm.Fsm.Name = "dialogFSM";
		fsm.Fsm.AddState("Hidden").AddTransition("Show Dialog", "Shown");
		fsm.Fsm.AddState("Shown").AddTransition("Hide Dialog", "Closing");
		fsm.Fsm.AddState("Closing", new SendMessageAction { function = "ChangeScene" });
		return story;
	}

	[Fact]
	public void ShowDialogsDrawsTheVisibleDialogsAndAClickStartsTheResponder()
	{
		Language.SwitchLanguage(LanguageCode.EN);
		GameObject npc = new GameObject("Npc");
		// Dialog_Hello is a language key shown as "Hello!" in English; the HideDialog action ahead
		// of ShowDialogs hides "No", so two controls are drawn.
		DialogSystemComponent dialogs = Dialogs(npc, "Talk", "Yes", "No", "Dialog_Hello");
		Dialog hello = dialogs.Dialogs[2];
		hello.responseText = "Dialog_Bye";
		AudioClip voice = Clip("hello", 3f);
		hello.LanguagedCaptionInfo[(int)LanguageCode.EN] = new CultureDialog { audio = voice, animation = "wave" };
		GameObject player = new GameObject("Player");
		PlayMakerFSM responder = player.AddComponent<PlayMakerFSM>();
		ShowDialogs show = Loaded(new ShowDialogs { Skin = new GUISkin(), responder = Target(player) });
		Fsm(npc, Loaded(new HideDialog { dialogName = "No" }), show);
		Host.Frame();

		Assert.Equal(new[] { "Yes", "Hello!" }, Host.Controls.ConvertAll(c => c.text));
		// The controls stack with no gap, and the last ends at the bottom of the screen.
		Assert.Equal(Host.Controls[0].rect.yMax, Host.Controls[1].rect.y);
		Assert.Equal(Screen.height, Host.Controls[1].rect.yMax);
		Host.Click("Hello!");
		Host.Frame();
		Assert.Equal("Hello!", show.chosedCaption.Value);
		Assert.Equal("Goodbye!", show.chosedResponse.Value);
		Assert.Same(voice, show.chosedCaptionAudio.Value);
		Assert.Equal("wave", show.chosedCaptionAnimation.Value);
		// The period equals the 3 s length of the voice clip.
		Assert.Equal(3f, show.chosedCaptionPeriod.Value);
		Assert.Equal("Dialog_Hello", show.chosedDialog.Value);
		Assert.Equal(new[] { "Start Dialog", "Start Dialog 2" }, responder.Fsm.Events);

		// A dialog enabled later is drawn too, and the state that enabled it finishes.
		PlayMakerFSM enabler = Fsm(new GameObject("Enabler"), Loaded(new EnableDialog { gameObject = Target(npc), dialogName = "No", enable = true }));
		Host.Frame();
		Assert.Equal(new[] { "FINISHED" }, enabler.Fsm.Events);
		Assert.Equal(new[] { "Yes", "No", "Hello!" }, Host.Controls.ConvertAll(c => c.text));
	}

	[Fact]
	public void ARadioQuestionSendsTheCheckedResponseWhenTheAnswerIsEntered()
	{
		Language.SwitchLanguage(LanguageCode.EN);
		AskQuestion question = Loaded(new AskQuestion { skin = new GUISkin(), type = AskQuestion.QuestionType.radio, responses = new FsmString[] { "Yes", "No" } });
		PlayMakerFSM fsm = Fsm(new GameObject("Npc"), question);
		Host.Frame();
		Host.Click("Yes");
		Host.Frame();
		Host.Click("No");
		Host.Frame();
		// Checking radio answers sends nothing; only Enter The Answer sends the event of the last
		// one checked.
		Assert.Empty(fsm.Fsm.Events);

		Host.Click("Enter The Answer");
		Host.Frame();
		Assert.Equal(new[] { "No" }, fsm.Fsm.Events);
	}

	[Fact]
	public void AStoryIsClickedThroughToItsNextScene()
	{
		StartGame(Clip("menu", 60f), Clip("story", 60f));
		DialogManager story = Story("Track");
		Host.Frame();
		// After the first frame the panel is moved to x = 1024, the default screen width, keeping
		// its local y of 20.
		Assert.Equal(new Vector3(1024, 20, 0), story.dialogPanel.transform.localPosition);
		// By 2.1 s the FSM has reached Shown, with the panel in its "panel" variable and the first
		// line displayed.
		Host.Run(2.1f);
		Assert.Equal("Shown", story.dialogFSM.Fsm.ActiveStateName);
		Assert.Same(story.dialogPanel, story.dialogFSM.FsmVariables.GetFsmGameObject("panel").Value);
		Assert.Equal("Line 0", story.dialogDesc.text);

		story.SendMessage("OnClick");
		Assert.Equal("Line 1", story.dialogDesc.text);
		story.SendMessage("OnClick");
		Assert.Equal("Line 2", story.dialogDesc.text);
		// The third click, on dialog 2, leads to its next scene, which is loaded one frame later.
		story.SendMessage("OnClick");
		Host.Frame();
		Assert.Equal("Track", Application.loadedLevelName);
		// Popping the Manager's last command leads back to career_menu, not to the story.
		Manager.Instance.DoPopLastCommand();
		Host.Frame();
		Assert.Equal("career_menu", Application.loadedLevelName);
	}

	[Fact]
	public void TheMusicFollowsTheSceneAndMovesOnWhenAClipEnds()
	{
		AudioClip menu = Clip("menu", 1f), story = Clip("story", 12f);
		AudioSource audio = StartGame(menu, story).audio;
		// The 1 s menu clip plays and then stops at its end rather than looping; loading the Menu
		// scene starts it again.
		Host.Run(0.2f);
		Assert.Same(menu, audio.clip);
		Assert.True(audio.isPlaying);
		Host.Run(1f);
		Assert.False(audio.isPlaying);
		Application.LoadLevel("Menu");
		Assert.True(audio.isPlaying);

		Host.Scenes["Story"] = () => Story("");
		Application.LoadLevel("Story");
		// In the Story scene the story clip takes over and the Manager's own listener is turned
		// off.
		Host.Run(2.1f);
		Assert.Same(story, audio.clip);
		Assert.False(Manager.Instance.GetComponent<AudioListener>().enabled);
		// 2.1 + 13 = 15.1 s passes the end of the 12 s story clip, and two seconds later music
		// plays again.
		Host.Run(13f);
		Assert.False(audio.isPlaying);
		Host.Run(2f);
		Assert.True(audio.isPlaying);
	}

	[Fact]
	public void AGroupSortsItsDialogsFromTheTopAndFindsThemByName()
	{
		DialogSystemComponent component = Dialogs(new GameObject("Npc"), "Talk", "c", "a", "b");
		for (int i = 0; i < 3; i++)
			component.Dialogs[i].Position = new Rect(0, new[] { 30, 10, 20 }[i], 100, 16);
		component.DialogsGroup.Init();
		Assert.Equal(new[] { "a", "b", "c" }, Array.ConvertAll(component.Dialogs, d => d.Name));
		Assert.Same(component.Dialogs[1], component.DialogsGroup.GetDialog("b"));
		Assert.Null(component.DialogsGroup.GetDialog("d"));
	}

	[Fact]
	public void ATemplateIsCopiedOntoTheObject()
	{
		Language.SwitchLanguage(LanguageCode.EN);
		GameObject npc = new GameObject("Npc");
		// The template named Greeting gives npc a group of that name, and the action finishes in
		// the same frame.
		PlayMakerFSM fsm = Fsm(npc, Loaded(new AddDialogsFromTemplate { templateName = "Greeting" }));
		GameObject talk = new GameObject("Talk");
		// ShowDialogs runs on Talk but shows npc's dialogs through gameObject; Talk is also the
		// responder.
		ShowDialogs show = Loaded(new ShowDialogs { Skin = new GUISkin(), gameObject = Target(npc), responder = Target(talk) });
		Fsm(talk, show);
		Host.Frame();
		DialogSystemComponent component = npc.GetComponent<DialogSystemComponent>();
		Assert.Equal("Greeting", component.DialogsGroupName);
		Assert.Equal(new[] { "Hello!", "Goodbye!" }, Array.ConvertAll(component.Dialogs, d => Language.Get(d.caption)));
		Assert.Equal("Bye", component.Dialogs[1].Name);
		Assert.Equal(new[] { "FINISHED" }, fsm.Fsm.Events);
		// Its dialogs have no clip, so they last the 2 s period.
		Host.Click("Hello!");
		Host.Frame();
		Assert.True(show.chosedCaptionAudio.Value == null);
		Assert.Equal(2f, show.chosedCaptionPeriod.Value);
	}

	[Fact]
	public void ARandomGroupIsEnabledAloneAndNoneEnabledIsFoundAsMinusOne()
	{
		GameObject npc = new GameObject("Npc");
		DialogSystemComponent[] groups = { Dialogs(npc, "A", "Yes"), Dialogs(npc, "B", "Yes"), Dialogs(npc, "C", "Yes") };
		// Three groups sit on one object; deactivateOthers leaves exactly one enabled, and
		// GetFirstEnabledDialogs stores its index, which is checked against the name
		// EnableRandomDialogs stored.
		EnableRandomDialogs random = Loaded(new EnableRandomDialogs { deactivateOthers = true });
		GetFirstEnabledDialogs first = Loaded(new GetFirstEnabledDialogs());
		Fsm(npc, random, first);
		Host.Frame();
		Assert.Single(groups, g => g.enabled);
		Assert.Equal(random.storeChoosedDialogsName.Value, groups[first.storeChoosedDialogsName.Value].DialogsGroupName);

		foreach (DialogSystemComponent g in groups)
			g.enabled = false;
		// With all three disabled, the search from another object aimed at npc stores -1.
		GetFirstEnabledDialogs none = Loaded(new GetFirstEnabledDialogs { gameObject = Target(npc) });
		Fsm(new GameObject("Other"), none);
		Host.Frame();
		Assert.Equal(-1, none.storeChoosedDialogsName.Value);
	}

	[Fact]
	public void SetDialogsParameterFillsOnlyEmptySlotsWhenAsked()
	{
		GameObject npc = new GameObject("Npc"), player = new GameObject("Player"), old = new GameObject("Old");
		DialogSystemComponent other = Dialogs(npc, "Other", "Yes");
		DialogSystemComponent talk = Dialogs(npc, "Talk", "Yes", "No");
		talk.Dialogs[0].responder = old;
		talk.Dialogs[1].response = null;
		// onlyNullResponse fills only the null response of No, while Yes keeps npc as its
		// response; the responder of both is set to player regardless, and the Other group is left
		// untouched.
		Fsm(npc, Loaded(new SetDialogsParameter { dialogsName = "Talk", response = player, onlyNullResponse = true, responder = player }));
		Host.Frame();
		Assert.Same(npc, talk.Dialogs[0].response);
		Assert.Same(player, talk.Dialogs[1].response);
		Assert.Same(player, talk.Dialogs[0].responder);
		Assert.Same(npc, other.Dialogs[0].response);
		Assert.Null(other.Dialogs[0].responder);
	}
}
