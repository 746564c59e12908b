/*
 * Asset of quiz questions, each with one correct answer, a list of wrong answers and an image
 * name.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>Asset with the quiz questions.</summary>
public class QuizDataBase : ScriptableObject
{
	[System.Serializable]
	public class QuestionData
	{
		public string question;
		public string correctAnswer;
		public List<string> wrongAnswer;
		public string image;
	}

	public List<QuestionData> questions;
}
