using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

/// <summary>
/// Runs one quiz pass: it picks numOfQuestion questions, shows them one by one with shuffled
/// options, counts correct and wrong picks, then shows, stores and logs the score.
/// </summary>
public class QuizManager : MonoBehaviour {
	public List<QuizDataBase.QuestionData> allQuestions;
	private List<QuizDataBase.QuestionData> currentAppQuiz;
	
	//Enter the number of question to load from the database
	public int numOfQuestion;
	[HideInInspector]
	public bool quizEnd;
	//Enter the amount of score for each correct user answer
	public int scorePerQuestion ;
	
	//Label color to show correct and wrong answer
	public bool isRandom = true;
	public Color originalBtnColor = Color.white;
	public Color selectionColor = Color.white;
	public Color correctColor = Color.white;
	public Color wrongColor = Color.white;
	
	public string ___________________;
	
	//Enter the name of this appication
	public string appKey = "quiz";
	
	public enum Game {
		DrivingAcademy,
		Badayer,
	}

	public Game gameMode = Game.DrivingAcademy;
	
	[HideInInspector]
	public int currQuestionNumber;
	
	private int correctCount;
	private int wrongCount;
	
	public QuizDataBase databaseArabic;
	public QuizDataBase databaseEnglish;
	private QuizDataBase database;
	
	public Transform arabicAlighn, englishAlighn;
	
	public UIFont ArabicFont, EnglishFont;
	
	void Awake () {
	}
		
	void Start ()
	{
		FlurryAnalytics.logEvent("Quiz");
		AppEngineUtility.logEvent("Quiz");
		//load controlPanel
		GameObject.Find("ControlPanel").SetActiveRecursively(true);
		
		//load mcq
		GameObject.Find("MCQsPanel").SetActiveRecursively(true);

		//load resultPanel
		utiles.findChildByName(GameObject.Find("ResultPanel"), "AnchorC").SetActiveRecursively (false);
		
		//database of current language being set
		if(Language.CurrentLanguage() == LanguageCode.AR) {
			database = databaseArabic;
		} else {
			database = databaseEnglish;
		}
		
		//get all questions of current language
		currentAppQuiz = new List<QuizDataBase.QuestionData>();
		// Questions are copied into a new list, so removing drawn questions never alters the
		// database's own list.
		for(int i = 0; i<database.questions.Count; i++) {
			currentAppQuiz.Add(database.questions[i]);
		}
		
		//If number of question requested from developer is greater than total question available into database then exit
		if(numOfQuestion > currentAppQuiz.Count)
		{
			Debug.LogError("Even DB does'nt contain this number of questions");
			return;
		}
		
		//Add all questions from database into our main list
		List<QuizDataBase.QuestionData> tempList = new List<QuizDataBase.QuestionData>(currentAppQuiz);
		
		// The random path appends to allQuestions, so any entries already set in the inspector
		// stay ahead of the drawn ones. The other path takes every question in database order.
		// ShowQuestion still stops after numOfQuestion.
		if(isRandom) {
			for (int i=0; i<numOfQuestion; i++)
			{
				//Select a random element from tempList
				int randomIndex = Random.Range(0,tempList.Count);
				//Add the random question to list 
				allQuestions.Add(tempList[randomIndex]);
				//Remove this question so that it cannot be added to list again
				tempList.RemoveAt(randomIndex);
			}
		} else {
			allQuestions = new List<QuizDataBase.QuestionData>(database.questions);
		}
		
		ShowQuestion();
	}
	
	private void ToggleNextButton() {
		
		// This flips the state instead of setting it. ShowQuestion and OnSelect each flip it once
		// per question, so the Next button's state relies on those calls strictly alternating.
		GameObject.Find("Next").collider.enabled = !GameObject.Find("Next").collider.enabled;
		GameObject.Find("Next").GetComponent<UIImageButton>().OnPress(!GameObject.Find("Next").collider.enabled);
		
	}
	
	public void DisableButton() {
		if(!GameObject.Find("Next").collider.enabled) {
			
			GameObject.Find("Next").GetComponent<UIImageButton>().OnPress(true);
		}
	}
	
