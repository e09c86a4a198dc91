/*
 * Forwards a popup's play action to its assigned BaliseHandler.
 */
using UnityEngine;

public class PopupHandler : MonoBehaviour
{
	
	public BaliseHandler balise;

	public void PlayBalise() {
		balise.PlayBalise();
	}

}
