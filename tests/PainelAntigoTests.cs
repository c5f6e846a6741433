/*
 * These tests walk the older account panel through the flows of signing up, logging in, recovering
 * a password, editing the profile, logging out and quitting. Each test opens a Sessao, with or
 * without the server, and drives it through Run. Run takes newline-separated commands such as tap,
 * set, print, call, key, wait and frames, and returns their text output. Results are checked in
 * four places: that output, PlayerPrefs, MenuCam fields and the server's stored accounts and
 * sessions. Panel visibility is read from each panel's local y, since panels slide between a shown
 * and a hidden height.
 */
using System.Linq;
using UnityEngine;
using WebService;
using Xunit;

namespace Tests
{
	// The older EZ-GUI account panel, MenuCam driven by BtnMenu / BtnMenuTxt taps, on the older endpoints.
	public class PainelAntigoTests
	{
		/// <summary>
		/// aviso colours the hint of a field left empty (initialTextObj), and vermelho colours the
		/// typed text of a field whose value was refused (spriteText). The two values are written
		/// differently, 180/255 against 0.706, and each assertion uses the one the code under test
		/// sets.
		/// </summary>
		static readonly Color vermelho = new Color(0.706f, 0f, 0f, 1f), aviso = new Color(180 / 255f, 0f, 0f, 1f);

		/// <summary>
		/// The text is the rest of the command line, so a value containing a newline would start
		/// another command.
		/// </summary>
		static void Digitar(Sessao s, string campo, string texto) { s.Run("set Field#" + campo + ".textField.text " + texto); }
		/// <summary>
		/// Run prints values as text, so booleans come back as "True" or "False" and object fields
		/// as their printed form.
		/// </summary>
		static string Texto(Sessao s, string caminho) { return s.Run("print MenuCam." + caminho); }
		/// <summary>
		/// The panel is fetched as an object and read through its transform. Its local y is what
		/// the slide animations move.
		/// </summary>
		static float Altura(Sessao s, string painel) { return ((GameObject)s.Print("MenuCam." + painel)).transform.localPosition.y; }
		/// <summary>
		/// Every read of ServicoWeb.Dados in these tests is taken under ServicoWeb.Trava. The
		/// result is null when no account has that e-mail, which the Assert.Null checks rely on.
		/// </summary>
		static Conta Conta(string email) { lock (ServicoWeb.Trava) return ServicoWeb.Dados.ContaPorEmail(email); }

		static void Inscrever(Sessao s, string nome, string email, string senha, string turma)
		{
			s.Run("tap BtnMenu#naotemconta");
			Digitar(s, "inscreverNome", nome);
			Digitar(s, "inscreverEmail", email);
			Digitar(s, "inscreverSenha", senha);
			Digitar(s, "inscreverTurma", turma);
			// Three frames give the request time to reach the server and the reply time to update
			// the panel before anything is asserted.
			s.Run("tap BtnMenu#inscrever\nframes 3");
		}

		static void Entrar(Sessao s, string email, string senha)
		{
			Digitar(s, "entrarEmail", email);
			Digitar(s, "entrarSenha", senha);
			s.Run("tap BtnMenu#entrar\nframes 3");
		}

		// The job from the start: sign up with a class code, logged in on the new account, profile loaded, tutorial begun.
		[Fact]
		public void InscricaoEntraNaContaNova()
		{
			using (var s = new Sessao(0, servidor: true))
			{
				Inscrever(s, "Maria", "maria@exemplo.org", "segredo", "ANEST1");
				var conta = Conta("maria@exemplo.org");
				Assert.Equal("Maria", conta.Nome);
				Assert.Equal("maria@exemplo.org", PlayerPrefs.GetString("currentUser"));
				Assert.Equal(conta.Id.ToString(), PlayerPrefs.GetString("userid"));
				// On the server, class code ANEST1 maps to class id "11". In EditarPerfil,
				// CLINICA2 maps to "12" the same way.
				Assert.Equal("11", PlayerPrefs.GetString("turmaid"));
				Assert.Equal("True", Texto(s, "userIcon"));
				Assert.Equal("maria@exemplo.org", Texto(s, "userTxt.text"));
				Assert.Equal("Maria", s.Run("print Field#perfilNome.textField.text"));
				Assert.Equal("ANEST1", PlayerPrefs.GetString("turma"));
				Assert.Equal("True", s.Run("print Mouth.isTutorial"));
				// canQuit stays false while the tutorial that sign-up starts is running.
				// BotoesEEscape shows that Escape does nothing in that state.
				Assert.Equal("False", Texto(s, "canQuit"));
			}
		}

