// The scene definitions, registered by build index as the built game's settings list them:
// 0 splash, 1 menu and 3D simulator, 2 AR, 3 VR, 4 the animation variant (a build of its own), 5 the same with its tutorial on. Each makes its objects and
// the links a scene file would hold; the engine stand-in then fills what stays unassigned.
using System;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene(0, Cena0);
			Engine.RegisterScene(1, () => Cena1());
			Engine.RegisterScene(2, () => CenaRA(false));
			Engine.RegisterScene(3, () => CenaRA(true));
			Engine.RegisterScene(4, () => Cena4Objetos(false));
			Engine.RegisterScene(5, () => Cena4Objetos(true));
		}

		// ---- helpers ----
		public static GameObject Obj(string name, Transform parent = null, string tag = null, bool active = true)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			if (tag != null) go.tag = tag;
			go.SetActive(active);
			return go;
		}

		/// <summary>A uGUI element: a GameObject whose transform is a RectTransform.</summary>
		public static RectTransform Ui(string name, Transform parent = null, bool active = true)
		{
			return Add<RectTransform>(name, parent, null, active);
		}

		public static T Add<T>(string name, Transform parent = null, string tag = null, bool active = true) where T : Component
		{
			return Obj(name, parent, tag, active).AddComponent<T>();
		}

		static void Cena0()
		{
			Add<Splash>("Splash");
		}

		static partial void CenaRAObjetos(bool vr);
		static void CenaRA(bool vr) { CenaRAObjetos(vr); }

		static partial void Cena4Objetos(bool tutorial);
	}
}