	private void ShowQuestion() {

		LanguageCode currentLang = Language.CurrentLanguage ();
		
		ToggleNextButton();
		
		//Load next 4 options and enable them again

		for(int i = 1; i<=4; i++) {
			GameObject option = GameObject.Find("Option"+i);
			option.collider.enabled = true;
			option.GetComponentInChildren<UISlicedSprite>().alpha = 0f;
		}
		
		GameObject QuestionNumber = utiles.findChildByName(GameObject.Find("ControlPanel"), "QuestionNumber");
		
		// The check comes before allQuestions is indexed, so currQuestionNumber never reads past
		// numOfQuestion entries.
		if(currQuestionNumber >= numOfQuestion)
		{
			gameOver();
			return;
		}
		
		UILabel questionNumText = QuestionNumber.GetComponentInChildren<UILabel>();
		
		questionNumText.mFixArabic = false;
		questionNumText.text = (currQuestionNumber+1).ToString() + "/" + numOfQuestion.ToString();
		
		//Set the question
		QuizDataBase.QuestionData question = allQuestions[currQuestionNumber];
		
		//Add this 1 correct answer & 3 wrong answers from questionData into a list
		List<string> tempAnswers = new List<string>();
		tempAnswers.Add(question.correctAnswer);
		for(int i = 0; i < question.wrongAnswer.Count; i++) {
			tempAnswers.Add(question.wrongAnswer[i]);
		}
		
		//set label and which texture to use for this question
		GameObject quiz = GameObject.Find("Question");
		quiz.SetActiveRecursively(true);
		UILabel quest = quiz.GetComponentInChildren<UILabel>();
		
		quest.text = question.question;
		
		UITextureDynamic img = quiz.GetComponentInChildren<UITextureDynamic>();
		img.File = "TrafficSigns/" + question.image;
		
		
		// answerCount holds the starting answer count while tempAnswers shrinks. Each pass moves one random
		// remaining answer into the next option, which shuffles them. This assumes four answers:
		// fewer leaves earlier text on the last options, and more looks up an OptionN that is not
		// searched for elsewhere.
		for(int answerCount=tempAnswers.Count, optionIndex=0; optionIndex<answerCount; optionIndex++) 
		{
			//Get to an MCQ's panel
			//Each MCQs panel has 4 options, so create a list of 4 options to show each time on MCQs Panel
			GameObject option = GameObject.Find("Option"+(optionIndex+1));
			int randomIndex = Random.Range(0,tempAnswers.Count);
			
			UILabel opt = option.GetComponentInChildren<UILabel>();
			
			if(currentLang == LanguageCode.AR) {
				opt.pivot = UIWidget.Pivot.Right;
				
				Vector3 pos = opt.transform.localPosition;
				Vector3 al = arabicAlighn.localPosition;
				pos.x = al.x;
				opt.transform.localPosition = pos;
				
				// The prefix is three characters only while options run from 1 to 4. A two-digit
				// option number would break the Substring(3) match in OnSelect.
				opt.text = " ." + (optionIndex+1) + tempAnswers[randomIndex];
			} else {
				opt.pivot = UIWidget.Pivot.Left;
				
				Vector3 pos = opt.transform.localPosition;
				pos.x = englishAlighn.localPosition.x;
				opt.transform.localPosition = pos;
				
				opt.text = tempAnswers[randomIndex];
			}
			
			tempAnswers.RemoveAt(randomIndex);
		}
	}
	
