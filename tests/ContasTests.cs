using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using WebService;
using Xunit;

namespace Tests
{
	// Accounts, classes, log-out and telemetry in university mode, against the web-service stand-in.
	public class ContasTests
	{
		static readonly Color Tinto = new Color(1, 0.88f, 0.88f, 1);

		// Scene 1 from the start, switched to university mode.
		static Sessao Universidade(bool servidor = true)
		{
			var s = new Sessao(0, servidor: servidor);
			s.Run("call MenuFunctions.GoToUniversityMode");
			return s;
		}

		// A download a frame: the reply, each class image, then the "Login" action.
		static void Entrar(Sessao s, string email, string senha)
		{
			s.Run($"set MenuFunctions.loginFields[0].text \"{email}\"\nset MenuFunctions.loginFields[1].text \"{senha}\"\ncall MenuFunctions.CheckLoginButtonAction\nframes 4");
		}

		// From the log-in panel: opens the sign-up panel, fills it and sends.
		static void Cadastrar(Sessao s, string email, string senha, string confirma, string turma)
		{
			s.Run("call MenuFunctions.ShowSignupPanel\nset MenuFunctions.signupFields[0].text \"Joao Silva\"\n" +
				$"set MenuFunctions.signupFields[1].text \"{email}\"\nset MenuFunctions.signupFields[2].text \"{senha}\"\nset MenuFunctions.signupFields[3].text \"{confirma}\"\n" +
				$"set MenuFunctions.signupFields[4].text \"{turma}\"\nset MenuFunctions.signupFields[5].text \"Univ X\"\ncall MenuFunctions.SignupButtonAction\nframes 2");
		}

		static Conta NovoAluno(string codigo)
		{
			lock (ServicoWeb.Trava) return ServicoWeb.Dados.NovaConta("Joao Silva", "joao@aluno.example", "abc123", "Univ X", ServicoWeb.Dados.TurmaPorCodigo(codigo));
		}

		static T Ler<T>(Func<Armazem, T> f) { lock (ServicoWeb.Trava) return f(ServicoWeb.Dados); }

		// The reports the stand-in received, once n of them have arrived (a request whose scene was unloaded still lands).
		static List<Registro> Recebidos(Func<Armazem, List<Registro>> lista, int n)
		{
			for (int i = 0; i < 100 && Ler(d => lista(d).Count) < n; i++) Thread.Sleep(50);
			return Ler(d => lista(d).ToList());
		}

		static MyClassListItem[] Itens(Sessao s)
		{
			return s.Get<MenuFunctionsUniversity>().classesScrollList.GetComponentsInChildren<MyClassListItem>(true).OrderBy(i => i.id).ToArray();
		}

		static bool Visivel(Component c) { return c.transform.parent.gameObject.activeSelf; }

		// A sign-up with six filled fields returns to the login panel with e-mail and password filled.
		[Fact]
		public void CadastroVoltaAoLoginComEmailESenha()
		{
			using (var s = Universidade())
			{
				Cadastrar(s, "ana@aluno.example", "abc123", "abc123", "ANEST1");
				var mf = s.Get<MenuFunctions>();
				Assert.True(mf.loginPanel.activeSelf);
				Assert.False(mf.signupPanel.activeSelf);
				Assert.Equal(new[] { "ana@aluno.example", "abc123" }, new[] { mf.loginFields[0].text, mf.loginFields[1].text });
				Assert.Equal("Register successfully done.\nPlease, login", mf.loginError.text);
				var conta = Ler(d => d.ContaPorEmail("ana@aluno.example"));
				Assert.Equal(("Joao Silva", "abc123", "Univ X", "11"), (conta.Nome, conta.Senha, conta.Universidade, conta.Turmas.Single()));
			}
		}

