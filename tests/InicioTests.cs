using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class InicioTests
	{
		// J1: the splash sets the language and clears the session, then the menu scene boots.
		[Fact]
		public void SplashCarregaOMenuNaLinguaDoSistema()
		{
			using (var s = new Sessao(0, "es_ES.UTF-8"))
			{
				Assert.Equal(1, Application.loadedLevel);
				Assert.Equal(2, PlayerPrefs.GetInt("lang"));
				Assert.Equal("", PlayerPrefs.GetString("currentUser"));
				Assert.Equal("0", PlayerPrefs.GetString("turmaid"));
				Assert.Equal("True", s.Run("print MenuFunctions.pnlMainMenu"));
			}
			using (var s = new Sessao(0, "pt_BR.UTF-8"))
				Assert.Equal(0, PlayerPrefs.GetInt("lang"));
			using (var s = new Sessao(0, "sr_RS.UTF-8"))
				Assert.Equal(3, PlayerPrefs.GetInt("lang"));
		}

		// After a restart the Manager reads the saved trial counts, and a reload of scene 1 keeps it, one only.
		[Fact]
		public void ManagerSobreviveARecargaELeAsTentativas()
		{
			using (var s = new Sessao(0))
			{
				PlayerPrefs.SetInt("nTriesINF", 1);
				PlayerPrefs.SetInt("nTriesNAI", 2);
				s.Reiniciar();
				Application.LoadLevel(1);
				Engine.RunFrames(3);
				var managers = GameObject.FindGameObjectsWithTag("Manager");
				Assert.Single(managers);
				var m = managers[0].GetComponent<Manager>();
				Assert.Equal(new[] { 0, 1, 2 }, m.trialInfo);
				Assert.Same(m, s.Get<MenuFunctions>().manager);
			}
		}
	}
}
