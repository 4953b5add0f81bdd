/*
 * Runs the menu intro: after Iniciar, the woman's clip starts one second later and the man's three
 * seconds after that, while Update flips each speaker's image between two sprites at the intervals
 * in its delay array. Awake stores the instance in a static field so other scripts can reach it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class ScMenu : MonoBehaviour {
	
	public AudioSource audioAnimadores;
	
	public AudioClip[] sonidosAnimadores;
	
	public float[] delayMujer;
	public float[] delayHombre;
	
	/// <summary>
	/// Only one of these is true at a time, because Sonido2 turns the woman off as it turns the man
	/// on.
	/// </summary>
	bool mujerOn = false;
	bool hombreOn = false;
	
	public Image imagenMujer;
	public Image imagenHpombre;
	public Sprite[] spriteMujer;
	public Sprite[] spriteHombre;
	
	/// <summary>
	/// Both presenters share this timer; id and id2 index delayMujer and delayHombre, and toggling
	/// stops once an index reaches its array's length.
	/// </summary>
	float tiempo = 0.0f;
	int id = 0;
	int id2 = 0;
	
	public static ScMenu scMenu;

    public void Iniciar ()
    {
        StartCoroutine (Sonido1 ());
	}
	
	IEnumerator Sonido1() {
		yield return new WaitForSeconds(1f);
		mujerOn = true;
		audioAnimadores.clip = sonidosAnimadores[0];
		audioAnimadores.Play ();
		StartCoroutine (Sonido2 ());
	}
	
	IEnumerator Sonido2() {
		yield return new WaitForSeconds(3f);
		mujerOn = false;
		hombreOn = true;
		audioAnimadores.clip = sonidosAnimadores[1];
		audioAnimadores.Play ();
	}
	
	void Update () {
		
		if (mujerOn) {
			if (id < delayMujer.Length) {
				tiempo += Time.deltaTime;
				
				if (tiempo >= delayMujer[id]) {
					
					if (imagenMujer.sprite == spriteMujer [0]) {
						imagenMujer.sprite = spriteMujer [1];
					} else {
						imagenMujer.sprite = spriteMujer [0];
					}
					
					tiempo = 0.0f;
					id++;
				}
				
			}
		}
		
		if (hombreOn) {
			if (id2 < delayHombre.Length) {
				tiempo += Time.deltaTime;
				
				if (tiempo >= delayHombre[id2]) {
					
					if (imagenHpombre.sprite == spriteHombre [0]) {
						imagenHpombre.sprite = spriteHombre [1];
					} else {
						imagenHpombre.sprite = spriteHombre [0];
					}
					
					tiempo = 0.0f;
					id2++;
				}
				
			}
		}
		
	}
	
	public void CambiarNivel () {
		SceneManager.LoadScene (1);
	}
	
	void Awake () {
		
		scMenu = this;
		
	}
}
