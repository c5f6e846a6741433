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
	}
}
