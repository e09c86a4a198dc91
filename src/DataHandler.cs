/*
 * Keeps the session, the chosen quest, the balises and shared scene objects, reached through the
 * static instance that Awake sets. SaveBaliseResult requests resultUrl once for each balise with a
 * pending result, in list order. It clears that result only when the request has no error, so a
 * failed one waits for a later run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DataHandler : MonoBehaviour {

	public static DataHandler instance;

	public string pseudo;
	public string token;
	public int quest;
	public string balisesJSON;
	public List<GameObject> balises = new List<GameObject> ();

	public Image QUESTION_bg;
	public GameObject GAME_QUESTION_chrono;

	public string resultUrl = "https://www.game-server.example/core-game/interfaces/gateway.php?inter=1&task=1";

	void Awake () {
		instance = this;
	}

	public IEnumerator SaveBaliseResult () {
		for (int i = 0; i < balises.Count; i++) {
			BaliseHandler balise = balises [i].GetComponent<BaliseHandler> ();
			if (string.IsNullOrEmpty (balise.m_result))
				continue;
			WWW www = new WWW (resultUrl + "&quete=" + quest + "&balise=" + balise.m_code + "&result=" + balise.m_result + "&logintoken=" + token);
			yield return www;
			if (www.error == null)
				balise.m_result = null;
		}
	}
}
