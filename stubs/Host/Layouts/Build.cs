// Stand-in for the scene editor: small helpers the layouts use to lay out objects, as a scene file would hold them.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public static partial class Layouts {

	// An object under parent (null: a root of the scene), at a local position.
	static GameObject Obj(string name, GameObject parent = null, Vector3 pos = default(Vector3), bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = pos;
		if (!active)
			go.SetActive(false);
		return go;
	}

	static T Add<T>(GameObject parent, string name, bool active = true) where T : Component
	{
		return Obj(name, parent, default(Vector3), active).AddComponent<T>();
	}

	// A UI text.
	static Text Label(GameObject parent, string name, string text = "", bool active = true)
	{
		Text t = Add<Text>(parent, name, active);
		t.text = text;
		return t;
	}

	// A UI button whose onClick the scene binds to a handler.
	static Button Btn(GameObject parent, string name, UnityAction onClick, bool active = true)
	{
		Button b = Add<Button>(parent, name, active);
		Add<Image>(b.gameObject, "Image");
		if (onClick != null)
			b.onClick.AddListener(onClick);
		return b;
	}

	// A box collider of that size, a trigger or not.
	static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
	{
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = size;
		c.isTrigger = trigger;
		return c;
	}
}
