// Plain stand-in of the game's web service (see WEBSERVICE.md): every endpoint the scripts call,
// answered from the accounts, classes and reports held in memory, seeded from dados.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace WebService
{
	/// <summary>
	/// Answers the game's form POSTs, and the class-image GETs, from one in-memory Armazem seeded
	/// from dados.json. Sign-ups, profile edits, class joins and reports change only that in-memory
	/// copy, and nothing writes it back to the file. Criar, or a direct call to Carregar, replaces
	/// the copy, so each test starts from the seeded data. Every handler reads or changes Dados
	/// while holding Trava.
	/// </summary>
	public static class ServicoWeb
	{
		public const string EnderecoPadrao = "http://127.0.0.1:5080";
		const string Professor = "/dentalsimulator/professor/webservice/";

		/// <summary>The in-memory store; Criar reloads it from dados.json. Lock Trava around any use.</summary>
		public static Armazem Dados { get; set; } = new Armazem();
		public static readonly object Trava = new object();

		// A blank 1x1 white PNG, the placeholder for every class image.
		static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");

		// Messages by the "lang" field: 0 pt, 1 en, 2 es, 3 sr. None holds # @ % or a comma.
		static readonly Dictionary<string, string[]> Mensagens = new Dictionary<string, string[]>
		{
			["login"] = new[] { "E-mail ou senha incorretos", "Wrong e-mail or password", "E-mail o contraseña incorrectos", "Pogrešan e-mail ili lozinka" },
			["turma"] = new[] { "Turma inexistente", "Class not found", "Clase inexistente", "Grupa ne postoji" },
			["emailExiste"] = new[] { "E-mail já cadastrado", "E-mail already registered", "E-mail ya registrado", "E-mail je već registrovan" },
			["faltam"] = new[] { "Dados incompletos", "Missing fields", "Faltan datos", "Nedostaju podaci" },
			["enviada"] = new[] { "Enviamos sua senha para seu e-mail", "Your password was sent to your e-mail", "Enviamos su contraseña a su e-mail", "Lozinka je poslata na vaš e-mail" },
			["emailDesconhecido"] = new[] { "E-mail não encontrado", "E-mail not found", "E-mail no encontrado", "E-mail nije pronađen" },
			["conta"] = new[] { "Conta não encontrada", "Account not found", "Cuenta no encontrada", "Nalog nije pronađen" },
			["jaMembro"] = new[] { "Você já está nesta turma", "You are already in this class", "Ya está en esta clase", "Već ste u ovoj grupi" },
		};

		/// <summary>Builds the stand-in (not started), all endpoints mapped, with Dados freshly seeded.</summary>
		public static WebApplication Criar(string[] args)
		{
			var builder = WebApplication.CreateBuilder(args);
			builder.Configuration["AllowedHosts"] = "*";
			builder.WebHost.UseUrls(Enderecos(builder.Configuration["urls"]));
			builder.WebHost.ConfigureKestrel(k => k.AllowHostHeaderOverride = true);
			builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
			lock (Trava) Dados = Carregar();
			var app = builder.Build();

			Responder(app, Professor + "checkLogin.php", CheckLogin);
			Responder(app, Professor + "insertUser.php", InsertUser);
			Responder(app, Professor + "esqueciMinhaSenha.php", f =>
				Dados.ContaPorEmail(f["email"]) != null ? "2#" + Msg(f, "enviada") : "1#" + Msg(f, "emailDesconhecido"));
			Responder(app, Professor + "checkTrial_v14.php", f => Registrar(Dados.Compras, "checkTrial_v14", f));
			Responder(app, Professor + "getTurmas.php", f => Dados.ContaPorEmail(f["email"]) is Conta c ? ListaTurmas(c) : "");
			Responder(app, Professor + "addClass.php", AddClass);
			Responder(app, Professor + "sendUserAction.php", f => Registrar(Dados.Acoes, "sendUserAction", f));
			Responder(app, Professor + "sendUserPlay.php", f => Registrar(Dados.Jogadas, "sendUserPlay", f));
			Responder(app, "/gamescamp/odonto/sendUserSession.php", f => Registrar(Dados.Sessoes, "sendUserSession", f));
			Responder(app, "/odonto/sendUserPlay.php", f => Registrar(Dados.Jogadas, "odonto/sendUserPlay", f));
			Responder(app, "/odonto/sendUserAction.php", f => Registrar(Dados.Acoes, "odonto/sendUserAction", f));
			Responder(app, "/odonto/sendUserSession.php", f => Registrar(Dados.Sessoes, "odonto/sendUserSession", f));
			Responder(app, "/odonto/checkLogin_v05.php", CheckLoginAntigo);
			Responder(app, "/odonto/insertUser.php", InsertUserAntigo);
			Responder(app, "/odonto/esqueciMinhaSenha.php", f => Dados.ContaPorEmail(f["email"]) != null ? "OK" : "ERRO1");
			Responder(app, "/odonto/getPerfilInfo.php", f => Dados.ContaPorEmail(f["email"]) is Conta c
				? Junta(c.Nome, c.Senha, TurmaAntiga(c)?.Codigo ?? "") : "##");
			Responder(app, "/odonto/setPerfilInfo.php", SetPerfilInfo);

			app.MapGet("/dentalsimulator/professor/turmas/{arquivo}", (string arquivo) =>
			{
				bool existe;
				lock (Trava) existe = arquivo != "" && Dados.Turmas.Any(t => t.Imagem == arquivo);
				return existe ? Results.Bytes(Png, "image/png") : Results.NotFound();
			});
			app.MapFallback("{*rota}", (HttpContext ctx) =>
			{
				Console.WriteLine("no endpoint: " + ctx.Request.Method + " " + ctx.Request.Path);
				return Results.NotFound();
			});
			return app;
		}

		/// <summary>Only 127.0.0.1: the given --urls are checked, the default used when there are none.</summary>
		static string[] Enderecos(string urls)
		{
			if (string.IsNullOrWhiteSpace(urls)) return new[] { EnderecoPadrao };
			var lista = urls.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
			foreach (var u in lista)
				if (!Uri.TryCreate(u, UriKind.Absolute, out var uri) || uri.Host != "127.0.0.1")
					throw new ArgumentException("The web service stand-in listens on 127.0.0.1 only, not " + u);
			return lista;
		}

		/// <summary>The store as seeded from dados.json.</summary>
		public static Armazem Carregar()
		{
			var caminho = Path.Combine(AppContext.BaseDirectory, "dados.json");
			if (!File.Exists(caminho)) caminho = Path.Combine(Path.GetDirectoryName(typeof(ServicoWeb).Assembly.Location), "dados.json");
			var opcoes = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
			return JsonSerializer.Deserialize<Armazem>(File.ReadAllText(caminho), opcoes);
		}

		/// <summary>Maps a form POST: fields read as strings ("" when missing), reply 200 text/plain UTF-8 without BOM.</summary>
		static void Responder(WebApplication app, string rota, Func<Campos, string> resposta)
		{
			app.MapPost(rota, async (HttpContext ctx) =>
			{
				var form = ctx.Request.HasFormContentType ? await ctx.Request.ReadFormAsync() : FormCollection.Empty;
				string texto;
				lock (Trava) texto = resposta(new Campos(form));
				return Results.Text(texto, "text/plain", new UTF8Encoding(false));
			});
		}

		/// <summary>The form fields in the order sent; a missing field reads "".</summary>
		sealed class Campos
		{
			readonly IFormCollection form;
			public Campos(IFormCollection form) { this.form = form; }
			public string this[string nome] { get { return form[nome].ToString(); } }
			public Dictionary<string, string> Todos() { return form.ToDictionary(kv => kv.Key, kv => kv.Value.ToString()); }
		}

		static string Msg(Campos f, string chave) { return Mensagens[chave][int.TryParse(f["lang"], out int l) && l >= 0 && l <= 3 ? l : 0]; }

		/// <summary>A value as it may stand in a reply: no # @ % , or line breaks.</summary>
		static string Limpo(string valor) { return new string((valor ?? "").Where(c => "#@%,\r\n".IndexOf(c) < 0).ToArray()); }

		static string Junta(params object[] partes) { return string.Join("#", partes.Select(p => Limpo(p?.ToString()))); }

		/// <summary>CLASSES: "professor%id%%%%@" first for a professor, then "nome%turmaid%code%imgfile%profs%procs@" per class.</summary>
		static string ListaTurmas(Conta conta)
		{
			var sb = new StringBuilder();
			if (conta.Tipo == "professor") sb.Append("professor%" + conta.Id + "%%%%@");
			foreach (var t in Dados.TurmasDe(conta))
			{
				var procs = t.Procedimentos.Split(',', StringSplitOptions.TrimEntries).Where(p => p == "0" || p == "1" || p == "2");
				sb.Append(string.Join("%", Limpo(t.Nome), Limpo(t.Turmaid), Limpo(t.Codigo), Limpo(t.Imagem),
					string.Join(",", t.Professores.Select(Limpo)), string.Join(",", procs))).Append('@');
			}
			return sb.ToString();
		}

		/// <summary>Keeps a report with every field as received and prints it on one line.</summary>
		static string Registrar(List<Registro> lista, string nome, Campos f)
		{
			var registro = new Registro { Rota = nome, Campos = f.Todos() };
			lista.Add(registro);
			Console.WriteLine(nome + string.Concat(registro.Campos.Select(kv => " " + kv.Key + "=" + kv.Value.ReplaceLineEndings(" "))));
			return "OK";
		}

		static string CheckLogin(Campos f)
		{
			var conta = Dados.ContaPorEmail(f["email"]);
			if (conta == null || conta.Senha != f["senha"].Trim()) return "2#" + Msg(f, "login");
			Dados.UltimaSessao++;
			return Junta(Dados.UltimaSessao, conta.Id, conta.Nome, conta.Senha, conta.Tipo) + "#" + ListaTurmas(conta);
		}

		static string InsertUser(Campos f)
		{
			string nome = f["nome"].Trim(), email = f["email"].Trim(), senha = f["senha"].Trim(), codigo = f["turma"].Trim();
			if (nome == "" || email == "" || senha == "") return "3#" + Msg(f, "faltam");
			var turma = Dados.TurmaPorCodigo(codigo);
			if (codigo != "" && turma == null) return "1#" + Msg(f, "turma");
			if (Dados.ContaPorEmail(email) != null) return "2#" + Msg(f, "emailExiste");
			var conta = Dados.NovaConta(nome, email, senha, f["universidade"].Trim(), turma);
			Console.WriteLine("insertUser id=" + conta.Id + " email=" + email + " nome=" + nome + " turma=" + turma?.Codigo);
			return "OK";
		}

		static string AddClass(Campos f)
		{
			var turma = Dados.TurmaPorCodigo(f["turma"]);
			if (turma == null) return "1#" + Msg(f, "turma");
			var conta = Dados.ContaPorEmail(f["email"]);
			if (conta == null) return "2#" + Msg(f, "conta");
			if (Dados.TurmasDe(conta).Contains(turma)) return "3#" + Msg(f, "jaMembro");
			conta.Turmas.Add(turma.Turmaid);
			Console.WriteLine("addClass email=" + conta.Email + " turma=" + turma.Codigo);
			return "OK";
		}

		// The older endpoints (host dental-sim, /odonto/...) know one class per account: the first one it joined.
		static Turma TurmaAntiga(Conta conta) { return conta.Turmas.Select(Dados.TurmaPorId).FirstOrDefault(t => t != null); }

		static string CheckLoginAntigo(Campos f)
		{
			var conta = Dados.ContaPorEmail(f["email"]);
			if (conta == null || conta.Senha != f["senha"].Trim()) return "ERRO";
			conta.LoginsAntigos++;
			return Junta(conta.LoginsAntigos, conta.Id, TurmaAntiga(conta)?.Turmaid ?? "0");
		}

		static string InsertUserAntigo(Campos f)
		{
			string nome = f["nome"].Trim(), email = f["email"].Trim(), senha = f["senha"].Trim(), codigo = f["turma"].Trim();
			if (nome == "" || email == "" || senha == "") return "ERRO1";
			if (Dados.ContaPorEmail(email) != null) return "ERRO2";
			var turma = Dados.TurmaPorCodigo(codigo);
			if (codigo != "" && turma == null) return "ERRO3";
			var conta = Dados.NovaConta(nome, email, senha, "", turma);
			conta.LoginsAntigos = 1;
			Console.WriteLine("odonto/insertUser id=" + conta.Id + " email=" + email + " nome=" + nome + " turma=" + turma?.Codigo);
			return Junta(1, conta.Id, turma?.Turmaid ?? "0");
		}

		static string SetPerfilInfo(Campos f)
		{
			string codigo = f["turma"].Trim();
			var turma = Dados.TurmaPorCodigo(codigo);
			if (codigo != "" && turma == null) return "ERRO1";
			var conta = Dados.ContaPorEmail(f["email"]);
			if (conta == null) return "ERRO";
			if (f["nome"].Trim() != "") conta.Nome = f["nome"].Trim();
			if (f["senha"].Trim() != "") conta.Senha = f["senha"].Trim();
			conta.Turmas.Remove(turma?.Turmaid);
			if (turma == null) conta.Turmas.Clear();
			else conta.Turmas.Insert(0, turma.Turmaid);
			return "OK";
		}
	}
}
