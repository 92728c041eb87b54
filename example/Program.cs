// The start: plays the engine player's part. Builds the scenes, runs their frames and turns typed commands into input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// The first argument names the prefs file, with "playerprefs.txt" as the default. Commands are
	/// read until the game quits or input ends, and the exit code is always 0.
	/// </summary>
	public static int Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : "playerprefs.txt");
		string line;
		// quit is tested before each read, so once a command makes the game quit, no further line
		// is consumed.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Console.Write(Run(line));
		return 0;
	}

	// Loads the prefs, hands the scene builders to the engine and loads scene 0.
	public static void Start(string prefsFile)
	{
		// Prefs are loaded before the first scene is built.
		PlayerPrefs.Load(prefsFile);
		Engine.quit = false;
		// The builder must be set before LoadScene, which goes through it to build scene 0.
		Engine.sceneBuilder = Scenes.Build;
		Engine.LoadScene(0);
	}

	public static void Frames(int count)
	{
		// Stops early when a frame sets quit: Frames(100) may run fewer than 100 frames.
		for (int i = 0; i < count && !Engine.quit; i++) Engine.Frame();
	}

	/// <summary>
	/// Each call runs exactly one frame with exactly one touch, then clears the list so the next
	/// frame sees no touch.
	/// </summary>
	static void Touch(TouchPhase phase, float x, float y)
	{
		Input.touches.Clear();
		Input.touches.Add(new UnityEngine.Touch { phase = phase, position = new Vector2(x, y) });
		Frames(1);
		Input.touches.Clear();
	}

	/// <summary>
	/// Returns null both when no object has the name and when the object lacks a T component.
	/// </summary>
	public static T Named<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<T>();
	}

	// Runs one command line and returns what it prints.
	public static string Run(string line)
	{
		// Splits on spaces and tabs and drops empty entries; a blank line or one starting with "#"
		// prints nothing.
		string[] p = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0 || p[0].StartsWith("#")) return "";
		// n holds every word after the command, including the name, and any word that is not a
		// number becomes NaN. For "slide Sensitivity 2", n is [NaN, 2], which is why slide checks
		// only n[1].
		float[] n = p.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
		string name = p.Length > 1 ? p[1] : "";
		switch (p[0])
		{
			// Seconds become frames at 60 a second: "wait 1.5" runs 90 frames, and "wait 0.001"
			// rounds to 0 frames.
			case "wait" when n.Length == 1 && !float.IsNaN(n[0]):
				Frames((int)Math.Round(n[0] * 60));
				break;
			case "click":
				Button button = Named<Button>(name);
				Toggle toggle = Named<Toggle>(name);
				// A button is looked for first, so a toggle is flipped only when the object has no
				// button; a disabled button is reported and not pressed.
				if (button != null && !button.enabled) return "button " + name + " is disabled\n";
				if (button != null) button.onClick.Invoke();
				else if (toggle != null) toggle.isOn = !toggle.isOn;
				else return "no button or toggle named " + name + "\n";
				break;
			case "slide" when n.Length == 2 && !float.IsNaN(n[1]):
				Slider slider = Named<Slider>(name);
				if (slider == null) return "no slider named " + name + "\n";
				slider.value = n[1];
				break;
			// The tilt stays in Input.acceleration for every later frame until the next tilt.
			case "tilt" when n.Length == 3 && !n.Any(float.IsNaN):
				Input.acceleration = new Vector3(n[0], n[1], n[2]);
				break;
			// Exactly one word must follow; the key stays held through later frames until release
			// removes it.
			case "hold" when p.Length == 2:
				Input.keys.Add(name);
				break;
			case "release" when p.Length == 2:
				Input.keys.Remove(name);
				break;
			// A tap takes two frames: Began, then Ended at the same point.
			case "tap" when n.Length == 2 && !n.Any(float.IsNaN):
				Touch(TouchPhase.Began, n[0], n[1]);
				Touch(TouchPhase.Ended, n[0], n[1]);
				break;
			// A swipe takes 12 frames: Began at the start, ten Moved steps at tenths of the way,
			// then Ended at the end. For "swipe 0 0 100 0", the moves fall at x = 10, 20, …, 100.
			case "swipe" when n.Length == 4 && !n.Any(float.IsNaN):
				Touch(TouchPhase.Began, n[0], n[1]);
				for (int i = 1; i <= 10; i++) Touch(TouchPhase.Moved, n[0] + (n[2] - n[0]) * i / 10, n[1] + (n[3] - n[1]) * i / 10);
				Touch(TouchPhase.Ended, n[2], n[3]);
				break;
			case "show":
				return Show();
			// Known commands whose guard fails also land here, so "wait" with no number prints
			// "unknown command: wait".
			default:
				return "unknown command: " + line.Trim() + "\n";
		}
		return Engine.quit ? "the game quit\n" : "";
	}

	static string Alpha(Color c) { return c.a.ToString("0.00", CultureInfo.InvariantCulture); }
	/// <summary>
	/// Up to three decimals with trailing zeros dropped: 2 prints "2", 0.5 prints "0.5" and 1.23456
	/// prints "1.235".
	/// </summary>
	static string F(float f) { return f.ToString("0.###", CultureInfo.InvariantCulture); }

	// Prints the screen as text.
	public static string Show()
	{
		var s = new StringBuilder();
		s.AppendLine("== scene " + Application.loadedLevelName + ", time " + F(UnityEngine.Time.time) + " s");
		// The world objects are counted by key and kept sorted, so the "world:" line lists them in
		// key order.
		var world = new SortedDictionary<string, int>();
		var playing = new List<string>();
		string ship = null;
		foreach (GameObject go in Engine.Live())
		{
			AudioSource audio = go.GetComponent<AudioSource>();
			if (audio != null && audio.isPlaying) playing.Add(go.name + " (" + audio.clip.name + ")");
			// Objects outside the canvas are only counted, under their name plus " (lit)" when an
			// enabled light is on them. Three gems with one lit print "gem x2" and "gem (lit) x1".
			if (!IsUi(go.transform))
			{
				Light light = go.GetComponent<Light>();
				string key = go.name + (light != null && light.enabled ? " (lit)" : "");
				world[key] = world.TryGetValue(key, out int c) ? c + 1 : 1;
				// If several objects carry the Player tag, the last one visited sets the line.
				if (go.tag == "Player") ship = "ship at " + go.transform.localPosition;
				continue;
			}
			var parts = new List<string>();
			Text t = go.GetComponent<Text>();
			Image im = go.GetComponent<Image>();
			Toggle tg = go.GetComponent<Toggle>();
			Slider sl = go.GetComponent<Slider>();
			Button b = go.GetComponent<Button>();
			if (t != null && t.enabled) parts.Add("text \"" + t.text + "\" alpha " + Alpha(t.color));
			// The width is added only when it is not zero, as for the time bar's 800.
			if (im != null && im.enabled) parts.Add("image fill " + F(im.fillAmount) + " alpha " + Alpha(im.color) + (im.rectTransform.sizeDelta.x != 0 ? " width " + F(im.rectTransform.sizeDelta.x) : ""));
			if (tg != null) parts.Add(tg.isOn ? "on" : "off");
			if (sl != null) parts.Add("value " + F(sl.value));
			if (b != null) parts.Add(b.enabled ? "button" : "button (disabled)");
			if (parts.Count > 0 && go.transform.localPosition != Vector3.zero) parts.Add("at " + go.transform.localPosition);
			// A UI object with none of these parts, such as the Canvas itself or an empty holder,
			// prints nothing.
			if (parts.Count > 0) s.AppendLine("ui " + go.name + ": " + string.Join(", ", parts));
		}
		Camera cam = Camera.main;
		// With no main camera, the camera and effect lines are left out.
		if (cam != null)
		{
			s.AppendLine("camera at " + cam.transform.position + ", background " + cam.backgroundColor);
			FastBloom bloom = cam.GetComponent<FastBloom>();
			Crease cr = cam.GetComponent<Crease>();
			MotionBlur mb = cam.GetComponent<MotionBlur>();
			EdgeDetectEffectNormals ed = cam.GetComponent<EdgeDetectEffectNormals>();
			if (bloom != null && bloom.enabled) s.AppendLine("effect FastBloom");
			if (cr != null && cr.enabled) s.AppendLine("effect Crease intensity " + F(cr.intensity));
			if (mb != null && mb.enabled) s.AppendLine("effect MotionBlur blurAmount " + F(mb.blurAmount));
			if (ed != null && ed.enabled) s.AppendLine("effect EdgeDetectEffectNormals sensitivityDepth " + F(ed.sensitivityDepth) + " edgesOnly " + F(ed.edgesOnly) + " sampleDist " + F(ed.sampleDist));
		}
		if (ship != null) s.AppendLine(ship);
		s.AppendLine("fog " + (RenderSettings.fog ? "on" : "off") + ", colour " + RenderSettings.fogColor + ", density " + F(RenderSettings.fogDensity) + ", from " + F(RenderSettings.fogStartDistance) + " to " + F(RenderSettings.fogEndDistance));
		foreach (Material m in Assets.materials)
			s.AppendLine("material " + m.name + ": shader " + (m.shader == null ? "none" : m.shader.name) + ", colour " + m.color + ", texture " + (m.mainTexture == null ? "none" : m.mainTexture.name));
		s.AppendLine("world: " + string.Join(", ", world.Select(w => w.Key + " x" + w.Value)));
		s.AppendLine("playing: " + string.Join(", ", playing));
		s.AppendLine("sounds started: " + string.Join(", ", AudioSource.started));
		// Clearing after printing means each show lists only the sounds started since the previous
		// show.
		AudioSource.started.Clear();
		return s.ToString();
	}

	/// <summary>
	/// Walks up from the object itself through its parents, so the Canvas counts as UI along with
	/// everything beneath it.
	/// </summary>
	static bool IsUi(Transform t)
	{
		for (; t != null; t = t.parent)
			if (t.name == "Canvas") return true;
		return false;
	}
}
