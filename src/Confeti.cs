/*
 * Animates one confetti piece: it takes a random sprite and colour at Start, then falls while
 * mirroring itself until it drops below y -4.5 and destroys itself.
 */
using UnityEngine;
	using UnityEngine.UI;
	
	public class Confeti : MonoBehaviour {
		private Image imagen;
		
		float tiempo = 0.0f;
	
		public Color[] colores;
		public Sprite[] sprites;
		
		// Use this for initialization
		void Start () {
			imagen = this.GetComponent<Image>();
			imagen.sprite = sprites[Random.Range(0, sprites.Length)];
			imagen.color = colores[Random.Range(0, colores.Length)];
			
			this.transform.localScale = new Vector3 (1f, 1f, 1f);
			
		}
		
		void LateUpdate () {
	
			tiempo += Time.deltaTime;
			
			// Every 0.1 s the x scale is negated, mirroring the piece between 1 and -1 to fake a
			// flutter.
			if (tiempo >= 0.1f) {
				
				this.transform.localScale = new Vector3 (this.transform.localScale.x * -1, 1f, 1f);
				
				tiempo = 0.0f;
				
			}
			
			this.transform.Translate ( 0, -8 * Time.deltaTime, 0);
			
			if (this.transform.position.y <= -4.5f) {
				Destroy (this.gameObject);
			}
	
		}
	}
