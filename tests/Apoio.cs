// Test helpers: each test opens the game through the player's scene definitions, with a fresh PlayerPrefs file.
using System;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class Sessao : IDisposable
	{
		public readonly Jogo jogo;
		public readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));
		readonly StringWriter saida = new StringWriter();
		readonly TextWriter antes = Console.Out;

		/// <summary>The player opened at that scene, with the system language given (LANG) and fresh prefs.</summary>
		public Sessao(int cena = 0, string lang = "en_US.UTF-8", bool servidor = false)
		{
			Environment.SetEnvironmentVariable("LANG", lang);
			if (servidor) Servidor.Ligar(); else Servidor.Desligar();
			Console.SetOut(saida);
			jogo = new Jogo(prefs);
			jogo.Open(cena);
			Engine.RunFrames(3);
		}

		/// <summary>Runs the commands and returns what they printed.</summary>
		public string Run(string comandos)
		{
			int desde = saida.GetStringBuilder().Length;
			jogo.Run(comandos);
			return saida.ToString().Substring(desde).Trim();
		}

		public string Saida { get { return saida.ToString(); } }
		public T Get<T>(string nome = null) where T : Component { return (T)Jogo.Find(typeof(T).Name + (nome != null ? "#" + nome : "")); }
		public object Print(string path) { return Jogo.Resolve(path); }

		/// <summary>A restart of the player on the same prefs file.</summary>
		public void Reiniciar(int cena = 0)
		{
			var j = new Jogo(prefs);
			j.Open(cena);
			Engine.RunFrames(3);
		}

		public void Dispose()
		{
			Console.SetOut(antes);
			File.Delete(prefs);
		}
	}

	/// <summary>The web-service stand-in, hosted once for the tests that need it; http_proxy points WWW at it.</summary>
	public static class Servidor
	{
		static Microsoft.AspNetCore.Builder.WebApplication app;
		static string url;

		/// <summary>Started once; each test gets the seeded data afresh.</summary>
		public static void Ligar()
		{
			if (app == null)
			{
				app = WebService.ServicoWeb.Criar(new[] { "--urls", "http://127.0.0.1:0" });
				app.StartAsync().Wait();
				url = app.Urls.First();
			}
			lock (WebService.ServicoWeb.Trava) WebService.ServicoWeb.Dados = WebService.ServicoWeb.Carregar();
			Environment.SetEnvironmentVariable("http_proxy", url);
		}

		// Nothing listens there: WWW gets no connection.
		public static void Desligar() { Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9"); }
	}
}
