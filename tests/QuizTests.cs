/*
 * Builds the quiz scene's objects in code, wires the four option buttons and Next to QuizManager
 * by message, and plays a three-question quiz in Arabic. Answer picks an option by comparing its
 * label with the current question's correct answer, clicks it, waits for the colour feedback and
 * moves on. The test then checks the question counter, the wrong-answer count, the result text and
 * the three Quiz_ prefs.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The quiz.
/// </summary>
public class QuizTests : GameTest
{
	static GameObject Node(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// The button sends function to the quiz with its own name as the parameter, so each option
	/// tells QuizManager which one was picked.
	/// </summary>
	static GameObject Button(string name, Transform parent, QuizManager quiz, string function)
	{
		GameObject button = Node(name, parent);
		button.AddComponent<BoxCollider>();
		UIButtonMessageParam message = button.AddComponent<UIButtonMessageParam>();
		message.target = quiz.gameObject;
		message.functionName = function;
		message.parameter = name;
		return button;
	}

	// The quiz scene's objects, as QuizManager finds them by name.
	static QuizManager BuildQuiz()
	{
		QuizManager quiz = Node("Quiz", null).AddComponent<QuizManager>();
		// An empty list for QuizManager to fill with numOfQuestion questions from the database of
		// the current language.
		quiz.allQuestions = new System.Collections.Generic.List<QuizDataBase.QuestionData>();
		quiz.numOfQuestion = 3;
		quiz.correctColor = Color.green;
		quiz.wrongColor = Color.red;
		quiz.databaseArabic = Resources.Load<QuizDataBase>("Quiz/QuizArabic");
		quiz.databaseEnglish = Resources.Load<QuizDataBase>("Quiz/QuizEnglish");
		quiz.arabicAlighn = Node("ArabicAlign", null).transform;
		quiz.englishAlighn = Node("EnglishAlign", null).transform;
		Node("QuestionNumber", Node("ControlPanel", null).transform).AddComponent<UILabel>();
		Transform mcqs = Node("MCQsPanel", null).transform;
		GameObject question = Node("Question", mcqs);
		question.AddComponent<UILabel>();
		question.AddComponent<UITextureDynamic>();
		for (int i = 1; i <= 4; i++)
		{
			GameObject option = Button("Option" + i, mcqs, quiz, "OnSelect");
			option.AddComponent<UISlicedSprite>();
			option.AddComponent<UILabel>();
		}
		Button("Next", mcqs, quiz, "NextQuestion").AddComponent<UIImageButton>();
		Node("CorrectAnsCount", mcqs).AddComponent<UILabel>();
		Node("WrongAnsCount", mcqs).AddComponent<UILabel>();
		Node("resultLabel", Node("AnchorC", Node("ResultPanel", null).transform).transform).AddComponent<UILabel>();
		return quiz;
	}

	static void Answer(QuizManager quiz, bool right)
	{
		string correct = quiz.allQuestions[quiz.currQuestionNumber].correctAnswer;
		GameObject chosen = null;
		for (int i = 1; i <= 4 && chosen == null; i++)
		{
			GameObject option = GameObject.Find("Option" + i);
			// Labels carry a three-character prefix before the answer, such as the " .1" checked
			// below, so Substring(3) leaves only the answer. The comparison reads as (label equals
			// correct) == right: it takes the correct option when right is true and the first
			// wrong one when it is false.
			if (option.GetComponent<UILabel>().text.Substring(3) == correct == right)
				chosen = option;
		}
		chosen.SendMessage("OnClick");
		// 0.6 seconds of play give the chosen option time to take its correct or wrong colour.
		Host.Run(0.6f);
		Assert.Equal(right ? Color.green : Color.red, chosen.GetComponent<UISlicedSprite>().color);
		GameObject.Find("Next").SendMessage("OnClick");
		Host.Frame();
	}

	[Fact]
	public void AQuizOfThreeStoresAndShowsItsResultInTheCurrentLanguage()
	{
		Language.SwitchLanguage(LanguageCode.AR);
		QuizManager quiz = BuildQuiz();
		Host.Frame();
		Assert.Equal("1/3", GameObject.Find("QuestionNumber").GetComponent<UILabel>().text);
		Assert.Contains(quiz.allQuestions[0].question, quiz.databaseArabic.questions.ConvertAll(q => q.question));
		Assert.StartsWith(" .1", GameObject.Find("Option1").GetComponent<UILabel>().text);

		Answer(quiz, true);
		Answer(quiz, false);
		Assert.Equal("1", GameObject.Find("WrongAnsCount").GetComponent<UILabel>().text);
		Answer(quiz, true);

		// After the third Next the question panel is gone and the result shows 2 right and 1
		// wrong. 2 of 3 is 66.7 per cent, which is stored and shown as 66, so the percentage is
		// cut down rather than rounded.
		Assert.Null(GameObject.Find("MCQsPanel"));
		Assert.Equal("2 : " + Language.Get("Correct_Answers") + "\n1 : " + Language.Get("Wrong_Answers") + "\n66% : " + Language.Get("Percentage"),
			GameObject.Find("resultLabel").GetComponent<UILabel>().text);
		Assert.Equal(2, PlayerPrefsWrapper.GetInt("Quiz_Correct_Ans"));
		Assert.Equal(1, PlayerPrefsWrapper.GetInt("Quiz_Wrong_Ans"));
		Assert.Equal(66, PlayerPrefsWrapper.GetInt("Quiz_Percentage"));
	}
}
