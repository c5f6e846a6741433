/*
 * Clicking this object's collider asks the tagged Mouth component, looked up once at Start, to
 * show its aspiration info.
 */
using UnityEngine;

[System.Serializable]
public class AspirationInfoTrigger : MonoBehaviour {
	public Mouth PacienteVirtual;

	void Start() {
		PacienteVirtual = (Mouth)GameObject.FindGameObjectWithTag ("PacienteVirtual").GetComponent("Mouth");
	}

	void OnMouseDown() {
		PacienteVirtual.ShowAspiracaoInfo (true);
	}

	void ShowAspiracaoInfo () {
		PacienteVirtual.ShowAspiracaoInfo (true);
	}
}
