/*
 * Builds a Sessao from 0 and a system locale string, then checks that scene 1 ends up loaded, that
 * the user and class prefs are reset and that "lang" follows the locale.
 */
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class InicioTests
	{
		// The splash sets the language and clears the session, then the menu scene boots.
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
			// Each locale gives its own "lang" value: pt_BR gives 0, es_ES gives 2 and sr_RS gives
			// 3.
			using (var s = new Sessao(0, "pt_BR.UTF-8"))
				Assert.Equal(0, PlayerPrefs.GetInt("lang"));
			using (var s = new Sessao(0, "sr_RS.UTF-8"))
				Assert.Equal(3, PlayerPrefs.GetInt("lang"));
		}
	}
}
