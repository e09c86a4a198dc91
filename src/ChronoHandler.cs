/*
 * Counts down countDown seconds from StartCountDown and writes the whole seconds left on each
 * Update, so 59.7 left shows 59. At zero it stops and calls ButtonClick("false"), which records
 * the loss on balise and swaps GAME_QUESTION for GAME_OVER.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChronoHandler : MonoBehaviour {

	public float countDown = 60;
	public Text chronoText;
	public GameObject GAME_QUESTION;
	public GameObject GAME_OVER;
	public BaliseHandler balise;

	private float m_endTime;
	private bool m_isCounting;

	public void StartCountDown () {
		m_endTime = Time.time + countDown;
		m_isCounting = true;
	}

	void Update () {
		if (!m_isCounting)
			return;
		float timeLeft = m_endTime - Time.time;
		if (timeLeft > 0) {
			chronoText.text = ((int) timeLeft).ToString ();
		} else {
			StopCountDown ();
			ButtonClick ("false");
		}
	}

	public void StopCountDown () {
		m_isCounting = false;
	}

	public void ButtonClick (string isWon) {
		balise.m_result = isWon;
		GAME_QUESTION.SetActive (false);
		GAME_OVER.SetActive (true);
	}
}
