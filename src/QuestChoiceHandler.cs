/*
 * Lets the player pick a quest level, records it in DataHandler and downloads that quest's balise
 * data; the GO button stays disabled until the download succeeds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestChoiceHandler : MonoBehaviour {

	public Sprite apprentiSprite;
	public Sprite initieSprite;
	public Sprite expertSprite;

	public Button GO; 

	private WWW www;

	private static Dictionary<string,int> ab;

	public string questUrl = "https://www.game-server.example/core-game/interfaces/gateway.php?inter=1&task=0";

	// Use this for initialization
	void Start () {
		// Starts DataHandler's balise-result save as soon as this screen starts.
		StartCoroutine(DataHandler.instance.SaveBaliseResult());
	}

	public void SetQuest(string quest) {
		// Each level sets its background sprite and an index from 0 to 2, then requests the same
		// number as a string; unknown names do nothing.
		switch (quest) {
		case "apprenti":
			DataHandler.instance.QUESTION_bg.sprite = apprentiSprite;
			DataHandler.instance.quest = 0;
			StartCoroutine(GetQuest("0"));
			break;
		case "initié":
			DataHandler.instance.QUESTION_bg.sprite = initieSprite;
			DataHandler.instance.quest = 1;
			StartCoroutine (GetQuest ("1"));
			break;
		case "expert":
			DataHandler.instance.QUESTION_bg.sprite = expertSprite;
			DataHandler.instance.quest = 2;
			StartCoroutine (GetQuest ("2"));
			break;
		default:
			break;
		}
	}

	IEnumerator GetQuest(string quest) {

		string checksum = GetChecksum (quest, DataHandler.instance.token);

		www = new WWW (questUrl + "&quete=" + quest + "&logintoken=" + DataHandler.instance.token +"&checksum=" + checksum) ;

		GO.interactable = false;

		yield return www;
		// On error GO stays disabled and balisesJSON keeps its previous value.
		if (www.error == null) {
			DataHandler.instance.balisesJSON = www.text;
			GO.interactable = true;
		}
	}

	/// <summary>
	/// Starts at one and adds the charset position of each lowercased character; characters outside
	/// the charset add nothing. Example: quest "0" and token "ab" give 1+0+10+11 = 22.
	/// </summary>
	private string GetChecksum(string quest, string logintoken) {
		string charset = "0123456789abcdefghijklmnopqrstuvwxyz _-./()@<>?!:'#%&;";
		string str= quest + logintoken;
		str=str.ToLower();
		int checksum = 1;

		for (int i = 0; i < str.Length; i++) {

			for (int j = 0; j < charset.Length; j++) {
				if (str [i] == charset [j])
					checksum += j;
			}	
		}

		return checksum.ToString ();
	}
		
}
