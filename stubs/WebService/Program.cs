// Plain stand-in of the game's web service: starts it (default http://127.0.0.1:5080, or --urls on 127.0.0.1).
namespace WebService
{
	static class Program
	{
		static void Main(string[] args)
		{
			ServicoWeb.Criar(args).Run();
		}
	}
}
