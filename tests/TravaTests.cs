using System;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
	// The procedure lock against the player: a user presses only what is on screen, enters only what a user enters,
	// and starts only where the built game starts.
	public class TravaTests
	{
		[Fact]
		public void OJogadorRecusaOQueUmUsuarioNaoAlcanca()
		{
			using (var s = new Sessao(0))
			{
				var mf = s.Get<MenuFunctions>();
				string antes = s.Run("prefs");
				string recusas = s.Run("wait 0.5\ncall MenuFunctions.StartBtn\n" +
					// a procedure's menu straight from the main menu, About off the main menu, the store's callbacks, a hidden control
					"call MenuFunctions.ShowMenu 3\ncall MenuFunctions.ShowAboutPanel\ncall MenuFunctions.BuyNAI true\ncall MenuFunctions.SendPurchase NAI\ncall MenuFunctions.BtnTutorialOK\ncall MenuFunctions.TryForFreeYes\n" +
					// game fields, a value of the wrong kind, a non-public static
					"set MenuFunctions.currentIAPprocedure 0\nset Mouth.currentProcedure NAI\nset MenuFunctions.loginPanel x\nset PlayerPrefs.path /tmp/outro");
				Assert.Equal(6, recusas.Split("player: no control on screen calls").Length - 1);
				Assert.Equal(4, recusas.Split("is not something a user enters or a device moves").Length - 1);
				Assert.Equal(2, mf.currentMenu);
				Assert.Equal("", mf.pacienteVirtual.currentProcedure);
				Assert.False(mf.isTrial);
				Assert.Equal(antes, s.Run("prefs"));
				Assert.Throws<ArgumentException>(() => s.jogo.Open(2));
				Assert.Equal(1, Application.loadedLevel);
			}
		}
	}
}
