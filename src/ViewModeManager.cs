/*
 * While the Mouth's view mode has started, selecting a pin shows its text in a study panel, and
 * each frame a line is drawn from that pin to a fixed world point.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ViewModeManager : MonoBehaviour {
	public Camera orthoCam;
	public Mouth pacienteVirtual;

	public Text studyTxt;
	public RectTransform studyPanel;
	public Pin selectedPin;

	public LineRenderer lineStudy;

	public Vector3 pinOffset;

	// Use this for initialization
	void Start () {

	}
	
	public void SetSelectedPin(Pin pin, string str){
		// Outside view mode both selecting and clearing are ignored, so panel and line stay as
		// they were.
		if (pacienteVirtual.startedViewMode) {
			selectedPin = pin;

			studyTxt.text = str;

			studyPanel.gameObject.SetActive (true);
			lineStudy.gameObject.SetActive (true);
		}
	}

	// Update is called once per frame
	void Update () {
		if(selectedPin){
			float heightFactor = ((float)Screen.height/Screen.width);
			// The pivot goes to main-camera viewport space and back to world space through the
			// orthographic camera, so the line start tracks the pin as seen on screen.
			Vector3 posPinPanel = Camera.main.WorldToViewportPoint(selectedPin.pivot.position);
			Vector3 posStudyPanel = Camera.main.ScreenToViewportPoint(studyPanel.anchoredPosition);

			lineStudy.SetPosition(0, orthoCam.ViewportToWorldPoint(posPinPanel));
			lineStudy.SetPosition(1, new Vector3(2000,-5.526f, 68));
		}
	}

	public void UnselectPin(){
		if (pacienteVirtual.startedViewMode) {
			selectedPin = null;

			studyTxt.text = string.Empty;
			
			studyPanel.gameObject.SetActive (false);
			lineStudy.gameObject.SetActive (false);
		}
	}
}
