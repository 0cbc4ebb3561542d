// Stand-in for the Unity player's input and screen: runs the host's commands on the loaded scene
// (frames, click, call, press, input, place, load, show, prefs) and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class HostRunner {

	readonly TextWriter output;
	int logShown;
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	public HostRunner(TextWriter output)
	{
		this.output = output;
		Layouts.RegisterAll();
	}

	// The player starts with the first scene (Menu), whose start loads the saved progress, then opens SCENE.
	public void Start(string scene)
	{
		Run("load Menu");
		if (scene != "Menu")
			Run("load " + scene);
	}

	public void Run(string line)
	{
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
			return;
		try {
			Execute(w);
		} catch (Exception e) {
			if (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			output.WriteLine("error: " + line.Trim() + ": " + e.GetType().Name + ": " + e.Message);
		}
	}

	void Execute(string[] w)
	{
		switch (w[0]) {
		case "frames": Frames(int.Parse(w[1])); break;
		case "click": Click(w[1]); break;
		case "call": Call(w[1], w[2], w.Skip(3).ToArray()); break;
		// Unity's GUI class has no Press; pressing a drawn control by its text works only through
		// this stub's GUI.
		case "press": GUI.Press(Rest(w, 1)); break;
		// Unity's Input is read-only; SetAxis, PressButton, PressKey, SetTouch, SetMouse and
		// SetAcceleration exist only in this stub.
		case "axis": Input.SetAxis(w[1], F(w[2])); break;
		case "button": Input.PressButton(w[1]); break;
		case "key": Input.PressKey(w[1]); break;
		case "touch": Input.SetTouch(int.Parse(w[1]), new Vector2(F(w[2]), F(w[3])), (TouchPhase)Enum.Parse(typeof(TouchPhase), w[4], true)); break;
		case "mouse": Input.SetMouse(new Vector2(F(w[1]), F(w[2])), w[3] == "down"); break;
		case "tilt": Input.SetAcceleration(new Vector3(F(w[1]), F(w[2]), F(w[3]))); break;
		case "place": Place(w); break;
		case "load": SceneManager.LoadScene(w[1]); Frames(1); break;
		case "show": Show(); break;
		case "prefs": Prefs(); break;
		default: output.WriteLine("error: unknown command " + w[0]); break;
		}
	}

	static string Rest(string[] w, int from)
	{
		return string.Join(" ", w.Skip(from));
	}

	static float F(string s)
	{
		return float.Parse(s, Inv);
	}

	public void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			Engine.Frame();
	}

	// An object of the scene by name or by path "Parent/Child", active or not.
	public static GameObject FindObject(string name)
	{
		string[] path = name.Split('/');
		foreach (GameObject go in Object.FindObjectsOfType<GameObject>(true)) {
			Transform t = go.transform;
			bool match = true;
			for (int i = path.Length - 1; i >= 0 && match; i--, t = t == null ? null : t.parent)
				match = t != null && t.name == path[i];
			if (match)
				return go;
		}
		return null;
	}

	GameObject Need(string name)
	{
		GameObject go = FindObject(name);
		if (go == null)
			throw new ArgumentException("no object " + name);
		return go;
	}

	void Click(string name)
	{
		GameObject go = Need(name);
		Button b = go.GetComponent<Button>();
		if (b == null)
			throw new ArgumentException(name + " has no Button");
		if (!go.activeInHierarchy || !b.interactable) {
			output.WriteLine("can't press " + name + (go.activeInHierarchy ? " (not interactable)" : " (not shown)"));
			return;
		}
		b.onClick.Invoke();
	}

	void Call(string name, string method, string[] args)
	{
		GameObject go = Need(name);
		string[] cm = method.Split('.');
		Component c = go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == cm[0]);
		if (c == null)
			throw new ArgumentException(name + " has no " + cm[0]);
		MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
			.FirstOrDefault(x => x.Name == cm[1] && x.GetParameters().Length == args.Length);
		if (m == null)
			throw new ArgumentException(cm[0] + " has no " + cm[1] + " taking " + args.Length + " arguments");
		ParameterInfo[] ps = m.GetParameters();
		object[] values = new object[args.Length];
		for (int i = 0; i < args.Length; i++)
			values[i] = Convert(args[i], ps[i].ParameterType);
		object r = m.Invoke(c, values);
		if (r != null)
			output.WriteLine(cm[1] + " -> " + r);
	}

	static object Convert(string s, Type t)
	{
		if (t == typeof(Color)) {
			string[] p = s.Split(',');
			return new Color(F(p[0]), F(p[1]), F(p[2]), p.Length > 3 ? F(p[3]) : 1f);
		}
		if (t == typeof(GameObject))
			return FindObject(s);
		if (t.IsEnum)
			return Enum.Parse(t, s, true);
		return System.Convert.ChangeType(s, t, Inv);
	}

	void Place(string[] w)
	{
		Transform t = Need(w[1]).transform;
		t.position = new Vector3(F(w[2]), F(w[3]), F(w[4]));
		if (w.Length > 5)
			t.rotation = Quaternion.Euler(0, F(w[5]), 0);
		Rigidbody rb = t.GetComponent<Rigidbody>();
		if (rb != null) {
			rb.velocity = Vector3.zero;
			rb.angularVelocity = Vector3.zero;
		}
	}

	public void Show()
	{
		output.WriteLine("scene " + SceneManager.GetActiveScene().name);
		IEnumerable<string> roots = Object.FindObjectsOfType<GameObject>()
			.Where(g => g.transform.parent == null).Select(g => g.name).Distinct();
		output.WriteLine("  objects: " + string.Join(", ", roots));
		output.WriteLine(string.Format(Inv, "  Config: COINS={0} CAR={1} TIRE={2} RENDERER={3} Step={4} MissionStep={5} currentScore={6}",
			Config.COINS, Config.CAR, Config.TIRE, Config.RENDERER, Config.Step, Config.MissionStep, Config.currentScore));
		GameObject player = GameObject.Find("Player");
		if (player != null)
			output.WriteLine(string.Format(Inv, "  Player at {0:F1} {1:F1} {2:F1} yaw {3:F0}", player.transform.position.x,
				player.transform.position.y, player.transform.position.z, player.transform.eulerAngles.y));
		// Unity's GUI keeps no record of what it drew; GUI.Drawn is this stub's list, and only
		// records with text or of kind Button are printed.
		foreach (GUI.Record r in GUI.Drawn)
			if (!string.IsNullOrEmpty(r.text) || r.kind == "Button")
				output.WriteLine("  gui " + r.kind + " \"" + (r.text ?? "").Replace("\n", "\\n") + "\"" + (string.IsNullOrEmpty(r.style) ? "" : " [" + r.style + "]"));
		foreach (GUIText t in Object.FindObjectsOfType<GUIText>())
			if (t.isActiveAndEnabled && !string.IsNullOrEmpty(t.text))
				output.WriteLine("  guitext " + t.name + ": " + t.text);
		foreach (Text t in Object.FindObjectsOfType<Text>())
			if (t.isActiveAndEnabled && !string.IsNullOrEmpty(t.text))
				output.WriteLine("  text " + t.name + ": " + t.text.Replace("\n", "\\n"));
		// Unity's Debug keeps no list of logged lines; Debug.Lines is this stub's, and logShown
		// keeps a line from being printed again by a later Show.
		for (; logShown < Debug.Lines.Count; logShown++)
			output.WriteLine("  log " + Debug.Lines[logShown]);
	}

	public void Prefs()
	{
		// Unity's PlayerPrefs cannot list its keys; PlayerPrefs.All exists only in this stub.
		foreach (KeyValuePair<string, string> p in PlayerPrefs.All)
			output.WriteLine("pref " + p.Key + " = " + p.Value);
	}
}
