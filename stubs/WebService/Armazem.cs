// Plain stand-in of the game's web service: the data it keeps in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace WebService
{
	/// <summary>An account. Tipo is "professor" or "aluno"; Turmas holds the turmaid of each class joined.</summary>
	public class Conta
	{
		public int Id { get; set; }
		public string Email { get; set; } = "";
		public string Nome { get; set; } = "";
		public string Senha { get; set; } = "";
		public string Tipo { get; set; } = "aluno";
		public string Universidade { get; set; } = "";
		public List<string> Turmas { get; set; } = new List<string>();
		/// <summary>Logins through the older checkLogin_v05 (and insertUser) endpoints: 1 marks the first.</summary>
		public int LoginsAntigos { get; set; }
	}

	/// <summary>A class. Codigo is upper case; Imagem is "" or a file name; Procedimentos is "" or "0,1"-like (0..2).</summary>
	public class Turma
	{
		public string Turmaid { get; set; } = "";
		public string Codigo { get; set; } = "";
		public string Nome { get; set; } = "";
		public string Imagem { get; set; } = "";
		public List<string> Professores { get; set; } = new List<string>();
		public string Procedimentos { get; set; } = "";
	}

	/// <summary>A report received (session, action, play or purchase): the path and every form field as sent.</summary>
	public class Registro
	{
		public string Rota { get; set; } = "";
		public DateTime Quando { get; set; } = DateTime.Now;
		public Dictionary<string, string> Campos { get; set; } = new Dictionary<string, string>();

		public string this[string campo] { get { return Campos.TryGetValue(campo, out var v) ? v : ""; } }
	}

	/// <summary>Everything the stand-in holds. Guard changes with lock (ServicoWeb.Trava).</summary>
	public class Armazem
	{
		public List<Conta> Contas { get; set; } = new List<Conta>();
		public List<Turma> Turmas { get; set; } = new List<Turma>();
		public List<Registro> Sessoes { get; set; } = new List<Registro>();
		public List<Registro> Acoes { get; set; } = new List<Registro>();
		public List<Registro> Jogadas { get; set; } = new List<Registro>();
		public List<Registro> Compras { get; set; } = new List<Registro>();
		/// <summary>Last session number handed out by checkLogin.</summary>
		public int UltimaSessao { get; set; }

		public Conta ContaPorEmail(string email)
		{
			return Contas.FirstOrDefault(c => string.Equals(c.Email, email.Trim(), StringComparison.OrdinalIgnoreCase));
		}

		public Turma TurmaPorCodigo(string codigo)
		{
			return Turmas.FirstOrDefault(t => string.Equals(t.Codigo, codigo.Trim(), StringComparison.OrdinalIgnoreCase));
		}

		public Turma TurmaPorId(string turmaid) { return Turmas.FirstOrDefault(t => t.Turmaid == turmaid); }

		/// <summary>The classes an account belongs to: those it joined, then (for a professor) those listing his name.</summary>
		public List<Turma> TurmasDe(Conta conta)
		{
			var lista = conta.Turmas.Select(TurmaPorId).Where(t => t != null).ToList();
			if (conta.Tipo == "professor")
				lista.AddRange(Turmas.Where(t => t.Professores.Contains(conta.Nome) && !lista.Contains(t)));
			return lista;
		}

		public Conta NovaConta(string nome, string email, string senha, string universidade, Turma turma)
		{
			var conta = new Conta { Id = Contas.Count == 0 ? 1 : Contas.Max(c => c.Id) + 1, Nome = nome, Email = email, Senha = senha, Universidade = universidade };
			if (turma != null) conta.Turmas.Add(turma.Turmaid);
			Contas.Add(conta);
			return conta;
		}
	}
}
