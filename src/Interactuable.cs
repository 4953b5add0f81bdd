/*
 * Moves a rising, drifting object that grants more time and vanishes when it is activated during
 * play.
 */
using UnityEngine;

public class Interactuable : MonoBehaviour {
	
	float velX;
	public float velY;
	
	float tiempo = 0.0f;
	
	void Start() {
		// Speed is drawn between 7 and the Inspector value, e.g. 12 gives 7 to 12 units per
		// second.
		velY = Random.Range (7f, velY);
	}
	
	
	void Update () {
		
		tiempo += Time.deltaTime;
		
		if (tiempo >= 0.1f) {
			
			velX = Random.Range (-1f, 1f);
			
			tiempo = 0.0f;
			
		}
		
		this.transform.Translate( velX * Time.deltaTime, velY * Time.deltaTime, 0);
		
		if (this.transform.position.y >= 7.0f) {
			
			Destroy(this.gameObject);
			
		}
	
	}
	
	public void Activar () {
				
		if (ScMain.scMain.puedeJugar) {
			ScMain.scMain.MasTiempo();
			Destroy (this.gameObject);
		}
		
		
	}
}
