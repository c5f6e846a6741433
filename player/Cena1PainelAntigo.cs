// Scene 1, the older EZ-GUI account panel: MenuCam's panels, its Field objects, the remember-me BtnCheck,
// one BtnMenu for each id BtnMenu dispatches and a BtnMenuTxt for "esqueceu" and "deslogar", all pointing at MenuCam.
//
// Typical commands (the player started at scene 0, `frames 3` loading the menu; a web request is answered in the frame after the tap):
//   sign up:   tap BtnMenu#naotemconta
//              set Field#inscreverNome.textField.text Maria
//              set Field#inscreverEmail.textField.text maria@exemplo.org
//              set Field#inscreverSenha.textField.text segredo
//              set Field#inscreverTurma.textField.text ANEST1
//              tap BtnMenu#inscrever
//              frames 2
//              print MenuCam.userTxt.text                      (the e-mail; also erroInscrever.text on a refusal)
//   log in:    set Field#entrarEmail.textField.text maria@exemplo.org
//              set Field#entrarSenha.textField.text segredo
//              tap BtnCheck                                    (remember me)
//              tap BtnMenu#entrar
//              frames 3
//              print MenuCam.erroEntrar.text
//   forgot:    tap BtnMenuTxt#esqueceu, set Field#esqueceuEmail.textField.text ..., tap BtnMenu#enviarEsqueci, frames 2,
//              print MenuCam.esqueceuSenhaTxt.text, tap BtnMenu#cancelEsqueci
//   profile:   tap BtnMenu#editPerfil, set Field#perfilNome.textField.text ... (perfilSenha, perfilTurma),
//              tap BtnMenu#salvarEditar, frames 2, print MenuCam.editarPerfilMsgText.text
//   log out:   tap BtnMenuTxt#deslogar, tap BtnMenu#sairNao | tap BtnMenu#sairSim, frames 2
//   others:    tap BtnMenu#help, #ajudaOK, #dir, #esq, #recomecar, #sair, #comecar, #restartSyringe, #tutorial,
//              #tutorialOK (under the tutorial panel), #polegar, #indicador, #next, #prev; key Escape
// `call Field#name.Press` refreshes a field's placeholder after typing, as the text field's change event does.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		static partial void Cena1PainelAntigo(Cena1 c) { PainelAntigo.Montar(c); }
	}

	// The helpers stay in their own class, apart from the other parts' helpers in Scenes.
	static class PainelAntigo
	{
		static readonly Color corTexto = new Color(0.2f, 0.2f, 0.2f, 1f);

		static GameObject Obj(string name, Transform parent = null, string tag = null, bool active = true) { return Scenes.Obj(name, parent, tag, active); }
		static T Add<T>(string name, Transform parent = null) where T : Component { return Scenes.Add<T>(name, parent); }

		public static void Montar(Cena1 c)
		{
			MenuCam m = c.menuCam;
			var raiz = Obj("PainelAntigo").transform;
			// The EZ-GUI panel has its own UI camera: it stands apart from the 3D scene, out of the rays cast there.
			raiz.position = new Vector3(1000, 0, 0);
			m.menuFunctions = c.menuFunctions;
			m.pacienteVirtual = c.mouth;
			if (!m.mainLight) m.mainLight = Add<Light>("Directional Light");
			Add<UIManager>("UIManager", raiz);
			m.title = Obj("Titulo", raiz);

			// Log in: e-mail, password, remember me, the button, the error line and the spinner.
			m.entrarPanel = Painel("EntrarPanel", raiz, -2.941495f);
			m.entrarFields = new[] { Campo("entrarEmail", "e-mail", m.entrarPanel), Campo("entrarSenha", "senha", m.entrarPanel) };
			m.check = Add<BtnCheck>("BtnLembrar", m.entrarPanel.transform);
			m.check.id = "lembrar";
			m.check.menu = m;
			m.check.gameObject.AddComponent<MeshRenderer>();
			m.check.gameObject.AddComponent<BoxCollider>();
			m.check.textures = new Texture[] { new Texture2D(8, 8) { name = "desmarcado" }, new Texture2D(8, 8) { name = "marcado" } };
			m.check.txt = Texto("Lembrar", "lembrar-me", m.check.transform);
			Botao("entrar", "ENTRAR", m.entrarPanel, m);
			BotaoTxt("esqueceu", "esqueceu a senha?", m.entrarPanel, m, c);
			m.erroEntrar = Texto("ErroEntrar", "", m.entrarPanel.transform, false);
			m.loadingIcon = Icone("LoadingIcon", m.entrarPanel.transform, false);
			m.naotemconta = Botao("naotemconta", "NÃO TEM CONTA? INSCREVA-SE", raiz.gameObject, m).gameObject;
			m.naotemconta.transform.localPosition = new Vector3(0, -4.803381f, 0);

			// Sign up: name, e-mail, password, class code (upper case), the button, the error line and the spinner.
			m.inscreverPanel = Painel("InscreverPanel", raiz, -8f);
			m.inscreverFields = new[] { Campo("inscreverNome", "nome", m.inscreverPanel), Campo("inscreverEmail", "e-mail", m.inscreverPanel),
				Campo("inscreverSenha", "senha", m.inscreverPanel), Campo("inscreverTurma", "turma (opcional)", m.inscreverPanel) };
			m.inscreverFields[3].isUpper = true;
			Botao("inscrever", "INSCREVER", m.inscreverPanel, m);
			m.erroInscrever = Texto("ErroInscrever", "", m.inscreverPanel.transform, false);
			m.loadingIconInscrever = Icone("LoadingIconInscrever", m.inscreverPanel.transform, true);
			m.loadingIconInscrever.renderer.enabled = false;
			m.fieldsOrder = new[] { m.entrarFields[0].textField, m.entrarFields[1].textField, m.inscreverFields[0].textField,
				m.inscreverFields[1].textField, m.inscreverFields[2].textField, m.inscreverFields[3].textField };

			// Forgot password.
			m.esqueceuSenhaPanel = Painel("EsqueceuSenhaPanel", raiz, -11f);
			m.esqueceuSenhaField = Campo("esqueceuEmail", "e-mail", m.esqueceuSenhaPanel);
			m.esqueceuSenhaTxt = Texto("EsqueceuSenhaTxt", "Digite seu e-mail e lhe enviaremos sua senha!", m.esqueceuSenhaPanel.transform);
			m.esqueceuSenhaMsgTxt = Texto("EsqueceuSenhaMsgTxt", "Enviamos sua senha para o seu e-mail.", m.esqueceuSenhaPanel.transform, false);
			m.esqueceuSenhaLoadingIcon = Icone("EsqueceuSenhaLoadingIcon", m.esqueceuSenhaPanel.transform, false);
			m.esqueceuSenhaEnviarBtn = Botao("enviarEsqueci", "ENVIAR", m.esqueceuSenhaPanel, m).gameObject;
			var cancelar = Botao("cancelEsqueci", "CANCELAR", m.esqueceuSenhaPanel, m);
			m.esqueceuSenhaCancelBtn = cancelar.gameObject;
			m.esqueceuSenhaCancelBtnTxt = cancelar.txt;

			// The logged-in user's icon: e-mail, edit profile, log out.
			m.userIcon = Obj("UserIcon", raiz, null, false);
			m.userTxt = Texto("UserTxt", "", m.userIcon.transform);
			Botao("editPerfil", "EDITAR PERFIL", m.userIcon, m);
			BotaoTxt("deslogar", "sair", m.userIcon, m, c);

			// Edit profile: name, password, class code.
			m.editarPerfilPanel = Painel("EditarPerfilPanel", raiz, -11.5f);
			m.editarPerfilFields = new[] { Campo("perfilNome", "nome", m.editarPerfilPanel), Campo("perfilSenha", "senha", m.editarPerfilPanel),
				Campo("perfilTurma", "turma", m.editarPerfilPanel) };
			m.editarPerfilFields[2].isUpper = true;
			m.editarPerfilEmailTxt = Texto("EditarPerfilEmailTxt", "", m.editarPerfilPanel.transform);
			m.editarPerfilMsgText = Texto("EditarPerfilMsgText", "", m.editarPerfilPanel.transform, false);
			m.editarPerfilLoadingIcon = Icone("EditarPerfilLoadingIcon", m.editarPerfilPanel.transform, false);
			m.editarPerfilSucessIcon = Icone("EditarPerfilSucessIcon", m.editarPerfilPanel.transform, true);
			m.editarPerfilSucessIcon.renderer.enabled = false;
			m.editarPerfilSalvarBtn = Botao("salvarEditar", "SALVAR", m.editarPerfilPanel, m).gameObject;
			Botao("cancelarEditar", "CANCELAR", m.editarPerfilPanel, m);

			// Log out: "are you sure?", yes and no.
			m.deslogarPanel = Painel("DeslogarPanel", raiz, -11.5f);
			m.txtSair = Texto("TxtSair", "Deseja mesmo sair?", m.deslogarPanel.transform);
			m.btnsSair = new[] { Botao("sairSim", "SIM", m.deslogarPanel, m).gameObject, Botao("sairNao", "NÃO", m.deslogarPanel, m).gameObject };

			// Help.
			m.helpPanel = Painel("HelpPanel", raiz, -11.5f);
			Botao("ajudaOK", "OK", m.helpPanel, m);
			m.helpBtn = Botao("help", "?", raiz.gameObject, m).gameObject;

			// Side and finger choice (polegar and indicador are handled elsewhere: their taps only restore colours).
			m.escolhaPanel = Obj("EscolhaPanel", raiz);
			m.dirPanel = Obj("DirPanel", m.escolhaPanel.transform);
			m.esqPanel = Obj("EsqPanel", m.escolhaPanel.transform);
			Botao("dir", "DIREITO", m.dirPanel, m);
			Botao("esq", "ESQUERDO", m.esqPanel, m);
			m.escolhaDedoPanel = Obj("EscolhaDedoPanel", raiz);
			m.polegarPanel = Obj("PolegarPanel", m.escolhaDedoPanel.transform);
			m.indicadorPanel = Obj("IndicadorPanel", m.escolhaDedoPanel.transform);
			Botao("polegar", "POLEGAR", m.polegarPanel, m);
			Botao("indicador", "INDICADOR", m.indicadorPanel, m);

			// In play: start, restart the syringe, start over, leave, tutorial, mission arrows (next and prev only restore colours).
			var jogo = Obj("BotoesJogo", raiz);
			m.modoSimulacaoBtn = Botao("comecar", "COMEÇAR", jogo, m).gameObject;
			m.modoEstudoBtn = Obj("ModoEstudoBtn", jogo.transform);
			Botao("restartSyringe", "R", jogo, m);
			Botao("recomecar", "RECOMEÇAR", jogo, m);
			m.btnSair = Botao("sair", "SAIR", jogo, m).gameObject;
			m.btnSairTutorial = Obj("BtnSairTutorial", jogo.transform);
			Botao("tutorial", "TUTORIAL", jogo, m);
			Botao("next", ">", jogo, m);
			Botao("prev", "<", jogo, m);

			// The tutorial panel that StartTutorial opens: tutorialOK hides its parent, so it sits right under it.
			if (!c.mouth.tutorialPanel) c.mouth.tutorialPanel = Obj("TutorialPanel", null, null, false);
			m.tutorialPanel = c.mouth.tutorialPanel;
			Botao("tutorialOK", "OK", m.tutorialPanel, m);
		}

		// A panel moved on and off the screen by MenuCam's tweens, placed at its starting height.
		static GameObject Painel(string nome, Transform pai, float y)
		{
			var p = Obj(nome, pai);
			p.transform.localPosition = new Vector3(0, y, 0);
			return p;
		}

		static SpriteText Texto(string nome, string texto, Transform pai, bool visivel = true)
		{
			var t = Add<SpriteText>(nome, pai);
			t.text = texto;
			t.color = corTexto;
			t.renderer.enabled = visivel;
			return t;
		}

		static GameObject Icone(string nome, Transform pai, bool ativo)
		{
			var i = Obj(nome, pai, null, ativo);
			i.AddComponent<MeshRenderer>();
			return i;
		}

		// A Field: the text field (its SpriteText under it) and the placeholder beside it.
		static Field Campo(string nome, string placeholder, GameObject painel)
		{
			// A press on the field (its change event) refreshes the placeholder.
			var f = Add<Field>(nome, painel.transform);
			Scenes.Chama(f, f, "Press");
			f.textField = Add<UITextField>("TextField", f.transform);
			Texto("Texto", "", f.textField.transform);
			f.initialTextObj = Texto("Placeholder", placeholder, f.transform);
			f.initialTextObj.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			return f;
		}

		// A button with its background, label and icon, dispatching by id to MenuCam.
		static BtnMenu Botao(string id, string rotulo, GameObject pai, MenuCam m)
		{
			var b = Add<BtnMenu>("Btn_" + id, pai.transform);
			b.id = id;
			b.menu = m;
			b.gameObject.AddComponent<MeshRenderer>();
			b.gameObject.AddComponent<BoxCollider>();
			b.txt = Texto("Txt", rotulo, b.transform);
			b.icon = Icone("Icone", b.transform, true);
			b.hitColorTxt = Color.white;
			b.hitColorBG = new Color(0.2f, 0.5f, 0.8f, 1f);
			return b;
		}

		static BtnMenuTxt BotaoTxt(string id, string rotulo, GameObject pai, MenuCam m, Cena1 c)
		{
			var b = Add<BtnMenuTxt>("BtnTxt_" + id, pai.transform);
			b.id = id;
			b.menu = m;
			b.menuFunctions = c.menuFunctions;
			b.gameObject.AddComponent<BoxCollider>();
			b.txt = Texto("Txt", rotulo, b.transform);
			b.hitColorTxt = new Color(0.2f, 0.5f, 0.8f, 1f);
			return b;
		}
	}
}
