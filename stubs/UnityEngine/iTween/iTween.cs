// Small working replacement of the iTween tween library, written from its callers: MoveTo, MoveBy, RotateTo,
// RotateBy, ScaleTo and ValueTo run as a component on the tweened object, over game time with an ease,
// local or world; onupdate gets the value each frame, oncomplete is sent at the end.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Tipo { Move, MoveBy, Rotate, RotateBy, Scale, Value }

	Tipo tipo;
	Hashtable args;
	float duracao, espera, decorrido, anterior;
	bool local, comecou;
	Vector3 inicio, fim;
	float de, para;
	Func<float, float> ease;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		// An odd final argument is dropped here without a message, where iTween's Hash rejects an
		// odd count.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Lancar(target, Tipo.Move, args); }
	public static void MoveBy(GameObject target, Hashtable args) { Lancar(target, Tipo.MoveBy, args); }
	public static void RotateTo(GameObject target, Hashtable args) { Lancar(target, Tipo.Rotate, args); }
	public static void RotateBy(GameObject target, Hashtable args) { Lancar(target, Tipo.RotateBy, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Lancar(target, Tipo.Scale, args); }
	public static void ValueTo(GameObject target, Hashtable args) { Lancar(target, Tipo.Value, args); }

	/// <summary>Ends every tween running on the object.</summary>
	public static void Stop(GameObject target)
	{
		if (!target) return;
		foreach (var t in target.GetComponentsInChildren<iTween>(true).Where(t => t.gameObject == target)) Destroy(t);
	}

	static void Lancar(GameObject target, Tipo tipo, Hashtable args)
	{
		if (!target) return;
		// A newer move, rotation or scale tween replaces the running one of its kind.
		foreach (var t in target.GetComponentsInChildren<iTween>(true).Where(t => t.gameObject == target && Mesmo(t, tipo, args)))
			Destroy(t);
		var tw = target.AddComponent<iTween>();
		tw.tipo = tipo;
		tw.args = args;
		tw.duracao = Numero(args, "time", 1f);
		tw.espera = Numero(args, "delay", 0f);
		tw.local = args.ContainsKey("islocal") && (bool)args["islocal"];
		// Only time, delay, islocal, easetype and the keys read below take effect, so other iTween
		// keys such as speed, looptype or onstart are ignored here.
		tw.ease = Ease(args.ContainsKey("easetype") ? args["easetype"].ToString() : "easeOutExpo");
	}

	static bool Mesmo(iTween t, Tipo tipo, Hashtable args)
	{
		// Value tweens run side by side: each drives its own callbacks.
		return tipo != Tipo.Value && Grupo(t.tipo) == Grupo(tipo);
	}
	static Tipo Grupo(Tipo t) { return t == Tipo.MoveBy ? Tipo.Move : t == Tipo.RotateBy ? Tipo.Rotate : t; }

	static float Numero(Hashtable args, string key, float padrao)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key], System.Globalization.CultureInfo.InvariantCulture) : padrao;
	}

	Vector3 Atual()
	{
		switch (tipo)
		{
			case Tipo.Move: return local ? transform.localPosition : transform.position;
			case Tipo.Rotate: return local ? transform.localEulerAngles : transform.eulerAngles;
			case Tipo.Scale: return transform.localScale;
			default: return Vector3.zero;
		}
	}

	// The end value: "position"/"rotation"/"scale" (a Vector3), else x, y, z over the current one.
	Vector3 Alvo(Vector3 atual)
	{
		string chave = tipo == Tipo.Move || tipo == Tipo.MoveBy ? "position" : tipo == Tipo.Rotate || tipo == Tipo.RotateBy ? "rotation" : "scale";
		if (tipo == Tipo.MoveBy || tipo == Tipo.RotateBy) atual = Vector3.zero;
		if (args.ContainsKey(chave)) return (Vector3)args[chave];
		var r = atual;
		if (args.ContainsKey("x")) r.x = Numero(args, "x", 0);
		if (args.ContainsKey("y")) r.y = Numero(args, "y", 0);
		if (args.ContainsKey("z")) r.z = Numero(args, "z", 0);
		return r;
	}

	void Comecar()
	{
		comecou = true;
		if (tipo == Tipo.Value)
		{
			// Only numeric from and to values are read here, where iTween's ValueTo also tweens
			// Vector3 and Color values.
			de = Numero(args, "from", 0);
			para = Numero(args, "to", 0);
			return;
		}
		inicio = Atual();
		fim = Alvo(inicio);
		if (tipo == Tipo.RotateBy) fim = fim * 360f;
		if (tipo == Tipo.Rotate)
			for (int i = 0; i < 3; i++)
			{
				// The shortest way round each axis.
				float d = ((fim[i] - inicio[i]) % 360 + 540) % 360 - 180;
				fim[i] = inicio[i] + d;
			}
	}

	void Update()
	{
		decorrido += Time.deltaTime;
		if (decorrido < espera) return;
		if (!comecou) Comecar();
		float p = duracao <= 0 ? 1 : Mathf.Clamp01((decorrido - espera) / duracao);
		float e = p >= 1 ? 1 : ease(p);
		Aplicar(e);
		anterior = e;
		if (p >= 1) Terminar();
	}

	void Aplicar(float e)
	{
		switch (tipo)
		{
			case Tipo.Move:
				if (local) transform.localPosition = inicio + (fim - inicio) * e; else transform.position = inicio + (fim - inicio) * e;
				break;
			case Tipo.MoveBy:
				transform.Translate(fim * (e - anterior), Space.Self);
				break;
			case Tipo.Rotate:
				if (local) transform.localEulerAngles = inicio + (fim - inicio) * e; else transform.eulerAngles = inicio + (fim - inicio) * e;
				break;
			case Tipo.RotateBy:
				transform.Rotate(fim * (e - anterior), Space.Self);
				break;
			case Tipo.Scale:
				transform.localScale = inicio + (fim - inicio) * e;
				break;
			case Tipo.Value:
				// Only value tweens call onupdate here, whereas iTween also calls it each frame
				// for move, rotate and scale tweens.
				if (args.ContainsKey("onupdate")) Engine.Send(gameObject, args["onupdate"].ToString(), de + (para - de) * e);
				break;
		}
	}

	void Terminar()
	{
		Destroy(this);
		if (!args.ContainsKey("oncomplete")) return;
		GameObject alvo = args["oncompletetarget"] as GameObject ?? gameObject;
		// The oncomplete message goes out with no argument here, because oncompleteparams is never
		// read.
		if (alvo) Engine.Send(alvo, args["oncomplete"].ToString(), null);
	}

	// ---- ease curves ----
	static Func<float, float> Ease(string nome)
	{
		const float s = 1.70158f;
		switch (nome)
		{
			case "linear": return t => t;
			case "easeInQuad": return t => t * t;
			case "easeOutQuad": return t => 1 - (1 - t) * (1 - t);
			case "easeInOutQuad": return t => t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2;
			case "easeInBack": return t => t * t * ((s + 1) * t - s);
			case "easeOutBack": return t => { float u = t - 1; return 1 + (s + 1) * u * u * u + s * u * u; };
			case "easeOutBounce": return Quique;
			case "easeOutElastic": return t => t <= 0 ? 0 : t >= 1 ? 1 : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
			// Any other name, including iTween eases such as easeInCubic or spring, runs as
			// easeOutExpo here.
			default: return t => t >= 1 ? 1 : (float)(1 - Math.Pow(2, -10 * t));
		}
	}

	static float Quique(float t)
	{
		const float n = 7.5625f, d = 2.75f;
		if (t < 1 / d) return n * t * t;
		if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
		t -= 2.625f / d;
		return n * t * t + 0.984375f;
	}
}
