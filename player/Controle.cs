// What a scene file's persistent calls hold on a control object (a button's click, a list item's click, a slider's
// pointer down and up, an EZ GUI field's press, an animation's events): the component, the public method and the
// fixed argument that its event runs. The player's `call` presses only such a control while it is on screen.
using UnityEngine;

namespace Player
{
	public class Controle : Component
	{
		// One entry a call; the arrays are cloned and remapped with the object, so a clone's control calls the clone.
		public Component[] alvos = new Component[0];
		public string[] metodos = new string[0];
		public string[] argumentos = new string[0];

		public void Adiciona(Component alvo, string metodo, string argumento)
		{
			int n = alvos.Length;
			System.Array.Resize(ref alvos, n + 1);
			System.Array.Resize(ref metodos, n + 1);
			System.Array.Resize(ref argumentos, n + 1);
			alvos[n] = alvo;
			metodos[n] = metodo;
			argumentos[n] = argumento;
		}
	}

	// What a text field's end-of-edit event records: the player's `set` of the field's text runs it, as that event would.
	public class Edicao : Component
	{
		public Component alvo;
		public string metodo;
		public string argumento;
	}

	public static partial class Scenes
	{
		/// <summary>Records on the control object that its event runs that public method of that component, with
		/// that fixed argument (none where null), as a scene file's persistent call does.</summary>
		public static T Chama<T>(T controle, Component alvo, string metodo, object argumento = null) where T : Component
		{
			var c = controle.GetComponent<Controle>() ?? controle.gameObject.AddComponent<Controle>();
			c.Adiciona(alvo, metodo, argumento == null ? null : System.Convert.ToString(argumento, System.Globalization.CultureInfo.InvariantCulture));
			return controle;
		}

		/// <summary>Records the method (and fixed argument) that the text field's end-of-edit event runs.</summary>
		public static T AoEditar<T>(T campo, Component alvo, string metodo, object argumento = null) where T : Component
		{
			var e = campo.gameObject.AddComponent<Edicao>();
			e.alvo = alvo;
			e.metodo = metodo;
			e.argumento = System.Convert.ToString(argumento, System.Globalization.CultureInfo.InvariantCulture);
			return campo;
		}
	}
}
