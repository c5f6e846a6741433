// The player's input: one command a line (see README), turned into what the engine and its devices would raise.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	/// <summary>
	/// Turns each command line into an engine call, an input event, a tracker report or a field
	/// write. Commands act on the scene that Open loaded.
	/// </summary>
	public class Jogo
	{
		/// <summary>
		/// FindType searches these assemblies in this order. A game type therefore wins over an
		/// engine type with the same short name.
		/// </summary>
		static readonly Assembly[] assemblies = { typeof(MenuFunctions).Assembly, typeof(GameObject).Assembly };

		/// <summary>A fresh engine with the scenes registered; prefsPath null takes the PLAYERPREFS_FILE setting.</summary>
		public Jogo(string prefsPath)
		{
			// The engine is reset before the scenes are registered, so the registration lands on
			// the fresh engine.
			Engine.Reset(prefsPath ?? PlayerPrefs.DefaultPath);
			Scenes.Register();
		}

		/// <summary>Opens a start: scene 0, as the built game; 4, the animation variant, a build of its own; 5, the same with its tutorial on.</summary>
		public void Open(int scene)
		{
			// Any other number throws ArgumentException. Program catches it and exits with 1.
			if (scene != 0 && scene != 4 && scene != 5) throw new ArgumentException("scene " + scene + " is not a start: the game starts at 0 (4 and 5 are the animation variant, 5 with its tutorial)");
			Application.LoadLevel(scene);
		}

		/// <summary>Runs each line of the text as a command.</summary>
		public void Run(string commands)
		{
			// Lines are split on '\n' only. A '\r' left by CRLF text is removed by Execute's Trim.
			foreach (var line in commands.Split('\n')) Execute(line);
		}

		public void Execute(string line)
		{
			line = line.Trim();
			// The check runs after trimming, so an indented "# note" is also skipped.
			if (line == "" || line.StartsWith("#")) return;
			var words = Split(line);
			try
			{
				// A missing argument makes a[0] throw IndexOutOfRangeException, which the filter
				// below prints as one "player:" line before the next line runs. Exception types
				// outside the filter leave Execute.
				Command(words[0], words.Skip(1).ToArray(), line);
			}
			catch (Exception e) when (e is ArgumentException || e is InvalidOperationException || e is InvalidCastException || e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("player: " + e.Message);
			}
		}

		/// <summary>
		/// Words are separated by whitespace. A double-quoted run is one word without its quotes,
		/// and there are no escapes. For example, `set X "a b" c` gives set, X, "a b" and c.
		/// </summary>
		static List<string> Split(string line)
		{
			var words = new List<string>();
			int i = 0;
			while (i < line.Length)
			{
				if (char.IsWhiteSpace(line[i])) { i++; continue; }
				if (line[i] == '"')
				{
					int end = line.IndexOf('"', i + 1);
					// An unclosed quote takes the rest of the line. i then becomes Length + 1,
					// which ends the loop.
					if (end < 0) end = line.Length;
					words.Add(line.Substring(i + 1, end - i - 1));
					i = end + 1;
				}
				else
				{
					int end = i;
					while (end < line.Length && !char.IsWhiteSpace(line[end])) end++;
					words.Add(line.Substring(i, end - i));
					i = end;
				}
			}
			return words;
		}

		/// <summary>
		/// Invariant culture makes "1.5" parse the same on any host locale.
		/// </summary>
		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		void Command(string cmd, string[] a, string line)
		{
			switch (cmd)
			{
				case "frames": Engine.RunFrames(int.Parse(a[0])); break;
				case "wait": Engine.Wait(F(a[0])); break;
				case "call": Call(a[0], a.Skip(1).ToArray()); break;
				// The value words are rejoined with single spaces. So `set T a   b` writes "a b",
				// while a quoted "a   b" keeps its spaces.
				case "set": Set(a[0], a.Length > 1 ? string.Join(" ", a.Skip(1)) : ""); break;
				case "print": Console.WriteLine(Show(Resolve(a[0]))); break;
				case "prefs":
					foreach (var kv in PlayerPrefs.All()) Console.WriteLine(kv.Key + " = " + Show(kv.Value));
					break;
				case "tap": Tap(a[0]); break;
				case "trigger": Contact(a[0], "OnTrigger", a[1], a[2], false); break;
				case "collision": Contact(a[0], "OnCollision", a[1], a[2], true); break;
				case "pointer":
					int touches = 0, button = 0;
					float spread = 100;
					// Options come in key-value pairs after X Y PHASE, and unknown keys are
					// ignored. A trailing key with no value is dropped by the i + 1 bound. Without
					// options, touches is 0, button is 0 and spread is 100.
					for (int i = 3; i + 1 < a.Length; i += 2)
						if (a[i] == "touches") touches = int.Parse(a[i + 1]);
						else if (a[i] == "button") button = int.Parse(a[i + 1]);
						else if (a[i] == "spread") spread = F(a[i + 1]);
					if (a[2] != "down" && a[2] != "hold" && a[2] != "up") throw new ArgumentException("pointer X Y down|hold|up");
					Input.SetPointer(F(a[0]), F(a[1]), a[2], touches, button, spread);
					break;
				case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[0])); break;
				case "scroll": Input.Scroll(F(a[0])); break;
				case "track":
					// `track STATUS [name]` reports to every matching marker, or to all of them
					// when no name is given. The list is fixed before the first report runs.
					var status = (Vuforia.TrackableBehaviour.Status)Enum.Parse(typeof(Vuforia.TrackableBehaviour.Status), a[0]);
					foreach (var t in Components(typeof(Vuforia.TrackableBehaviour), a.Length > 1 ? a[1] : null).Cast<Vuforia.TrackableBehaviour>().ToList())
						t.ReportStatus(status);
					break;
				case "vbutton":
					if (a[0] != "press" && a[0] != "release") throw new ArgumentException("vbutton press|release");
					foreach (var b in Components(typeof(Vuforia.VirtualButtonAbstractBehaviour), a.Length > 1 ? a[1] : null).Cast<Vuforia.VirtualButtonAbstractBehaviour>().ToList())
						b.ReportPressed(a[0] == "press");
					break;
				// The error carries the whole line, not just the command word.
				default: throw new ArgumentException("unknown command: " + line);
			}
		}

		// ---- finding objects ----
		static Type FindType(string name)
		{
			foreach (var asm in assemblies)
			{
				// Matches on the short or the full type name and takes the first hit.
				var t = asm.GetTypes().FirstOrDefault(x => x.Name == name || x.FullName == name);
				if (t != null) return t;
			}
			throw new ArgumentException("no type " + name);
		}

		static bool Named(Component c, string name)
		{
			// A null name matches anything. Otherwise the object's name or a public "id" field
			// matches, compared as text. For example, AR_Button#Voltar finds the button whose id
			// is "Voltar" whatever its object is called.
			if (name == null || c.gameObject.name == name) return true;
			var id = c.GetType().GetField("id");
			return id != null && Equals(id.GetValue(c)?.ToString(), name);
		}

		/// <summary>The current scene's components of that type (and name), active ones first, blank placeholders last.</summary>
		public static List<Component> Components(Type type, string name)
		{
			// Keeping only the components that sit on g itself stops a component from being picked
			// up again through each of its ancestors.
			return Engine.AllObjects().SelectMany(g => g.GetComponentsInChildren<Component>(true).Where(c => c.gameObject == g))
				.Where(c => type.IsInstanceOfType(c) && Named(c, name))
				.OrderBy(c => Engine.IsBlank(c.gameObject) ? 2 : c.gameObject.activeInHierarchy ? 0 : 1).ToList();
		}

		static List<Component> Components(string typeAndName)
		{
			string[] p = typeAndName.Split('#');
			return Components(FindType(p[0]), p.Length > 1 ? p[1] : null);
		}

		public static Component Find(string typeAndName)
		{
			var list = Components(typeAndName);
			// A missing object is an ArgumentException, which Execute reports.
			if (list.Count == 0) throw new ArgumentException("no " + typeAndName + " in the scene");
			return list[0];
		}

		// Path: Type[#name].member[.member|[index]]... or a static member.
		static (object owner, MemberInfo member, object value, bool publico) Walk(string path)
		{
			// A path such as "A#b.c[2][0].d" becomes the parts A#b, c, [2, [0 and d.
			var parts = new List<string>();
			foreach (var seg in path.Split('.'))
			{
				int b = seg.IndexOf('[');
				if (b < 0) { parts.Add(seg); continue; }
				parts.Add(seg.Substring(0, b));
				foreach (var ix in seg.Substring(b).Split(new[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries)) parts.Add("[" + ix);
			}
			string head = parts[0];
			Type type = FindType(head.Split('#')[0]);
			// A component's path starts at the scene's component; any other type's at its static members.
			object cur = typeof(Component).IsAssignableFrom(type) ? Find(head) : null;
			object owner = null;
			MemberInfo member = null;
			// A static root starts as not public, so `set` never writes through a static path.
			bool publico = cur != null;
			Type curType = type;
			for (int i = 1; i < parts.Count; i++)
			{
				owner = cur;
				if (parts[i].StartsWith("["))
				{
					int ix = int.Parse(parts[i].Substring(1));
					member = null;
					cur = cur is IList list ? list[ix] : throw new ArgumentException(path + ": not a list");
				}
				else
				{
					var flags = BindingFlags.Public | BindingFlags.NonPublic | (cur == null ? BindingFlags.Static : BindingFlags.Instance | BindingFlags.Static);
					Type t = cur?.GetType() ?? curType;
					// A field is tried before a property of the same name.
					member = (MemberInfo)t.GetField(parts[i], flags | BindingFlags.FlattenHierarchy) ?? t.GetProperty(parts[i], flags | BindingFlags.FlattenHierarchy);
					if (member == null) throw new ArgumentException(path + ": no member " + parts[i]);
					// Public stays true only while every step is a public instance field or a
					// property with a public instance getter.
					publico &= member is FieldInfo fi ? fi.IsPublic && !fi.IsStatic : ((PropertyInfo)member).GetGetMethod() is MethodInfo g && !g.IsStatic;
					cur = member is FieldInfo f ? f.GetValue(cur) : ((PropertyInfo)member).GetValue(cur);
				}
				curType = cur?.GetType();
			}
			// When the path ends in an index, member is null. DoUsuario refuses that, so `set`
			// cannot write a list element.
			return (owner, member, cur, publico);
		}

		public static object Resolve(string path) { return Walk(path).value; }

		static string Show(object v)
		{
			switch (v)
			{
				case null: return "null";
				// A GameObject prints as its activeInHierarchy, "True" or "False". A destroyed one
				// prints "null".
				case GameObject g: return g ? g.activeInHierarchy.ToString() : "null";
				// A destroyed Unity object tests false, so it prints "null" like a real null.
				case UnityEngine.Object o when !o: return "null";
				// Strings are matched before IEnumerable so they do not print as a list of
				// characters.
				case string s: return s;
				case float f: return f.ToString(CultureInfo.InvariantCulture);
				case double d: return d.ToString(CultureInfo.InvariantCulture);
				case IEnumerable e: return "[" + string.Join(", ", e.Cast<object>().Select(Show)) + "]";
				case Vector3 p: return p.x.ToString(CultureInfo.InvariantCulture) + ", " + p.y.ToString(CultureInfo.InvariantCulture) + ", " + p.z.ToString(CultureInfo.InvariantCulture);
				default: return Convert.ToString(v, CultureInfo.InvariantCulture);
			}
		}

		static object Parse(string s, Type t)
		{
			if (t == typeof(string)) return s;
			// Only "1" or "true" in any case gives true. Any other text gives false without an
			// error.
			if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
			if (t == typeof(float)) return F(s);
			// A value such as "0,330,0" works. With fewer than three parts the parse throws
			// IndexOutOfRangeException, which Execute reports.
			if (t == typeof(Vector3)) { var p = s.Split(','); return new Vector3(F(p[0]), F(p[1]), F(p[2])); }
			if (t.IsEnum) return Enum.Parse(t, s);
			return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
		}

		// What a user enters or a device moves: typed text, a toggle, a slider, a tracked or animated pose, a component's checkbox.
		static readonly string[] poses = { "position", "localPosition", "rotation", "localRotation", "eulerAngles", "localEulerAngles" };
		static bool DoUsuario(object owner, MemberInfo member)
		{
			string n = member?.Name;
			// A control is entered only while it is on screen.
			if ((owner is Selectable || owner is UITextField) && !((Component)owner).gameObject.activeInHierarchy) return false;
			// && binds tighter than ||, so each pair is one allowed case. Transform poses and any
			// component's enabled are included.
			return (owner is InputField || owner is UITextField) && n == "text" || owner is Toggle && n == "isOn" || owner is Slider && n == "value"
				|| owner is Transform && poses.Contains(n) || owner is Component && n == "enabled";
		}

		static void Set(string path, string value)
		{
			var (owner, member, _, publico) = Walk(path);
			// A refused write is printed and changes nothing.
			if (!publico || !DoUsuario(owner, member)) { Console.WriteLine("player: " + path + " is not something a user enters or a device moves"); return; }
			if (member is FieldInfo f) f.SetValue(owner, Parse(value, f.FieldType));
			else ((PropertyInfo)member).SetValue(owner, Parse(value, ((PropertyInfo)member).PropertyType));
			// A text field's end-of-edit event runs what it records.
			if (owner is InputField campo && campo.GetComponent<Edicao>() is Edicao e)
			{
				// AoEditar stores a null argument as "", so such an edit calls the method with no
				// parameters. The call comes after the write, so the method sees the new text.
				var (m, values) = Registrado(e.alvo, e.metodo, e.argumento == "" ? new string[0] : new[] { e.argumento });
				Invoke(e.alvo, m, values);
			}
		}

		// ---- events ----
		// A press: the first control on screen (active, and interactable where it is a Selectable) whose recorded call is
		// that method of that component with those arguments.
		static void Call(string target, string[] args)
		{
			// The method is whatever follows the last dot, so "Type#name.Method" is split there. A
			// target with no dot makes Substring throw ArgumentOutOfRangeException, which Execute
			// reports.
			int dot = target.LastIndexOf('.');
			string typeName = target.Substring(0, dot), method = target.Substring(dot + 1);
			string[] tn = typeName.Split('#');
			Type type = FindType(tn[0]);
			foreach (Controle ctl in Components(typeof(Controle), null))
			{
				var sel = ctl.gameObject.GetComponent<Selectable>();
				// Inactive or non-interactable controls are skipped, as they would be unpressable.
				if (!ctl.gameObject.activeInHierarchy || sel != null && !sel.interactable) continue;
				for (int k = 0; k < ctl.alvos.Length; k++)
				{
					var c = ctl.alvos[k];
					// !c skips a target that has been destroyed.
					if (ctl.metodos[k] != method || !c || !type.IsInstanceOfType(c) || !Named(c, tn.Length > 1 ? tn[1] : null)) continue;
					string[] fixo = ctl.argumentos[k] == null ? new string[0] : new[] { ctl.argumentos[k] };
					var (m, values) = Registrado(c, method, fixo);
					if (m == null || args.Length != fixo.Length) continue;
					// The typed arguments are parsed to the parameter types and must equal the
					// recorded ones. A recorded "2" for an int matches `call T.M 2`, but "2.0"
					// throws FormatException inside ChangeType.
					if (!values.SequenceEqual(m.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)))) continue;
					Invoke(c, m, values);
					// Only the first matching control runs.
					return;
				}
			}
			Console.WriteLine("player: no control on screen calls " + string.Join(" ", new[] { target }.Concat(args)));
		}

		// The public method a recorded call names (as many parameters as fixed arguments), with those arguments parsed; null where none.
		static (MethodInfo, object[]) Registrado(Component c, string metodo, string[] fixo)
		{
			// Takes the first public instance method with that name and as many parameters as
			// fixed arguments.
			var m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => x.Name == metodo && x.GetParameters().Length == fixo.Length);
			return (m, m?.GetParameters().Select((p, i) => Parse(fixo[i], p.ParameterType)).ToArray());
		}

		static void Invoke(Component c, MethodInfo m, object[] values)
		{
			object r;
			// An exception thrown by the called method is printed by its inner type, and the run
			// goes on.
			try { r = m.Invoke(c, values); }
			catch (TargetInvocationException e) { Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message); return; }
			// A method that returns IEnumerator is started as a coroutine on its component, so its
			// body runs over the following frames.
			if (r is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
		}

		static void Tap(string target)
		{
			var go = Components(target).Select(c => c.gameObject)
				.FirstOrDefault(g => g.activeInHierarchy && g.GetComponent<Collider>() is Collider col && col.enabled);
			if (go == null) { Console.WriteLine("player: no " + target + " on screen with its collider on: the touch does nothing"); return; }
			// The five messages are raised in this order to stand for one tap.
			foreach (var msg in new[] { "OnMouseEnter", "OnMouseDown", "OnMouseUpAsButton", "OnMouseUp", "OnMouseExit" })
				Engine.Raise(go, msg, null);
		}

		// The object a contact comes from: a scene object with that tag and a collider, else one made for it.
		static readonly Dictionary<string, Collider> others = new Dictionary<string, Collider>();
		static Collider Other(string tag)
		{
			// A scene object with that tag and a collider is used first.
			var held = Engine.AllObjects().FirstOrDefault(g => g.tag == tag && g.GetComponent<Collider>() != null);
			if (held != null) return held.GetComponent<Collider>();
			if (others.TryGetValue(tag, out var c) && c) return c;
			var go = new GameObject(tag) { tag = tag };
			return others[tag] = go.AddComponent<BoxCollider>();
		}

		static void Contact(string target, string prefix, string phase, string tag, bool collision)
		{
			// For example, `trigger SeryngeNeedle enter Alvo` raises OnTriggerEnter on the needle
			// with an Alvo collider.
			string suffix = phase == "enter" ? "Enter" : phase == "stay" ? "Stay" : phase == "exit" ? "Exit" : throw new ArgumentException("enter|stay|exit");
			var go = Find(target).gameObject;
			var other = Other(tag);
			// A collision gets a Collision that wraps the collider, and a trigger gets the bare
			// Collider. A false return from Raise means no receiver.
			if (!Engine.Raise(go, prefix + suffix, collision ? (object)new Collision { collider = other } : other))
				Console.WriteLine("player: nothing on " + target + " receives " + prefix + suffix);
		}
	}
}