		// Sign-up refused: empty fields and a bad e-mail are caught before sending; a used e-mail and an unknown class by the server.
		[Fact]
		public void InscricaoRecusada()
		{
			using (var s = new Sessao(0, servidor: true))
			{
				// Tapping sign-up with everything empty warns on the three required fields only.
				// The class field is optional.
				s.Run("tap BtnMenu#naotemconta\ntap BtnMenu#inscrever");
				foreach (var campo in new[] { "inscreverNome", "inscreverEmail", "inscreverSenha" })
					Assert.Equal(aviso, s.Get<Field>(campo).initialTextObj.color);
				Assert.NotEqual(aviso, s.Get<Field>("inscreverTurma").initialTextObj.color);

				// "rui@exemplo" has no dot after the @, so it is refused on the device. The null
				// account proves no request reached the server.
				Inscrever(s, "Rui", "rui@exemplo", "x", "");
				Assert.Equal(vermelho, s.Get<Field>("inscreverEmail").textField.spriteText.color);
				Assert.Null(Conta("rui@exemplo"));

				// An empty class passes the device checks, and the server refuses the e-mail
				// because it belongs to an existing account.
				Inscrever(s, "Rui", "professor@dentalsim.example", "x", "");
				Assert.Equal("e-mail já cadastrado.", Texto(s, "erroInscrever.text"));
				Assert.True(s.Get<MenuCam>().erroInscrever.renderer.enabled);

				// With a new e-mail, the unknown class is what fails. Afterwards no account exists
				// and nobody is logged in.
				Inscrever(s, "Rui", "rui@exemplo.org", "x", "NADA9");
				Assert.StartsWith("esta turma não existe", Texto(s, "erroInscrever.text"));
				Assert.Equal(vermelho, s.Get<Field>("inscreverTurma").textField.spriteText.color);
				Assert.Null(Conta("rui@exemplo.org"));
				Assert.Equal("", PlayerPrefs.GetString("currentUser"));
				Assert.Equal("False", Texto(s, "userIcon"));
			}
		}

		// Log in: empty fields warned, a wrong password refused, the right one logs in with remember-me; no server, no connection.
		[Fact]
		public void EntrarSenhaErradaECertaComLembrar()
		{
			using (var s = new Sessao(0, servidor: true))
			{
				s.Run("tap BtnMenu#entrar");
				Assert.Equal(aviso, s.Get<Field>("entrarEmail").initialTextObj.color);
				Assert.Equal(aviso, s.Get<Field>("entrarSenha").initialTextObj.color);

				Entrar(s, "professor@dentalsim.example", "errada");
				Assert.Equal("Senha e/ou e-mail incorretos", Texto(s, "erroEntrar.text"));
				Assert.True(s.Get<MenuCam>().erroEntrar.renderer.enabled);
				Assert.Equal("", PlayerPrefs.GetString("currentUser"));
				// No e-mail logs in without the server's check.
				Entrar(s, "apple@exemplo.org", "qualquer");
				Assert.Equal("", PlayerPrefs.GetString("currentUser"));

				// BtnCheck turns on remember-me. The e-mail is then kept and lembreme is 1, but
				// the stored password stays empty.
				s.Run("tap BtnCheck");
				Entrar(s, "professor@dentalsim.example", "prof123");
				Assert.False(s.Get<MenuCam>().erroEntrar.renderer.enabled);
				Assert.Equal("professor@dentalsim.example", PlayerPrefs.GetString("currentUser"));
				Assert.Equal("1", PlayerPrefs.GetString("userid"));
				Assert.Equal(1, PlayerPrefs.GetInt("lembreme"));
				Assert.Equal("professor@dentalsim.example", PlayerPrefs.GetString("email"));
				Assert.Equal("", PlayerPrefs.GetString("senha"));
				Assert.Equal("Ana Souza", s.Run("print Field#perfilNome.textField.text"));
				Assert.Equal("prof123", s.Run("print Field#perfilSenha.textField.text"));
				Assert.Equal("professor@dentalsim.example", Texto(s, "editarPerfilEmailTxt.text"));
			}
			// A session without the server shows the connection error and clears the loading icon
			// instead of leaving it spinning.
			using (var s = new Sessao(0, servidor: false))
			{
				Entrar(s, "professor@dentalsim.example", "prof123");
				Assert.Equal("Sem conexão com a internet", Texto(s, "erroEntrar.text"));
				Assert.Equal("False", Texto(s, "loadingIcon"));
			}
		}

