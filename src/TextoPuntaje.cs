/*
 * Score popup, shown as text or image depending on textOn, that rises at velY, fades out in 0.5 s
 * and is destroyed after 1 s.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TextoPuntaje : MonoBehaviour {
	
	public float velY;
	
	Text puntaje;
	Image puntajeImg;
	
	public bool textOn;
	
	// Use this for initialization
	void Start () {
		
		if (textOn) {
			puntaje = GetComponent<Text>();
			// It is fully transparent at 0.5 s, half a second before Desactivar destroys it.
			puntaje.CrossFadeAlpha (0f, 0.5f, false);
		} else {
			puntajeImg = this.GetComponent<Image>();
			puntajeImg.CrossFadeAlpha (0f, 0.5f, false);
		}
		
		StartCoroutine (Desactivar());
		
	}
	
	void LateUpdate () {
		this.transform.Translate (0, velY* Time.deltaTime, 0);
	}
	
	IEnumerator Desactivar() {
		yield return new WaitForSeconds(1f);
		Destroy (this.gameObject);
	}
	
}
