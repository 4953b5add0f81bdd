/*
 * Runs one timed round of play: while puedeJugar holds, each Update counts tiempoJuego down and
 * spawns a copy of the item template every intervalo seconds, at a random x between -2.5 and 2.5
 * and at y = -6. MasTiempo is the scoring path: each call adds tiempoExtra seconds and one point,
 * shows the score and spawns a copy of textoMas at the score text. When time runs out, play stops;
 * only a score above puntajeMax is saved and turns the confetti on. Awake sets the static scMain,
 * so other scripts can reach the current round.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScMain : MonoBehaviour {
	
	public Text textoPuntaje;
	public Interactuable item;
	public TextoPuntaje textoMas;
	public ScConfeti confeti;
	
	public float tiempoJuego = 10f;
	public float tiempoExtra = 0.2f;
	public float intervalo = 0.5f;
	
	public bool puedeJugar;
	public int puntaje;
	public int puntajeMax;
	
	float tiempo = 0.0f;
	
	public static ScMain scMain;
	
	void Start () {
		SaveLoad.Load ();
		puedeJugar = true;
	}
	
	void Update () {
		
		if (puedeJugar) {
			tiempoJuego -= Time.deltaTime;
			tiempo += Time.deltaTime;
			
			// The timer resets to zero instead of subtracting intervalo, so any time past the
			// interval is dropped.
			if (tiempo >= intervalo) {
				Instantiate (item, new Vector3 (Random.Range (-2.5f, 2.5f), -6f, 0f), Quaternion.identity);
				tiempo = 0.0f;
			}
			
			// Only a new best is saved, so the save file keeps the best score.
			if (tiempoJuego <= 0f) {
				puedeJugar = false;
				if (puntaje > puntajeMax) {
					puntajeMax = puntaje;
					SaveLoad.Save ();
					confeti.activado = true;
				}
			}
		}
		
	}
	
	public void MasTiempo () {
		tiempoJuego += tiempoExtra;
		puntaje++;
		textoPuntaje.text = puntaje.ToString ();
		Instantiate (textoMas, textoPuntaje.transform.position, Quaternion.identity);
	}
	
	void Awake () {
		scMain = this;
	}
}
