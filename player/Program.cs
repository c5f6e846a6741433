// The start: does the host's part that the Unity player would. Usage: player [SCENE] [FILE]
using System;
using System.IO;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int scene = 0;
			string file = null;
			foreach (var a in args)
				if (int.TryParse(a, out int n)) scene = n;
				else file = a;
			var jogo = new Jogo(null);
			try { jogo.Open(scene); }
			catch (ArgumentException e) { Console.WriteLine("player: " + e.Message); return 1; }
			TextReader input = file != null ? new StreamReader(file) : Console.In;
			string line;
			while ((line = input.ReadLine()) != null)
				jogo.Execute(line);
			// As a phone that keeps running would, the requests still in flight are sent (within a few seconds).
			UnityEngine.WWW.WaitInFlight(TimeSpan.FromSeconds(5));
			return 0;
		}
	}
}
