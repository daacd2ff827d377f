// Stand-in for the iTween tween library: the calls that the game makes. Moves and scales really happen
// over the given time, frame by frame, with linear easing; "looptype" "pingPong" goes back and forth
// for ever. A new move or scale on an object replaces the one running there; tweens of an object that
// is deactivated end.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween {
	public enum EaseType { easeInBack, easeOutBack }

	class Tween {
		public GameObject target;
		public bool scale, pingPong;
		public Vector3 from, to;
		public float time, elapsed;
	}

	static List<Tween> tweens = new List<Tween>();

	static iTween() {
		Engine.Tick += Advance;
	}

	public static void Init(GameObject target) {
	}

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Add(target, false, target.transform.position, (Vector3)args["position"], args);
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) {
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveFrom(GameObject target, Hashtable args) {
		Add(target, false, (Vector3)args["position"], target.transform.position, args);
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		Add(target, true, target.transform.localScale, (Vector3)args["scale"], args);
	}

	public static void ScaleFrom(GameObject target, Hashtable args) {
		Add(target, true, (Vector3)args["scale"], target.transform.localScale, args);
	}

	public static void Stop(GameObject target) {
		tweens.RemoveAll(t => t.target == target);
	}

	static void Add(GameObject target, bool scale, Vector3 from, Vector3 to, Hashtable args) {
		tweens.RemoveAll(t => t.target == target && t.scale == scale);
		Tween tween = new Tween { target = target, scale = scale, from = from, to = to, time = System.Convert.ToSingle(args["time"]), pingPong = "pingPong".Equals(args["looptype"]) };
		tweens.Add(tween);
		Set(tween, 0);
	}

	static void Set(Tween tween, float k) {
		Vector3 value = tween.from + (tween.to - tween.from) * k;
		if (tween.scale) {
			tween.target.transform.localScale = value;
		} else {
			tween.target.transform.position = value;
		}
	}

	static void Advance() {
		foreach (Tween tween in tweens.ToArray()) {
			if (!tween.target.activeSelf) {
				tweens.Remove(tween);
				continue;
			}
			tween.elapsed += Time.deltaTime;
			float k = tween.elapsed >= tween.time ? 1 : tween.elapsed / tween.time;
			Set(tween, k);
			if (k == 1 && tween.pingPong) {
				Vector3 from = tween.from;
				tween.from = tween.to;
				tween.to = from;
				tween.elapsed = 0;
			} else if (k == 1) {
				tweens.Remove(tween);
			}
		}
	}
}
