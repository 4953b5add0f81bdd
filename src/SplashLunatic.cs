/*
 * Hides the splash and hands off to the menu's intro sequence.
 */
using UnityEngine;

public class SplashLunatic : MonoBehaviour {

	public void Iniciar () {
        ScMenu.scMenu.Iniciar();
		this.gameObject.SetActive (false);
	}
}
