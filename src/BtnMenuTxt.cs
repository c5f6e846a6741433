/*
 * A text-only menu button. It tints its SpriteText to hitColorTxt on press and restores the saved
 * color on release or exit. A release over the button with id "esqueceu" or "deslogar" opens the
 * matching MenuCam panel.
 */
using UnityEngine;
using System;

[Serializable]
public class BtnMenuTxt : MonoBehaviour
{
	public String id = String.Empty;
	public MenuCam menu;
	public SpriteText txt;
	public MenuFunctions menuFunctions;
	
	/// <summary>
	/// Always captured from txt in Start. It keeps its default value when txt is unset, but every
	/// use is also guarded by txt.
	/// </summary>
	private Color initialColorTxt;
	public Color hitColorTxt;
	
	// Use this for initialization
	public void Start ()
	{
		if (txt)
		initialColorTxt = txt.color;
	}
	
	public void OnMouseDown ()
	{
		if (txt)
		txt.SetColor (hitColorTxt);
	}
	
	public void OnMouseUpAsButton ()
	{
		if (txt)
		txt.SetColor(initialColorTxt);
		
		if (id == "esqueceu")
		{
			menu.ShowEsqueceuPanel ();
	
		} 
		
		else if (id == "deslogar")
		{
			menu.ShowDeslogarPanel ();
			
		} 
		
		
	}
	
	public void OnMouseExit ()
	{
		if (txt)
		txt.SetColor(initialColorTxt);
	}
}
