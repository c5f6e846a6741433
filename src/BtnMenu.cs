/*
 * A clickable 3D menu button. Pressing it tints its text, background and optional icon to the hit
 * colors, and releasing it or moving the pointer off restores the initial colors. A release over
 * the same button picks a MenuCam action from the `id` string. Some actions run as coroutines
 * started on this component, and others load scene 1 directly. An optional hint object is shown
 * while the pointer hovers over the button and hidden when it leaves.
 */
using UnityEngine;
using System;

[Serializable]
public class BtnMenu : MonoBehaviour
{
	/// <summary>
	/// Compared against fixed, case-sensitive literals in OnMouseUpAsButton. An id that matches
	/// nothing only restores the colors.
	/// </summary>
	public String id = String.Empty;
	public MenuCam menu;
	public SpriteText txt;
	public GameObject icon;
	public Color initialColorTxt;
	public Color initialColorBG;
	public Color hitColorTxt;
	public Color hitColorBG;
	/// <summary>
	/// When true, Start replaces the inspector values of initialColorTxt and initialColorBG with
	/// the current text and material colors. When false, the inspector values are used as the
	/// restore colors.
	/// </summary>
	public bool getInitialColor = true;
	/// <summary>
	/// When true, hinObj must be assigned, because OnMouseEnter and OnMouseExit toggle it without a
	/// null check.
	/// </summary>
	public bool showHint;
	public GameObject hinObj;
	
	// Use this for initialization
	public void Start ()
	{
		if (getInitialColor)
		{
			if (txt)
			initialColorTxt = txt.color;
			
			// Uses this object's own renderer without a check, so the button needs a Renderer.
			// Reading material gives this object its own material instance.
			initialColorBG = renderer.material.color;
		}
	}
	
	public void OnMouseDown ()
	{  // raised on mouse down event, start effect of command
		if (txt) 
			txt.SetColor (hitColorTxt);
		
		renderer.material.color = hitColorBG;
		
		// The icon is tinted with the text colors, not the background colors, on both press and
		// release.
		if (icon)
			icon.renderer.material.color = hitColorTxt;
		
	} // end of OnMouseDown
	
	/// <summary>
	/// Unity calls this only when the mouse is released over the same collider it was pressed on. A
	/// press dragged off is undone by OnMouseExit instead.
	/// </summary>
	public void OnMouseUpAsButton ()
	{	
		if (txt)
			txt.SetColor(initialColorTxt);
		
		renderer.material.color = initialColorBG;
		
		if (icon)
		icon.renderer.material.color = initialColorTxt;
		
		if (id == "entrar")
		{
			// Coroutines run on this button's MonoBehaviour, so they stop if this GameObject is
			// deactivated or destroyed.
			StartCoroutine (menu.Entrar ());	
		} 	
		
		else if (id == "inscrever")
		{	
			StartCoroutine (menu.Inscrever ());
		} 
		
		else if (id == "naotemconta")
		{
			menu.ShowInscrever ();
			
		}
		
		else if (id == "dir")
		{
			menu.LadoDireito ();
			
		}
		
		else if (id == "esq")
		{
			menu.LadoEsquerdo ();
				
		}
		
		else if (id == "recomecar")
		{
			// "recomecar" and "sair" both load the scene at build index 1.
			Application.LoadLevel (1);
			
		}
		
		else if (id == "polegar")
		{
			// "polegar", "indicador", "next" and "prev" only get the color restore above and
			// trigger no menu action.
			return;
			
		}
		
		else if (id == "indicador")
		{
			return;
		}
		
		else if (id == "next")
		{
			return;
		}
		
		
		else if (id == "enviarEsqueci")
		{
			StartCoroutine (menu.EnviarEsqueci ());
				
		}
		
		else if (id == "cancelEsqueci")
		{
			menu.CancelEsqueci ();
				
		}
		
		else if (id == "salvarEditar")
		{
			menu.SalvarEditar ();
				
		}
		
		else if (id == "cancelarEditar")
		{
			menu.CancelarEditar ();
				
		}
		
		else if (id == "editPerfil")
		{
			menu.ShowEditPerfilPanel ();
				
		}
		
		else if (id == "sairSim")
		{
			// Disabling the collider first stops this button from receiving more mouse events
			// while menu.Deslogar runs.
			collider.enabled = false;
			menu.Deslogar ();
				
		}
		
		else if (id == "sairNao")
		{
			menu.HideDeslogarPanel ();
				
		}
		
		else if (id == "restartSyringe")
		{
			menu.RestartSyringe ();
				
		}
		
		else if (id == "comecar")
		{
			menu.StartNewGame ();
				
		}
		
		else if (id == "help")
		{
			menu.ShowHelp ();
				
		}
		
		else if (id == "ajudaOK")
		{
			menu.HideHelp ();
				
		}
		
		else if (id == "prev")
		{
			return;
		}	
	
		else if (id == "sair")
		{
			Application.LoadLevel (1);
		} 

		else if (id == "tutorial")
		{
			menu.StartTutorial ();
		} 
		
		else if (id == "tutorialOK")
		{
			menu.NextTutorialStep ();
			// Hides the parent object after the tutorial step advances, which also hides this
			// button.
			transform.parent.transform.gameObject.SetActive (false);
		} 
		
	}//end OnMouseUpAsButton
	
	
	public void OnMouseExit ()
	{
		if (txt)
			txt.SetColor(initialColorTxt);
		
		renderer.material.color = initialColorBG;
		
		if (icon)
		icon.renderer.material.color = initialColorTxt;
		
		// Restoring the colors here as well means a press dragged off the button does not leave
		// the hit colors showing.
		if (showHint)
		hinObj.SetActive (false);
	}
	
	public void OnMouseEnter ()
	{
		if (showHint)
		hinObj.SetActive (true);
	}
	
}
