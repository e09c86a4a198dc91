/*
 * Checks the typed answer against the accepted answers and shows the win or loss result, stopping
 * the question timer and reporting the outcome to ChronoHandler.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestionHandler : MonoBehaviour {

	private string[] answers;

	public Text inputField;

	public Text OVER_title;
	public Text OVER_rightAnswer;

	public Text OVER_header;
	public Text thisHeader;

	// Use this for initialization
	void Start () {
		
	}
	
	public void CheckResult () {
		// Comparison is exact and case-sensitive; scanning stops at the first null entry, so
		// entries after it are ignored.
		for (int i = 0; i < answers.Length; i++) {
			if (answers [i] == null)
				break;
			if (inputField.text == answers [i]) {
				SetupResult (true);
				return;
			}
		}
		SetupResult (false);
	}

	public void SetAnswers (string[] ans) {
		answers = ans;
	}

	private void SetupResult(bool isWon) {
		DataHandler.instance.GAME_QUESTION_chrono.GetComponent<ChronoHandler> ().StopCountDown ();
		// Copies this question's header onto the result panel.
		OVER_header.text = thisHeader.text;
		if (isWon) {
			OVER_title.text = "bravo!";
			OVER_rightAnswer.text = "c'est la bonne réponse!";
			DataHandler.instance.GAME_QUESTION_chrono.GetComponent<ChronoHandler> ().ButtonClick ("true");
		} else {
			OVER_title.text = "perdu!";
			OVER_rightAnswer.text = "malheureusement ce n'est pas la bonne réponse";
			DataHandler.instance.GAME_QUESTION_chrono.GetComponent<ChronoHandler> ().ButtonClick ("false");
		}
	}
}