		// insertUser's error codes: 1 tints the class field, 2 the e-mail, any other only shows the message;
		// different passwords and a malformed e-mail are caught before anything is sent.
		[Fact]
		public void CadastroMostraCadaErro()
		{
			using (var s = Universidade())
			{
				var mf = s.Get<MenuFunctions>();
				var casos = new[]
				{
					("ana@aluno.example", "abc123", "abc124", "ANEST1", "passwords are differents", 3),
					("professor@dentalsim.example", "abc123", "abc123", "ANEST1", "E-mail already registered", 1),
					("ana@aluno.example", "abc123", "abc123", "XYZ9", "Class not found", 4),
					("ana@aluno.example", "   ", "   ", "ANEST1", "Missing fields", -1),
				};
				foreach (var (email, senha, confirma, turma, mensagem, tinto) in casos)
				{
					Cadastrar(s, email, senha, confirma, turma);
					Assert.Equal(mensagem, mf.signupError.text);
					Assert.True(Visivel(mf.signupError));
					Assert.True(mf.signupPanel.activeSelf);
					for (int i = 0; i < 6; i++) Assert.Equal(i == tinto, mf.signupFields[i].colors.normalColor == Tinto);
					s.Run("call MenuFunctions.HideSignupPanel");
				}
				Cadastrar(s, "ana@aluno", "abc123", "abc123", "ANEST1");
				Assert.Equal(Tinto, mf.signupFields[1].colors.normalColor);
				Assert.False(Visivel(mf.signupError));
				// Typing clears a field's tint; the class code is upper-cased.
				s.Run("set MenuFunctions.signupFields[1].text ana@aluno.example\nset MenuFunctions.signupFields[4].text anest1");
				Assert.Equal(Color.white, mf.signupFields[1].colors.normalColor);
				Assert.Equal("ANEST1", mf.signupFields[4].text);
				Assert.Single(Ler(d => d.Contas));
			}
		}

		// The new account logs in: the session and user are kept, the logged-in bar and the class list shown.
		[Fact]
		public void LoginGuardaOUsuarioEMostraAsTurmas()
		{
			using (var s = Universidade())
			{
				var conta = NovoAluno("ANEST1");
				Entrar(s, "joao@aluno.example", "abc123");
				var mf = s.Get<MenuFunctions>();
				Assert.Equal("joao@aluno.example", PlayerPrefs.GetString("currentUser"));
				Assert.Equal(conta.Id.ToString(), PlayerPrefs.GetString("userid"));
				Assert.Equal("1", PlayerPrefs.GetString("numSession"));
				Assert.True(mf.pnlLogged.activeSelf);
				Assert.Equal("joao@aluno.example", mf.txtLoggedAs.text);
				Assert.True(mf.pnlMyClasses.activeSelf);
				Assert.Equal(14, mf.currentMenu);
				Assert.Equal("Anestesiologia I", Itens(s).Single().title.text);
			}
		}

		// checkLogin's error reply shows the server's message and stores nothing; empty or malformed fields
		// are tinted and nothing is sent; without the server, "No internet connection".
		[Fact]
		public void LoginMostraErrosETingeCampos()
		{
			using (var s = Universidade())
			{
				var mf = s.Get<MenuFunctions>();
				Entrar(s, "professor@dentalsim.example", "errada");
				Assert.Equal("Wrong e-mail or password", mf.loginError.text);
				Assert.Equal(Color.red, mf.loginError.color);
				Assert.True(Visivel(mf.loginError));
				Assert.False(mf.btnUpdateApp.activeSelf);
				Assert.Equal("", PlayerPrefs.GetString("currentUser"));
				Assert.False(mf.pnlLogged.activeSelf);

				Entrar(s, "professor@dentalsim.example", "");
				Assert.Equal(Tinto, mf.loginFields[1].colors.normalColor);
				Assert.NotEqual(Tinto, mf.loginFields[0].colors.normalColor);
				// Typing into a tinted field clears it (its end-of-edit event).
				s.Run("set MenuFunctions.loginFields[1].text prof123");
				Assert.Equal(Color.white, mf.loginFields[1].colors.normalColor);
				Entrar(s, "professor", "prof123");
				Assert.Equal(Tinto, mf.loginFields[0].colors.normalColor);
				Assert.Equal(0, Ler(d => d.UltimaSessao));
			}
			using (var s = Universidade(servidor: false))
			{
				Entrar(s, "professor@dentalsim.example", "prof123");
				Assert.Equal("No internet connection", s.Get<MenuFunctions>().loginError.text);
				Assert.Equal("", PlayerPrefs.GetString("currentUser"));
			}
		}

