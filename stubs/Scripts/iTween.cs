// Stand-in for iTween: ScaleTo, MoveTo and ShakePosition tweens run by frames, with Hash and Stop.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	// Accepted and ignored: every tween is linear.
	public enum EaseType { linear, spring }

	// The live tweens, one component each.
	static List<iTween> tweens = new List<iTween>();

	string kind;	// "scale", "position" or "shake"
	Vector3 from, to;	// for a shake, to holds the ±x and ±y range
	float time, elapsed;
	bool loop;
	string oncomplete;
	GameObject oncompletetarget;

	static public Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	static public void ScaleTo (GameObject target, Hashtable args) { Launch(target, "scale", (Vector3)args["scale"], args); }

	static public void MoveTo (GameObject target, Hashtable args) { Launch(target, "position", (Vector3)args["position"], args); }

	static public void ShakePosition (GameObject target, Hashtable args)
	{
		Launch(target, "shake", new Vector3(Get(args, "x", 0f), Get(args, "y", 0f), 0f), args);
	}

	// Ends the object's tweens without oncomplete; a shaken object goes back to where it started.
	static public void Stop (GameObject target)
	{
		foreach (iTween t in Live(target, null)) t.Finish(false);
	}

	static List<iTween> Live (GameObject target, string kind)
	{
		tweens.RemoveAll(t => t == null);
		return tweens.FindAll(t => t.gameObject == target && (kind == null || t.kind == kind));
	}

	static float Get (Hashtable args, string key, float def)
	{
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : def;
	}

	static void Launch (GameObject target, string kind, Vector3 to, Hashtable args)
	{
		// A new tween replaces a running one of the same kind.
		foreach (iTween old in Live(target, kind)) old.Finish(false);

		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.from = (kind == "scale") ? target.transform.localScale : target.transform.position;
		t.to = to;
		t.time = Get(args, "time", 1f);
		t.loop = "loop".Equals(args["looptype"]);
		t.oncomplete = args["oncomplete"] as string;
		t.oncompletetarget = args["oncompletetarget"] as GameObject;
		tweens.Add(t);
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		if (!loop && elapsed >= time) Finish(true);
		else if (kind == "shake") Set(from + new Vector3(Random.Range(-to.x, to.x), Random.Range(-to.y, to.y), 0f));
		else Set(Vector3.Lerp(from, to, elapsed / time));
	}

	void Set (Vector3 v)
	{
		if (kind == "scale") transform.localScale = v;
		else transform.position = v;
	}

	void Finish (bool complete)
	{
		tweens.Remove(this);
		if (kind == "shake") Set(from);
		else if (complete) Set(to);
		if (complete && oncomplete != null) (oncompletetarget ?? gameObject).SendMessage(oncomplete);
		Destroy(this);
	}
}
