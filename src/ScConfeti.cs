/*
 * While activado is set, spawns confetti children at random horizontal offsets from this object.
 */
using UnityEngine;

public class ScConfeti : MonoBehaviour {
	
	float tiempo = 0.0f;
	public Confeti confeti;
	
	public bool activado;
	
	void Update () {
		
		if (activado) {
			tiempo += Time.deltaTime;
			
			// Integer ranges exclude the max: the wait is redrawn from 0 to 4 s each frame, and
			// the offset runs from -6 to 5.
			if (tiempo >= Random.Range (0, 5)) {
				int random = Random.Range (-6, 6);
				
				Confeti conf = Instantiate (confeti, new Vector3 (this.transform.position.x + random, this.transform.position.y, 0f), Quaternion.identity);
				conf.transform.parent = this.transform;
				
				tiempo = 0.0f;
			}
			
		}
		
	}
}
