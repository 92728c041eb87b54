// The host's assets and the small tools its scene builders use. Assets are made once and shared by every scene.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The static fields below are initialised in the order they are written, so materials must be
/// declared before the Mat calls that add to it, and the two shaders before the materials that use
/// them.
/// </summary>
public static class Assets
{
	/// <summary>
	/// Every material made through Mat is added here in creation order (tile, gem, ship, mine), and
	/// Program.Show prints one line for each.
	/// </summary>
	public static List<Material> materials = new List<Material>();
	public static Shader outlined = Shader.Find("Outlined"), standard = Shader.Find("Standard");
	public static Texture rectTile = Tex("rect"), roundTile = Tex("round"), hexTile = Tex("hex");
	/// <summary>
	/// Each Mat call builds a material with the standard shader and registers it in materials.
	/// </summary>
	public static Material tile = Mat("tile", standard), gem = Mat("gem", standard), ship = Mat("ship", standard), mine = Mat("mine", standard);
	public static AudioClip menuTheme = new AudioClip("menuTheme", 120), normalTheme = new AudioClip("normalTheme", 120), eventTheme = new AudioClip("eventTheme", 60),
		engine = new AudioClip("engine", 5), glass1 = new AudioClip("glass1", 0.5f), glass2 = new AudioClip("glass2", 0.5f), whoops = new AudioClip("whoops", 0.5f),
		textIn = new AudioClip("textIn", 0.5f), good = new AudioClip("good", 0.3f), boom = new AudioClip("boom", 1), shieldIn = new AudioClip("shieldIn", 0.5f),
		shieldOut = new AudioClip("shieldOut", 0.5f), purchase = new AudioClip("purchase", 1), purchaseBad = new AudioClip("purchaseBad", 1), whoosh = new AudioClip("whoosh", 0.5f);

	/// <summary>
	/// The texture carries nothing but its name, which is what Show prints for a material's
	/// mainTexture.
	/// </summary>
	static Texture Tex(string name) { return new Texture { name = name }; }

	/// <summary>
	/// Creates the material and appends it to materials in one step, so no material made here is
	/// left out of the printed list.
	/// </summary>
	static Material Mat(string name, Shader shader)
	{
		var m = new Material(shader) { name = name };
		materials.Add(m);
		return m;
	}
}

public static partial class Scenes
{
	/// <summary>
	/// Index 0 builds the menu and 1 the game. Any other value, including 2, a negative or a large
	/// number, builds the shop: Build(-1) calls Shop().
	/// </summary>
	public static void Build(int index)
	{
		if (index == 0) Menu();
		else if (index == 1) Game();
		else Shop();
	}

	/// <summary>
	/// The parent is set before localPosition, so the position is relative to the parent. With no
	/// parent it is relative to the world, and the default position is the zero vector.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, Vector3 position = default(Vector3))
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = position;
		return go;
	}

	/// <summary>
	/// Returns the added component rather than the object, which stays reachable through the
	/// component's gameObject.
	/// </summary>
	static T Obj<T>(string name, Transform parent = null, Vector3 position = default(Vector3)) where T : Component
	{
		return Obj(name, parent, position).AddComponent<T>();
	}

	static Text Label(string name, Transform parent, string text = "")
	{
		var t = Obj<Text>(name, parent);
		t.text = text;
		return t;
	}

	/// <summary>
	/// The colour is always black, and alpha sets how much it covers: 0 gives an enabled but
	/// invisible image.
	/// </summary>
	static Image Picture(string name, Transform parent, float alpha = 1)
	{
		var im = Obj<Image>(name, parent);
		im.color = new Color(0, 0, 0, alpha);
		return im;
	}

	/// <summary>
	/// Wires onClick to the given action. This action is what Program.Run's click command invokes.
	/// </summary>
	static Button Press(string name, Transform parent, UnityAction onClick)
	{
		var b = Obj<Button>(name, parent);
		b.onClick.AddListener(onClick);
		return b;
	}

	static Toggle Switch(string name, Transform parent, UnityAction<bool> onChange)
	{
		var t = Obj<Toggle>(name, parent);
		t.onValueChanged.AddListener(onChange);
		return t;
	}

	/// <summary>
	/// The range is set here; the value itself is left as it comes.
	/// </summary>
	static Slider Scale(string name, Transform parent, float min, float max, UnityAction<float> onChange)
	{
		var s = Obj<Slider>(name, parent);
		s.minValue = min;
		s.maxValue = max;
		s.onValueChanged.AddListener(onChange);
		return s;
	}

	/// <summary>
	/// The clip and loop flag are set before Play, so a started source plays the right clip with
	/// the right looping.
	/// </summary>
	static AudioSource Sound(GameObject go, AudioClip clip, bool play, bool loop = false)
	{
		var a = go.AddComponent<AudioSource>();
		a.clip = clip;
		a.loop = loop;
		if (play) a.Play();
		return a;
	}

	static SphereCollider Sphere(GameObject go, float radius)
	{
		var c = go.AddComponent<SphereCollider>();
		c.radius = radius;
		return c;
	}

	/// <summary>
	/// Builders store what Engine.MakeAsset returns for the object as the template fields that
	/// spawners and makers are given.
	/// </summary>
	static GameObject Prefab(GameObject go) { return Engine.MakeAsset(go); }
}
