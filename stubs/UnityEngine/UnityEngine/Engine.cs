// Stand-in of the Unity engine's player loop: scenes by build index, the frame loop (Start, Update,
// coroutines, Invoke), messages, cloning, and the filling of serialized fields a scene file would set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal int lastFrame;
		internal bool done;
	}

	public static class Engine
	{
		// Entries an unassigned serialized array gets, as the scene files' arrays held.
		public const int BlankArrayLength = 20;
		static List<GameObject> objects = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<(MonoBehaviour mb, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static int pendingLevel = -1;
		static bool inFrame;
		internal static int loadedLevel = -1;
		internal static int frameCount;
		internal static float time;
		public const float FrameTime = 0.02f;

		internal static void Register(GameObject go) { objects.Add(go); }
		static bool InScene(GameObject g) { return !g.destroyed && !g.transform.root.gameObject.isPrefab; }
		internal static IEnumerable<GameObject> Live() { return objects.Where(InScene).ToList(); }
		/// <summary>Every object of the loaded scenes, inactive ones included, in the order they were made.</summary>
		public static IReadOnlyList<GameObject> AllObjects() { return objects.Where(InScene).ToList(); }

		/// <summary>Forgets every object, scene, timer and input, and opens the PlayerPrefs file given.</summary>
		public static void Reset(string prefsPath)
		{
			foreach (var g in objects) g.destroyed = true;
			objects.Clear(); blanks.Clear(); coroutines.Clear(); invokes.Clear(); scenes.Clear();
			pendingLevel = -1; loadedLevel = -1; frameCount = 0; time = 0; inFrame = false;
			Input.Clear();
			PlayerPrefs.Open(prefsPath);
		}

		public static void RegisterScene(int buildIndex, Action definition) { scenes[buildIndex] = definition; }

		internal static void LoadLevel(int index)
		{
			if (inFrame) pendingLevel = index;
			else Load(index);
		}

		static void Load(int index)
		{
			if (!scenes.ContainsKey(index)) { Debug.Log("Level " + index + " couldn't be loaded because it has not been added to the build settings."); return; }
			// The scene's objects go, with their components: a reference kept to one (from a kept object) now equals null.
			foreach (var g in objects.ToList()) if (!g.destroyed && g.transform.root.gameObject.keepOnLoad == false) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
			objects.RemoveAll(g => g.destroyed);
			coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
			invokes.RemoveAll(i => i.mb.gameObject.destroyed);
			loadedLevel = index;
			var before = new HashSet<GameObject>(objects);
			prefabs.Clear();
			scenes[index]();
			FillFields(objects.Where(g => !before.Contains(g)).Concat(prefabs).ToList());
		}

		// Prefabs made by the definition running now: assets, outside the scene.
		static List<GameObject> prefabs = new List<GameObject>();
		public static GameObject NewPrefab(string name)
		{
			var go = new GameObject(name, true);
			prefabs.Add(go);
			return go;
		}

		/// <summary>Runs one frame: Start where due, Update, coroutines, Invoke; then a pending scene load.</summary>
		public static void Frame()
		{
			// Each frame adds exactly FrameTime (0.02 s) to the clock, and this loop calls only
			// Start and Update by name, then coroutines and Invoke. In Unity the clock follows
			// real time, and the loop also runs methods such as FixedUpdate and LateUpdate.
			frameCount++;
			time += FrameTime;
			inFrame = true;
			var live = objects.Where(InScene).ToList();
			foreach (var go in live)
				foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
					if (!go.destroyed && !mb.destroyed && !mb.started && mb.enabled && go.activeInHierarchy)
					{
						mb.started = true;
						Call(mb, "Start", null, false);
					}
			foreach (var go in live)
				foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
					if (!go.destroyed && !mb.destroyed && mb.started && mb.enabled && go.activeInHierarchy)
						Call(mb, "Update", null, false);
			// A coroutine whose object is inactive is only skipped here, and it carries on once
			// the object is active again. In Unity, deactivating the object stops its coroutines
			// for good.
			foreach (var c in coroutines.ToList())
				if (!c.done && c.lastFrame != frameCount && !c.owner.gameObject.destroyed && c.owner.gameObject.activeInHierarchy)
					Advance(c);
			coroutines.RemoveAll(c => c.done || c.owner.gameObject.destroyed);
			foreach (var inv in invokes.Where(i => i.due <= time + 1e-4f).ToList())
			{
				invokes.Remove(inv);
				if (!inv.mb.gameObject.destroyed) Call(inv.mb, inv.method, null, false);
			}
			inFrame = false;
			Input.EndFrame();
			if (pendingLevel >= 0) { int l = pendingLevel; pendingLevel = -1; Load(l); }
		}

		public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }
		public static void Wait(float seconds) { RunFrames((int)Math.Ceiling(seconds / FrameTime - 1e-4)); }

		// ---- messages ----
		static MethodInfo FindMethod(Type t, string name, bool hasArg)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length == (hasArg ? 1 : 0) ? 0 : 1).FirstOrDefault();
				if (m != null) return m;
			}
			return null;
		}

		/// <summary>Calls a method by name as the engine does; a thrown exception is logged, as the engine's console would.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			var m = FindMethod(mb.GetType(), name, hasArg);
			if (m == null) return false;
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? new object[0] : new[] { Convert(arg, ps[0].ParameterType) };
			try
			{
				object r = m.Invoke(mb, args);
				if (r is IEnumerator e) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException ex) { LogException(ex.InnerException); }
			return true;
		}

		internal static object Convert(object arg, Type t)
		{
			if (arg == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t.IsInstanceOfType(arg)) return arg;
			if (t.IsEnum) return Enum.Parse(t, arg.ToString());
			return System.Convert.ChangeType(arg, t, System.Globalization.CultureInfo.InvariantCulture);
		}

		internal static void LogException(Exception e)
		{
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
			var frame = e.StackTrace?.Split('\n').FirstOrDefault(l => l.Contains(".cs:"));
			if (frame != null) Console.WriteLine("  " + frame.Trim());
		}

		internal static void SendMessage(GameObject go, string name, object arg, bool hasArg)
		{
			if (!Send(go, name, arg, hasArg)) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		/// <summary>What the engine sends when it raises an event (touch, trigger, collision): no error without a receiver.</summary>
		public static bool Raise(GameObject go, string name, object arg)
		{
			bool received = false;
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
				if (!mb.destroyed && mb.enabled && go.activeInHierarchy) received |= Call(mb, name, arg, arg != null);
			return received;
		}

		/// <summary>SendMessage that requires no receiver (as a tween's callbacks are sent).</summary>
		public static bool Send(GameObject go, string name, object arg) { return Send(go, name, arg, arg != null); }
		static bool Send(GameObject go, string name, object arg, bool hasArg)
		{
			bool received = false;
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
				if (!mb.destroyed) received |= Call(mb, name, arg, hasArg);
			return received;
		}

		// ---- coroutines and Invoke ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, lastFrame = frameCount };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			c.lastFrame = frameCount;
			while (true)
			{
				// A download completes within the frame that waits on it, so the run stays in step with the frames.
				if (c.waitingFor is WWW w) w.WaitDone();
				if (c.waitingFor is Coroutine inner && !inner.done) return;
				c.waitingFor = null;
				var top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { LogException(e); c.done = true; return; }
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; return; }
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator nested) { c.stack.Push(nested); continue; }
				// Any other yielded value, a WaitForSeconds included, resumes on the very next
				// frame here, whereas Unity holds the coroutine until the given time has passed.
				if (cur is WWW || cur is Coroutine) c.waitingFor = cur;
				return;
			}
		}

		internal static void Invoke(MonoBehaviour mb, string name, float t) { invokes.Add((mb, name, time + t)); }
		internal static void CancelInvoke(MonoBehaviour mb, string name) { invokes.RemoveAll(i => i.mb == mb && i.method == name); }

		// ---- destroy and clone ----
		internal static void DestroyObject(GameObject go)
		{
			foreach (var child in go.transform.children.ToList()) DestroyObject(child.gameObject);
			go.destroyed = true;
			foreach (var c in go.components) c.destroyed = true;
			if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
			objects.Remove(go);
		}

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			if (original is Component comp)
			{
				var cloneGo = (GameObject)Clone(comp.gameObject, pos, rot);
				return cloneGo.components[comp.gameObject.components.IndexOf(comp)];
			}
			if (!(original is GameObject src))
			{
				var o = (Object)memberwiseClone.Invoke(original, null);
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<Object, Object>();
			var copy = CloneTree(src, null, map);
			foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform))) Remap(c, map);
			copy.name = src.name + "(Clone)";
			if (pos.HasValue) copy.transform.position = pos.Value;
			if (rot.HasValue) copy.transform.rotation = rot.Value;
			return copy;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag };
			go.activeSelfValue = src.activeSelfValue;
			map[src] = go;
			go.components.Clear();
			foreach (var c in src.components)
			{
				Component copy;
				if (c is Transform t)
				{
					copy = (Transform)Activator.CreateInstance(t.GetType(), true);
					var ct = (Transform)copy;
					ct.localPosition = t.localPosition; ct.localRotation = t.localRotation; ct.localScale = t.localScale;
					if (t is RectTransform rt) { ((RectTransform)ct).anchoredPosition = rt.anchoredPosition; ((RectTransform)ct).sizeDelta = rt.sizeDelta; }
					if (parent != null) { ct.parentT = parent; parent.children.Add(ct); }
				}
				else
				{
					copy = (Component)memberwiseClone.Invoke(c, null);
					if (copy is MonoBehaviour mb) mb.started = false;
				}
				copy.go = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "go") continue;
					object v = f.GetValue(c);
					// Only Object references and arrays are remapped or copied. A List or an
					// instance of a serializable class stays shared between the original and the
					// clone here, whereas Unity's Instantiate gives the clone its own copy.
					if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
					else if (v is Array a)
					{
						// Serialized arrays are copied with the object, as the engine's cloning does.
						var copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var ne)) copy.SetValue(ne, i);
						f.SetValue(c, copy);
					}
				}
		}

		// ---- what a scene file sets ----
		static HashSet<GameObject> blanks = new HashSet<GameObject>();
		/// <summary>Whether the object is a blank placeholder that the filling made.</summary>
		public static bool IsBlank(GameObject go) { return blanks.Contains(go); }
		static bool IsGameType(Type t) { return t.Assembly != typeof(Engine).Assembly; }

		static IEnumerable<FieldInfo> SerializedFields(Type t)
		{
			var stop = typeof(MonoBehaviour);
			for (; t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						yield return f;
		}

		static void FillFields(List<GameObject> made)
		{
			var sceneComponents = made.Where(InScene).SelectMany(g => g.components).ToList();
			var queue = new Queue<(GameObject go, int depth)>(made.Select(g => (g, 0)));
			while (queue.Count > 0)
			{
				var (go, depth) = queue.Dequeue();
				foreach (var c in go.components.OfType<MonoBehaviour>().Where(c => IsGameType(c.GetType())).ToList())
					FillObject(c, sceneComponents, made, depth, queue);
			}
		}

		static void FillObject(object target, List<Component> scene, List<GameObject> made, int depth, Queue<(GameObject, int)> queue)
		{
			foreach (var f in SerializedFields(target.GetType()))
			{
				object v = f.GetValue(target);
				Type ft = f.FieldType;
				if (ft == typeof(string)) { if (v == null) f.SetValue(target, ""); }
				else if (ft.IsArray)
				{
					if (v != null) continue;
					var et = ft.GetElementType();
					var arr = Array.CreateInstance(et, BlankArrayLength);
					for (int i = 0; i < arr.Length; i++) arr.SetValue(Blank(et, f.Name + i, null, made, depth, queue), i);
					f.SetValue(target, arr);
				}
				else if (v == null && (typeof(Object).IsAssignableFrom(ft) || IsPlainSerializable(ft)))
					f.SetValue(target, Blank(ft, f.Name, scene, made, depth, queue));
				else if (v != null && IsPlainSerializable(ft) && depth < 3) FillObject(v, scene, made, depth + 1, queue);
			}
		}

		static bool IsPlainSerializable(Type t) { return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null && IsGameType(t); }

		/// <summary>
		/// A serialized reference that Unity would leave unassigned (null) gets one of three things
		/// here: the single matching game script in the scene, a new blank placeholder object, or a
		/// fresh instance. Past the depth limit it gets null.
		/// </summary>
		static object Blank(Type t, string name, List<Component> scene, List<GameObject> made, int depth, Queue<(GameObject, int)> queue)
		{
			if (t == typeof(string)) return "";
			if (t.IsValueType) return Activator.CreateInstance(t);
			if (IsPlainSerializable(t))
			{
				object o = Activator.CreateInstance(t);
				if (depth < 3) FillObject(o, scene, made, depth + 1, queue);
				return o;
			}
			if (typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject))
			{
				// One of the game's own scripts that the scene holds once is linked; engine parts (texts, images...) are never guessed.
				if (scene != null && IsGameType(t))
				{
					var held = scene.Where(c => !c.destroyed && t.IsInstanceOfType(c)).ToList();
					if (held.Count == 1) return held[0];
				}
				if (depth >= 2) return null;
				var parent = new GameObject("(blank)");
				var go = new GameObject(name);
				go.transform.SetParent(parent.transform, false);
				made.Add(parent); made.Add(go);
				blanks.Add(go);
				queue.Enqueue((go, depth + 1));
				if (t == typeof(GameObject)) return go;
				if (t == typeof(Transform)) return go.transform;
				var comp = go.GetComponent(t) ?? go.AddComponent(t);
				// A blank stand-in of one of the game's own scripts carries its type but does not run.
				if (comp is Behaviour b && IsGameType(t)) b.enabled = false;
				return comp;
			}
			if (typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				var o = (Object)Activator.CreateInstance(t, true);
				o.name = name;
				return o;
			}
			return null;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	// The components added with this one when it is added (AddComponent), as the engine does.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public readonly Type m_Type0; public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; } }

	public static class Time
	{
		public static float time { get { return Engine.time; } }
		/// <summary>
		/// deltaTime is fixed at FrameTime (0.02) in this stub, unlike Unity, where it is the
		/// measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return Engine.FrameTime; } }
	}
}
