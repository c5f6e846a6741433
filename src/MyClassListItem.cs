/*
 * Holds one class entry's identifiers and UI texts; its button click forwards them, with the
 * title, to MenuFunctionsUniversity.SelectClass.
 */
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class MyClassListItem : MonoBehaviour {
	public MenuFunctionsUniversity menuFunctionsUniversity;

	public string turmaid = "";
	public int id = 0;
	public string code = "";

	public Image img;
	public Text title;
	public Text professors;
	public Text moreInfo;

	// Use this for initialization
	void Start () {

	}

	public void Update(){
		
	}

	public void ButtonClick(){
		// Passes the title as currently displayed rather than a stored field.
		menuFunctionsUniversity.SelectClass(this.turmaid, this.id, title.text, this.code);
	}
}