	IEnumerator OnSelect(string btn) {
		
		for(int i =1; i<=4 ; i++) {
			GameObject opt = GameObject.Find("Option"+i);
			opt.collider.enabled = false;
		}
		
		// All options are locked before the delay, so a second click cannot run OnSelect again and
		// count the same question twice.
		yield return new WaitForSeconds(0.5f);
		ToggleNextButton();
		
		GameObject correctOption = null;
		string correctAns = string.Empty;
		
		LanguageCode current = Language.CurrentLanguage ();
		
		for(int i = 1; i <= 4; i++) {
			GameObject opt = GameObject.Find("Option"+i);
			string optAns = opt.GetComponentInChildren<UILabel>().text;
			
			if(current == LanguageCode.AR){
				// Arabic option labels carry a three-character prefix (space, dot, digit), so
				// Substring(3) leaves the bare answer, e.g. " .2Stop" becomes "Stop". This must
				// stay in step with the label format built in ShowQuestion.
				optAns = optAns.Substring(3);
			}
			
			// Options are matched by label text. If two options had identical text, the first one
			// would be taken as correct.
			if(optAns == allQuestions[currQuestionNumber].correctAnswer) {
				correctOption = opt;
				correctAns = optAns;
				break;
			}
		}
		
		//Show Correct & Wrong Answers
		GameObject selectedOption = GameObject.Find(btn);
		
		string selOpt = selectedOption.GetComponentInChildren<UILabel>().text;
		
		if(current == LanguageCode.AR) {
			selOpt = selOpt.Substring(3);
		}
		
		
		// correctOption is only set when a label matched the correct answer in the loop above.
		if(selOpt == correctAns) {
			correctOption.GetComponentInChildren<UISlicedSprite>().color = correctColor;
			correctCount++;
			
			GameObject.Find("CorrectAnsCount").GetComponentInChildren<UILabel>().text = correctCount.ToString();
		} else {
			//Color Wrong & Right Answers
			selectedOption.GetComponentInChildren<UISlicedSprite>().color = wrongColor;
			correctOption.GetComponentInChildren<UISlicedSprite>().color = correctColor; 
			
			wrongCount++;
			
			GameObject.Find("WrongAnsCount").GetComponentInChildren<UILabel>().text = wrongCount.ToString();
		}
	}
	
	private void NextQuestion() {
		
		currQuestionNumber++;
		ShowQuestion();
	}
	
	void Replay() {
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	void GoBack(string levelName) {
		Manager manager = FindObjectOfType(typeof(Manager)) as Manager;
		if (manager) {
			manager.DoPopLastCommand();
		}
	}
	
	
	private void gameOver() {
		//toggle control panel and mcqs panel
		GameObject.Find("ControlPanel").SetActiveRecursively(false);
		GameObject.Find("MCQsPanel").SetActiveRecursively(false);
		//load resultPanel
		utiles.findChildByName(GameObject.Find("ResultPanel"), "AnchorC").SetActiveRecursively(true);

		
		// The cast truncates: 7 correct of 9 gives 77.77, stored as 77.
		float percentage = ((float)correctCount / (float)numOfQuestion) * 100;
		int percentageInt = (int) percentage;
		
		string correctAnswers = Language.Get("Correct_Answers");
		string wrongAnswers = Language.Get("Wrong_Answers");
		string percentageString = Language.Get("Percentage");
		
		UILabel resultLabel = GameObject.Find("resultLabel").GetComponent<UILabel>();
		string resultText = string.Empty;
		
		if(Language.CurrentLanguage() == LanguageCode.AR) {
			resultLabel.font = ArabicFont;
			// Arabic puts each value before its label. Any language other than AR or EN leaves
			// resultText empty.
			resultText = correctCount + " : " + correctAnswers + "\n" + wrongCount + " : " + wrongAnswers + "\n" + percentageInt + "% : " + percentageString;
		} else if(Language.CurrentLanguage() == LanguageCode.EN) {
			resultLabel.font = EnglishFont;
			resultText = correctAnswers + " : " + correctCount + "\n" + wrongAnswers + " : " + wrongCount + "\n" + percentageString + " : " + percentageInt + "%";
		}
		
		resultLabel.mFixArabic = false;
		resultLabel.text = resultText;
		
		// The keys are fixed, so each finished quiz overwrites the stored result of the previous
		// one.
		PlayerPrefsWrapper.SetInt("Quiz_Correct_Ans", correctCount);
		PlayerPrefsWrapper.SetInt("Quiz_Wrong_Ans", wrongCount);
		PlayerPrefsWrapper.SetInt("Quiz_Percentage", percentageInt);
		
		Dictionary<string,string> quizStats  =new Dictionary<string,string>();
		quizStats.Add("Total Questions" ,numOfQuestion.ToString());
		quizStats.Add("Correct Ans" ,correctCount.ToString());
		quizStats.Add("Wrong Ans" ,wrongCount.ToString());
		quizStats.Add("Percentage" ,percentageInt.ToString());
		
		FlurryAnalytics.logEvent("Quiz",quizStats);
		AppEngineUtility.logEvent("Quiz Score=" +  correctCount);
	}
}