		// Forgot password: an unknown e-mail is named, a known one shows the sent message and the OK button; cancel returns.
		[Fact]
		public void EsqueciASenha()
		{
			using (var s = new Sessao(0, servidor: true))
			{
				s.Run("tap BtnMenuTxt#esqueceu\nwait 1");
				// After the one-second slide, -0.907 is the shown height. The -11 checked later is
				// the hidden height.
				Assert.Equal(-0.9074237f, Altura(s, "esqueceuSenhaPanel"), 3);
				Digitar(s, "esqueceuEmail", "ninguem@exemplo.org");
				s.Run("tap BtnMenu#enviarEsqueci\nframes 2");
				Assert.Equal("não encontramos seu e-mail", Texto(s, "esqueceuSenhaTxt.text"));

				Digitar(s, "esqueceuEmail", "professor@dentalsim.example");
				s.Run("tap BtnMenu#enviarEsqueci\nframes 2");
				var m = s.Get<MenuCam>();
				Assert.True(m.esqueceuSenhaMsgTxt.renderer.enabled);
				Assert.Equal("OK", m.esqueceuSenhaCancelBtnTxt.text);
				Assert.False(m.esqueceuSenhaEnviarBtn.activeSelf);
				Assert.False(m.esqueceuSenhaField.gameObject.activeSelf);

				s.Run("tap BtnMenu#cancelEsqueci\nwait 1");
				Assert.Equal(-11f, Altura(s, "esqueceuSenhaPanel"), 3);
				Assert.Equal(-2.941495f, Altura(s, "entrarPanel"), 3);
			}
		}

		// Edit profile: an unknown class is refused; name, password and class saved, the success icon shown, the panel hidden after 1 s.
		[Fact]
		public void EditarPerfil()
		{
			using (var s = new Sessao(0, servidor: true))
			{
				Entrar(s, "professor@dentalsim.example", "prof123");
				// At height 0 the profile panel is fully shown.
				s.Run("tap BtnMenu#editPerfil\nwait 1");
				Assert.Equal(0f, Altura(s, "editarPerfilPanel"), 3);
				Digitar(s, "perfilNome", "Ana Maria");
				Digitar(s, "perfilTurma", "NADA9");
				s.Run("tap BtnMenu#salvarEditar\nframes 2");
				// The refused class shows a message and colours the field, and the account's name
				// is left unchanged, so a failed save writes nothing.
				Assert.StartsWith("esta turma não existe", Texto(s, "editarPerfilMsgText.text"));
				Assert.Equal(vermelho, s.Get<Field>("perfilTurma").textField.spriteText.color);
				Assert.Equal("Ana Souza", Conta("professor@dentalsim.example").Nome);

				s.Run("tap BtnMenu#editPerfil");
				// After a refusal, the save button's collider is enabled again, so it can be
				// tapped a second time.
				Assert.True(s.Get<MenuCam>().editarPerfilSalvarBtn.collider.enabled);
				Digitar(s, "perfilSenha", "nova");
				Digitar(s, "perfilTurma", "CLINICA2");
				s.Run("tap BtnMenu#salvarEditar\nframes 2");
				var conta = Conta("professor@dentalsim.example");
				Assert.Equal(("Ana Maria", "nova", "12"), (conta.Nome, conta.Senha, conta.Turmas.First()));
				Assert.True(s.Get<MenuCam>().editarPerfilSucessIcon.renderer.enabled);
				Assert.False(s.Get<MenuCam>().editarPerfilMsgText.renderer.enabled);
				// At 0.9 s after saving, the panel is still shown. By 1.5 s it has slid out to
				// -11.5, so it hides between one second and the end of the slide.
				s.Run("wait 0.9");
				Assert.Equal(0f, Altura(s, "editarPerfilPanel"), 3);
				s.Run("wait 0.6");
				Assert.Equal(-11.5f, Altura(s, "editarPerfilPanel"), 3);
			}
		}

