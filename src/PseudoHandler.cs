/*
 * On start, copies the player's pseudo from the DataHandler singleton into this object's Text
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

public class PseudoHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log ("Set pseudo to " + DataHandler.instance.pseudo);
		gameObject.GetComponent<Text> ().text = DataHandler.instance.pseudo ;
	}
	
}
