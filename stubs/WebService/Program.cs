// Plain stand-in of the game's web service: starts it (default http://127.0.0.1:5080, or --urls on 127.0.0.1).
WebService.ServicoWeb.Criar(args).Run();