		// A known e-mail gets the server's "sent" message in blue, an unknown one its error in red, a malformed one a tint.
		[Fact]
		public void EsqueciASenhaParaEmailConhecidoEDesconhecido()
		{
			using (var s = Universidade())
			{
				var mf = s.Get<MenuFunctions>();
				s.Run("call MenuFunctions.ForgotPassword\nset MenuFunctions.forgotFields[0].text professor@dentalsim.example\ncall MenuFunctions.ForgotButtonAction\nframes 2");
				Assert.True(mf.forgotPanel.activeSelf);
				Assert.Equal(("Your password was sent to your e-mail", Color.blue), (mf.forgotError.text, mf.forgotError.color));
				Assert.True(Visivel(mf.forgotError));
				s.Run("set MenuFunctions.forgotFields[0].text ninguem@x.example\ncall MenuFunctions.ForgotButtonAction\nframes 2");
				Assert.Equal(("E-mail not found", Color.red), (mf.forgotError.text, mf.forgotError.color));
				// A malformed e-mail is tinted until the field is typed into again.
				s.Run("set MenuFunctions.forgotFields[0].text ninguem\ncall MenuFunctions.ForgotButtonAction\nframes 1");
				Assert.Equal(Tinto, mf.forgotFields[0].colors.normalColor);
				s.Run("set MenuFunctions.forgotFields[0].text ninguem@x.example");
				Assert.Equal(Color.white, mf.forgotFields[0].colors.normalColor);
			}
		}

		// A student's list holds one item a class; a code adds a class (list refreshed), an unknown code
		// shows the error, an empty field is tinted (typing clears it, the code upper-cased); selecting a class shows only its procedures.
		[Fact]
		public void AlunoAdicionaESelecionaTurmas()
		{
			using (var s = Universidade())
			{
				var conta = NovoAluno("CLINICA2");
				Entrar(s, "joao@aluno.example", "abc123");
				var mf = s.Get<MenuFunctions>();
				var mfu = s.Get<MenuFunctionsUniversity>();
				Assert.Equal("Professor Ana Souza, Professor Carlos Lima", Itens(s).Single().professors.text);

				s.Run("call MenuFunctionsUniversity.ExpandAddClassBtn\nset MenuFunctionsUniversity.inputClass.text LIVRE3\ncall MenuFunctionsUniversity.BtnAddClass\nframes 3");
				Assert.Equal(new[] { "CLINICA2", "LIVRE3" }, Itens(s).Select(i => i.code));
				Assert.Equal(new[] { "12", "13" }, Ler(d => conta.Turmas.ToArray()));
				Assert.Equal("", mfu.inputClass.text);
				Assert.False(mfu.btnAddClassExpanded.activeSelf);
				Assert.False(mfu.classLoading.activeSelf);

				s.Run("call MenuFunctionsUniversity.ExpandAddClassBtn\nset MenuFunctionsUniversity.inputClass.text NADA1\ncall MenuFunctionsUniversity.BtnAddClass\nframes 3");
				Assert.Equal(("Class not found", Color.red, true), (mfu.errorClass.text, mfu.errorClass.color, mfu.errorClass.gameObject.activeSelf));
				Assert.Equal(2, Itens(s).Length);
				s.Run("set MenuFunctionsUniversity.inputClass.text \"\"\ncall MenuFunctionsUniversity.BtnAddClass\nframes 1");
				Assert.Equal(Tinto, mfu.inputClass.colors.normalColor);
				s.Run("set MenuFunctionsUniversity.inputClass.text livre3");
				Assert.Equal(("LIVRE3", Color.white), (mfu.inputClass.text, mfu.inputClass.colors.normalColor));

				s.Run("call MyClassListItem#0.ButtonClick");
				Assert.Equal((15, "Clinica Integrada", "12"), (mf.currentMenu, mf.titleTxt.text, PlayerPrefs.GetString("currentturmaid")));
				Assert.Equal(new[] { false, false, true }, mf.universityProcedures.Select(p => p.activeSelf));
				Assert.False(mf.universityProcedures_NothingAvailable.activeSelf);
				s.Run("call MenuFunctions.Back\ncall MyClassListItem#1.ButtonClick");
				Assert.Equal(new[] { false, false, false }, mf.universityProcedures.Select(p => p.activeSelf));
				Assert.True(mf.universityProcedures_NothingAvailable.activeSelf);

				// Taken out of both classes: the list refreshed by the next class added holds no item for them.
				lock (ServicoWeb.Trava) conta.Turmas.Clear();
				s.Run("call MenuFunctions.Back\ncall MenuFunctionsUniversity.ExpandAddClassBtn\nset MenuFunctionsUniversity.inputClass.text ANEST1\ncall MenuFunctionsUniversity.BtnAddClass\nframes 4");
				Assert.Equal("ANEST1", Itens(s).Single().code);
			}
		}

