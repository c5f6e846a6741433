// Scene 1: the menus and the 3D simulator. The core objects are made here; each part of the scene
// (menus, accounts, simulation, older account panel, study and view modes) adds its own objects in its own file.
using UnityEngine;

namespace Player
{
	/// <summary>The objects of scene 1 that the parts link to.</summary>
	public class Cena1
	{
		public MenuFunctions menuFunctions;
		public MenuFunctionsUniversity menuFunctionsUniversity;
		public MenuCam menuCam;
		public Mouth mouth;
		public RotateCamera rotateCamera;
		public Camera cam;
		public ViewModeManager viewModeManager;
		public Manager managerPrefab;
	}

	public static partial class Scenes
	{
		static partial void Cena1Menus(Cena1 c);
		static partial void Cena1Contas(Cena1 c);
		static partial void Cena1Simulacao(Cena1 c);
		static partial void Cena1PainelAntigo(Cena1 c);
		static partial void Cena1Estudo(Cena1 c);

		static Cena1 Cena1()
		{
			var c = new Cena1();
			var pivot = Obj("PivotCamera");
			c.rotateCamera = pivot.AddComponent<RotateCamera>();
			c.cam = Add<Camera>("Main Camera", pivot.transform, "MainCamera");
			c.cam.transform.localPosition = new Vector3(0, 0, -10);
			c.cam.fieldOfView = 40;
			c.rotateCamera.cam = c.cam;

			c.menuFunctions = Add<MenuFunctions>("MenuFunctions");
			c.menuFunctionsUniversity = Add<MenuFunctionsUniversity>("MenuFunctionsUniversity");
			c.menuCam = Add<MenuCam>("MenuCam");
			c.mouth = Add<Mouth>("PacienteVirtual", null, "PacienteVirtual");
			c.viewModeManager = Add<ViewModeManager>("ViewModeManager");
			Add<GoogleAnalytics>("GoogleAnalytics");
			c.menuFunctions.cameraBlur = c.cam.gameObject.AddComponent<Blur>();

			c.menuCam.pivotCamera = pivot;
			c.menuCam.cam = c.cam;
			c.mouth.rotateCamera = c.rotateCamera;
			c.mouth.cam = c.cam;

			// The prefab the menu instantiates once: the persistent Manager.
			var manager = Engine.NewPrefab("Manager");
			manager.tag = "Manager";
			c.managerPrefab = manager.AddComponent<Manager>();
			c.managerPrefab.trialInfo = new int[3];
			c.menuFunctions.managerPrefab = manager;

			Cena1Menus(c);
			Cena1Contas(c);
			Cena1Simulacao(c);
			Cena1PainelAntigo(c);
			Cena1Estudo(c);
			return c;
		}
	}
}
