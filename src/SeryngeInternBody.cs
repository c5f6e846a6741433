using UnityEngine;

public class SeryngeInternBody : MonoBehaviour {

	public SeryngeAR2 seringa;

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter(Collider col){		
		if (!seringa.gameOver) {
			if(col.tag == "TecidoMole"){
				// Entering soft tissue caps depth at the tip's current local y, which is the axis
				// y plus the tip reference y.
				seringa.minYAgulha = seringa.eixo.transform.localPosition.y + seringa.pontaRef.transform.localPosition.y;
			}

			if (col.tag == "CantPass" || col.tag == "TecidoMole" || col.tag == "Pele") {
				// While this count is above zero, SeryngeAR2.Update stops recomputing the depth.
				seringa.nInternCollisions ++;
			}
		}
		
	}
	
	void OnTriggerExit(Collider col){
		if (!seringa.gameOver) {
			if (col.tag == "CantPass" || col.tag == "TecidoMole" || col.tag == "Pele") {
				// A contact that the tracker's reset already cleared is not counted again.
				if (seringa.nInternCollisions > 0)
					seringa.nInternCollisions --;
			}
		}
		
	}
}
