/*
 * Holds one balise's texts, answers and pending result. SetupText puts its title in the shared
 * popup and makes it popup.balise. PlayBalise swaps the popup for its question and starts the
 * countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaliseHandler : MonoBehaviour {

	public string m_code;
	public string m_title;
	public string m_question;
	public string[] m_answers;
	public string m_result;

	public PopupHandler popup;
	public Text popupText;
	public QuestionHandler question;

	public void SetupText (bool isShown) {
		popupText.text = m_title;
		popup.balise = this;
		popup.gameObject.SetActive (isShown);
	}

	public void PlayBalise () {
		popup.gameObject.SetActive (false);
		question.thisHeader.text = m_question;
		question.SetAnswers (m_answers);
		question.gameObject.SetActive (true);
		ChronoHandler chrono = DataHandler.instance.GAME_QUESTION_chrono.GetComponent<ChronoHandler> ();
		chrono.balise = this;
		chrono.StartCountDown ();
	}
}