		// The professor sees his area first, each class with its code and image; his classes open the web
		// pages, his own area every procedure; CreateNewClass opens the professor page; Refresh rebuilds the list.
		[Fact]
		public void ProfessorVeSuaAreaPrimeiro()
		{
			using (var s = Universidade())
			{
				Entrar(s, "professor@dentalsim.example", "prof123");
				var mf = s.Get<MenuFunctions>();
				var mfu = s.Get<MenuFunctionsUniversity>();
				var itens = Itens(s);
				Assert.Equal(new[] { "professor", "ANEST1", "CLINICA2" }, itens.Select(i => i.code));
				Assert.Equal(("Professor's area", "Hello, Professor Ana Souza"), (itens[0].title.text, itens[0].professors.text));
				Assert.Equal("Class code: ANEST1", itens[1].professors.text);
				Assert.Contains("info.example/professor", itens[1].moreInfo.text);
				Assert.Equal(1, itens[1].img.sprite.texture.width);
				Assert.Null(itens[2].img.sprite);
				Assert.True(mfu.isProfessor && mfu.btnProfessorPanel.activeSelf && mfu.btnRefresh.gameObject.activeSelf);
				Assert.False(mfu.btnAddClass.activeSelf);

				Assert.Contains("OpenURL: http://www.classes.example/professor/webservice/showClass.php?c=ANEST1&e=professor%40dentalsim.example&p=prof123",
					s.Run("call MyClassListItem#1.ButtonClick"));
				Assert.Equal(14, mf.currentMenu);
				s.Run("call MyClassListItem#0.ButtonClick");
				Assert.Equal(15, mf.currentMenu);
				Assert.All(mf.universityProcedures, p => Assert.True(p.activeSelf));
				Assert.Contains("OpenURL: http://www.classes.example/professor/webservice/professorAccess.php?e=professor%40dentalsim.example&p=prof123",
					s.Run("call MenuFunctions.Back\ncall MenuFunctionsUniversity.CreateNewClass"));

				s.Run("call MenuFunctionsUniversity.Refresh\nframes 3");
				Assert.Equal(3, Itens(s).Length);
				Assert.True(mfu.btnRefresh.interactable);
				Assert.False(mfu.refreshLoading.activeSelf);
			}
		}

