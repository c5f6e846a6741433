/*
 * A serializable data holder with no methods: an int id, several strings, a string array, a Sprite
 * and a GameObject reference.
 */
using UnityEngine;
using System;

[Serializable]
public class Turmas
{
	public GameObject instanceObj;
	public int id;
	public string turmaid;
	public string nome;
	public string code;
	public string arquivoImagem;
	public Sprite sprite;
	public string[] professores;
	public string procedimentos;

	
}