		// Log out in university mode: "no" brings the menus back, "yes" sends the session, clears the user and reloads.
		[Fact]
		public void SairDaConta()
		{
			using (var s = new Sessao(0, servidor: true))
			{
				s.Run("call MenuFunctions.GoToUniversityMode");
				Entrar(s, "professor@dentalsim.example", "prof123");
				s.Run("tap BtnMenuTxt#deslogar");
				// Tapping deslogar hides the menu object while the yes/no question is up.
				// Answering "no" shows it again after half a second.
				Assert.False(s.Get<MenuFunctions>().gameObject.activeSelf);
				s.Run("tap BtnMenu#sairNao\nwait 0.5");
				Assert.True(s.Get<MenuFunctions>().gameObject.activeSelf);

				// The old MenuCam is kept so its state can be checked after the reload.
				// Assert.False on its game object holds once it is destroyed, because a destroyed
				// Object converts to false.
				var antes = s.Get<MenuCam>();
				s.Run("tap BtnMenuTxt#deslogar\ntap BtnMenu#sairSim");
				Assert.Equal("Carregando...", antes.txtSair.text);
				Assert.False(antes.btnsSair[0].activeSelf);
				s.Run("frames 2");
				Registro sessao;
				// Single requires that exactly one session record was sent to the server on
				// logout.
				lock (ServicoWeb.Trava) sessao = ServicoWeb.Dados.Sessoes.Single();
				Assert.Equal(("professor@dentalsim.example", "1"), (sessao["useremail"], sessao["userid"]));
				Assert.Equal("", PlayerPrefs.GetString("currentUser"));
				Assert.False(antes.gameObject);
				Assert.Equal("False", Texto(s, "userIcon"));
			}
		}

		// Escape quits only while canQuit holds (OnApplicationQuit then reports the session); side, tutorial and restart buttons.
		[Fact]
		public void BotoesEEscape()
		{
			using (var s = new Sessao(0, servidor: true))
			{
				s.Run("tap BtnMenu#dir");
				Assert.Equal("0", s.Run("print Mouth.sideChosen"));
				s.Run("tap BtnMenu#esq");
				Assert.Equal("1", s.Run("print Mouth.sideChosen"));

				s.Run("tap BtnMenu#help\nwait 1");
				Assert.Equal(0f, Altura(s, "helpPanel"), 3);
				s.Run("tap BtnMenu#ajudaOK\nwait 0.5");
				Assert.Equal(-11.5f, Altura(s, "helpPanel"), 3);

				s.Run("tap BtnMenu#tutorial\nframes 1");
				Assert.Equal("True", s.Run("print Mouth.tutorialPanel"));
				Assert.Equal("False", Texto(s, "canQuit"));
				// While canQuit is false, Escape leaves no Application.Quit in the output.
				Assert.DoesNotContain("Application.Quit", s.Run("key Escape\nframes 1"));
				s.Run("tap BtnMenu#tutorialOK");
				Assert.Equal("False", s.Run("print Mouth.tutorialPanel"));
				Assert.Equal("1", s.Run("print Mouth.currentMission"));

				var antes = s.Get<MenuCam>();
				// Restart reloads the scene, and the new menu starts with canQuit true.
				s.Run("tap BtnMenu#recomecar\nframes 1");
				Assert.False(antes.gameObject);
				Assert.Equal("True", Texto(s, "canQuit"));

				// Logged in through the university log-in panel, which leaves canQuit alone.
				s.Run("call MenuFunctions.GoToUniversityMode\nset MenuFunctions.loginFields[0].text professor@dentalsim.example\n" +
					"set MenuFunctions.loginFields[1].text prof123\ncall MenuFunctions.CheckLoginButtonAction\nframes 4");
				// Escape now quits, and the quit both sends exactly one session for the logged-in
				// e-mail and resets currentUser and userid.
				Assert.Contains("Application.Quit", s.Run("key Escape\nframes 2"));
				lock (ServicoWeb.Trava) Assert.Equal("professor@dentalsim.example", ServicoWeb.Dados.Sessoes.Single()["useremail"]);
				Assert.Equal("", PlayerPrefs.GetString("currentUser"));
				Assert.Equal("0", PlayerPrefs.GetString("userid"));
			}
		}
	}
}