		// Logging out during a play sends the unfinished play and the session with the contract's
		// fields, clears the user and reloads the scene; "No" only closes the dialog.
		[Fact]
		public void SairEnviaJogadaInacabadaESessao()
		{
			using (var s = Universidade())
			{
				NovoAluno("ANEST1");
				s.Run("set MenuFunctions.showTutorial.isOn false\ncall MenuFunctions.ChangedShowTutorial");
				Entrar(s, "joao@aluno.example", "abc123");
				// The class's NAI, then a practice run from its study menu.
				s.Run("call MyClassListItem#0.ButtonClick\ncall MenuFunctions.ShowMenu 3\ncall MenuFunctions.ShowMenuEstudo\ncall MenuFunctions.StartStudy\nframes 2\n" +
					"call MenuFunctions.ChooseSide 1\ncall MenuFunctions.ChooseFinger 0\nwait 0.5");
				var mf = s.Get<MenuFunctions>();
				var mfu = s.Get<MenuFunctionsUniversity>();
				Assert.False(mf.pacienteVirtual.gameOver);

				// The dialog's tweens blur the camera and dim its background through MenuFunctions' callbacks.
				s.Run("call MenuFunctionsUniversity.ShowLogoutDialog\nwait 0.5");
				Assert.True(mfu.pnlLogout.activeSelf && mf.alphaBG_Logout.gameObject.activeSelf);
				Assert.Equal(6, mf.cameraBlur.blurSize, 3);
				Assert.Equal(0.6, mf.alphaBG_Logout.color.a, 3);
				s.Run("call MenuFunctionsUniversity.LogoutNo\nwait 0.5");
				Assert.False(mfu.pnlLogout.activeSelf);
				Assert.Equal(0, mf.alphaBG_Logout.color.a, 3);
				Assert.False(mf.alphaBG_Logout.gameObject.activeSelf);
				Assert.False(mf.cameraBlur.enabled);
				Assert.Equal("joao@aluno.example", PlayerPrefs.GetString("currentUser"));
				Assert.Empty(Ler(d => d.Sessoes));

				s.Run("wait 2\ncall MenuFunctionsUniversity.ShowLogoutDialog\ncall MenuFunctionsUniversity.LogoutYes\nframes 2");
				var jogada = Recebidos(d => d.Jogadas, 1).Single();
				Assert.Equal("useremail userid turmaid numSession interval procedure option side finger aspiracao sucess totalErrors e1 e2 e3 e4 e5 e6 appVersion dist isStudy",
					string.Join(" ", jogada.Campos.Keys));
				Assert.Equal(("joao@aluno.example", "11", "NAI", "1", "0", "-1", "1"),
					(jogada["useremail"], jogada["turmaid"], jogada["procedure"], jogada["side"], jogada["finger"], jogada["sucess"], jogada["isStudy"]));
				var sessao = Recebidos(d => d.Sessoes, 1).Single();
				Assert.Equal("useremail userid interval device SO appVersion numSession", string.Join(" ", sessao.Campos.Keys));
				Assert.Equal(("joao@aluno.example", "1"), (sessao["useremail"], sessao["numSession"]));
				Assert.True(int.Parse(sessao["interval"]) >= 2);

				Assert.Equal("", PlayerPrefs.GetString("currentUser"));
				Assert.NotSame(mf, s.Get<MenuFunctions>());
				Assert.True(s.Get<MenuFunctions>().loginPanel.activeSelf);
			}
		}

		// MF.Deslogar clears the user and reloads the scene, sending nothing.
		[Fact]
		public void DeslogarLimpaOUsuarioERecarrega()
		{
			using (var s = Universidade())
			{
				Entrar(s, "professor@dentalsim.example", "prof123");
				var mf = s.Get<MenuFunctions>();
				s.Run("call MenuFunctions.Deslogar\nframes 2");
				Assert.Equal("", PlayerPrefs.GetString("currentUser"));
				Assert.NotSame(mf, s.Get<MenuFunctions>());
				Assert.False(s.Get<MenuFunctions>().pnlLogged.activeSelf);
				Assert.Empty(Ler(d => d.Sessoes));
			}
		}

		// Actions reach the service with the contract's fields only in university mode.
		[Fact]
		public void AcoesSoSaoEnviadasNoModoUniversidade()
		{
			using (var s = new Sessao(0, servidor: true))
			{
				s.Run("call MenuFunctions.ShowAboutPanel\ncall MenuFunctions.RateTheApp\nframes 2");
				Thread.Sleep(200);
				Assert.Empty(Ler(d => d.Acoes));

				s.Run("call MenuFunctions.ShowMenu -1\ncall MenuFunctions.GoToUniversityMode");
				Entrar(s, "professor@dentalsim.example", "prof123");
				s.Run("call MyClassListItem#0.ButtonClick\ncall MenuFunctions.Back\ncall MenuFunctions.Back\ncall MenuFunctions.ShowAboutPanel\nframes 2");
				var acoes = Recebidos(d => d.Acoes, 2);
				Assert.Equal(new[] { "Login", "AboutScreen" }, acoes.Select(a => a["action"]));
				Assert.Equal("useremail userid turmaid action v1 v2 v3 appVersion", string.Join(" ", acoes[1].Campos.Keys));
				Assert.Equal(("professor@dentalsim.example", "1", "1", "0.3"), (acoes[1]["useremail"], acoes[1]["userid"], acoes[1]["turmaid"], acoes[1]["appVersion"]));
			}
		}
	}
}
