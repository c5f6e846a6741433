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
			jogo.Open(scene);
			TextReader input = file != null ? new StreamReader(file) : Console.In;
			string line;
			while ((line = input.ReadLine()) != null)
				jogo.Execute(line);
			return 0;
		}
	}
}
