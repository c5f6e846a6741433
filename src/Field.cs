/*
 * Wraps a UITextField with a placeholder SpriteText. Press shows the placeholder only while the
 * field is empty, uppercases the text when isUpper is set, and resets the text color. SetText
 * fills the field and then runs Press. EmptyWarning turns the placeholder red.
 */
using UnityEngine;
using System;

[Serializable]
public class Field : MonoBehaviour
{
	public UITextField textField;
	public SpriteText initialTextObj;
	
	private Color initialColor;
	public Color initialColorText;

	public bool isUpper;

	// Use this for initialization
	public void Start ()
	{
		// Start must run before Press or SetText is called; otherwise initialColor is still the
		// default transparent black.
		initialColor = textField.spriteText.color;		
		
		initialColorText = initialTextObj.color;
	}
	
	public void Press ()
	{
		if (textField.text != string.Empty)
		{
			initialTextObj.gameObject.SetActive (false);
			
			if (isUpper)
			{
				// Uppercases both the stored value and the displayed text so the two stay the
				// same.
				textField.text = textField.text.ToUpper ();
				textField.spriteText.text = textField.spriteText.text.ToUpper ();

				textField.spriteText.SetColor (initialColor);	
			}
				
			else
			textField.spriteText.SetColor (initialColor);
		}
		
		else
		{
			initialTextObj.gameObject.SetActive (true);
			// Restoring the saved color here undoes any red set earlier by EmptyWarning.
			initialTextObj.SetColor (initialColorText);
		}
		
	}
	
	public void SetText (string str)
	{
		textField.text = str;
		textField.spriteText.text = str;
		textField.spriteText.SetColor (initialColor);
		
		Press ();

	}
	
	public void EmptyWarning ()
	{
		// A darker red: 180/255 ≈ 0.706 for red, with green and blue at 0 and alpha at 1.
		Color redColor = new Color (180 / 255F, 0, 0, 1);
		
		initialTextObj.SetColor (redColor);		
	}

}
