/*
 * Needle tip. For "INF" it moves itself, stretches needleObj and places the two control buttons;
 * for "VIEW" it hides itself, the needle and every listed object. Entering "TecidoMole" starts
 * depth tracking in SeryngeAR2 and shows the syringe buttons. "Alvo" and "Veia" contacts are
 * forwarded to aimButton through SendMessage. "Osso" records the current depth as minYAgulha so
 * the clamp stops the needle there, and also vibrates the device.
 */
using UnityEngine;

public class SeryngeNeedleHead : MonoBehaviour {

	public SeryngeAR2 seringa;
	public GameObject aimButton;

	public GameObject needleObj;
	public GameObject[] controlBtns;
	public GameObject agulhaTracker;
	public GameObject pontaTracker;

	public GameObject[] objsToHideOnViewMode;

	// Use this for initialization
	void Start () {

		string currentProcedure = PlayerPrefs.GetString("currentProcedure");
		if (currentProcedure == "INF") {
			gameObject.transform.localPosition = new Vector3(-0.038f, -13.926f, 0);
			needleObj.transform.localScale = new Vector3(0.3771928f, 0.88f, 0.3771927f);
			controlBtns[0].transform.localPosition = new Vector3(0, -7.26f, 0);
			controlBtns[1].transform.localPosition = new Vector3(0, -4.56f, 0);		
		} 
		else if(currentProcedure == "VIEW") {
			needleObj.SetActive(false);
			gameObject.SetActive(false);
			
			for(int i = 0; i 	<= objsToHideOnViewMode.Length-1; i++){
				objsToHideOnViewMode[i].SetActive(false);			
			}
		}
	}
	
	void OnTriggerEnter(Collider col){		
		if (!seringa.gameOver) {
			if (col.tag == "TecidoMole") {
				seringa.seryngeheadIsTouching = true;
				seringa.ShowSeryngeButtons(true);
			}
			if (col.tag == "Alvo"){				
				aimButton.SendMessage ("IsInTarget", true);
			}
			if (col.tag == "Veia"){
				aimButton.SendMessage ("IsInVein", true);
			}
			if (col.tag == "Osso"){
				seringa.seryngeheadIsTouchingBone = true;
				// eixo.y + pontaRef.y equals SeryngeAR2's current localY, so the needle cannot be
				// pushed deeper than this point.
				seringa.minYAgulha = seringa.eixo.transform.localPosition.y + seringa.pontaRef.transform.localPosition.y;
				Handheld.Vibrate();
			}
			
		}
		
	}

	/// <summary>
	/// Repeated on each physics step while touching bone, so the floor keeps following the current
	/// depth.
	/// </summary>
	void OnTriggerStay(Collider col){		
		if (!seringa.gameOver) {
			if (col.tag == "Osso") {
				seringa.seryngeheadIsTouchingBone = true;
				seringa.minYAgulha = seringa.eixo.transform.localPosition.y + seringa.pontaRef.transform.localPosition.y;
			}			
		}
		
	}
	
	void OnTriggerExit(Collider col){
		if (!seringa.gameOver) {
			if (col.tag == "TecidoMole") {
				seringa.ShowSeryngeButtons(false);
			}
			if (col.tag == "Alvo"){
				aimButton.SendMessage ("IsInTarget", false);
			}
			if (col.tag == "Veia"){
				aimButton.SendMessage ("IsInVein", false);
			}
			if (col.tag == "Osso"){
				seringa.seryngeheadIsTouchingBone = false;
				// Back to the default floor once bone contact ends.
				seringa.minYAgulha = -10f;
			}
		}		
	}

}
