/*
 * Parses a command line and runs it against the scene, advancing time only through Engine.Step in
 * 1/60 s frames. load, tap, key, wait and drag step frames, while pref, level, move, send and show
 * do not. Any exception from a command is printed as an error line and the next line still runs.
 * Get and the show commands use reflection, so they can print private members too.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

// Does Unity's part for the game's scripts: loads a scene built in code, runs frames at 60 a
// second and passes the player's input in. One command a line; '#' starts a comment.
public class Host {
	const float FRAME = 1f / 60f;
	/// <summary>
	/// FlattenHierarchy covers inherited public and protected statics only, so private base members
	/// still need the walk in Get.
	/// </summary>
	const BindingFlags ALL = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

	public static void Run(string line) {
		// Text after '#' is dropped and the rest is split on any whitespace: '  tap BtnFire #
		// shoot' gives tap and BtnFire.
		string[] w = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return;
		}
		try {
			Do(w);
		} catch (Exception e) {
			// Missing words show up here as index errors, and an exception thrown inside a
			// reflected call is unwrapped to its cause.
			Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
		}
	}

	static void Do(string[] w) {
		switch (w[0]) {
		case "pref": PlayerPrefs.SetInt(w[1], int.Parse(w[2])); break;
		// Takes effect at the next load, when GameplayScene.Build reads it.
		case "level": Constants.Selected_Level = int.Parse(w[1]); break;
		case "load": Load(w[1]); break;
		case "wait": Wait(F(w[1])); break;
		case "tap": Tap(Named(w[1]).GetComponent<tk2dUIItem>()); break;
		case "send": Send(Named(w[1]), w[2], w.Length > 3 ? w[3] : null); break;
		case "drag": Drag(F(w[1]), F(w[2]), int.Parse(w[3])); break;
		case "key":
			// Only Space is driven: any third word other than 'down' releases it, and one frame is
			// stepped either way.
			if (w[2] == "down") {
				Input.SetKeyDown(KeyCode.Space);
			} else {
				Input.SetKeyUp(KeyCode.Space);
			}
			Engine.Step(FRAME);
			break;
		case "move": Named(w[1]).transform.position = new Vector3(F(w[2]), F(w[3]), F(w[4])); break;
		case "show":
			if (w.Length > 1) {
				ShowObject(Named(w[1]));
			} else {
				Show();
			}
			break;
		default: throw new Exception("unknown command " + w[0]);
		}
	}

	static float F(string s) {
		// Invariant culture, so '0.5' parses the same under any locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	public static void Load(string scene) {
		switch (scene) {
		case "gameplay": Engine.LoadScene(GameplayScene.Build); break;
		case "menu": Engine.LoadScene(Scenes.Menu); break;
		case "store": Engine.LoadScene(Scenes.Store); break;
		default: throw new Exception("unknown scene " + scene);
		}
		Engine.Step(FRAME);
	}

	public static void Wait(float seconds) {
		// Rounds to whole frames: 1.5 s gives 90, 0.005 s gives 0, and a negative time steps
		// nothing.
		for (int i = (int)Math.Round(seconds * 60f); i > 0; i--) {
			Engine.Step(FRAME);
		}
	}

	public static GameObject Named(string name) {
		GameObject go = Engine.Find(name);
		if (go == null) {
			throw new Exception("no object " + name);
		}
		return go;
	}

	// A tap holds the button for one frame.
	public static void Tap(tk2dUIItem item) {
		item.Click();
		Engine.Step(FRAME);
		item.Release();
	}

	static void Send(GameObject go, string method, string arg) {
		if (arg == null) {
			go.SendMessage(method);
			return;
		}
		// The first component with a one-parameter method of that name decides how the text is
		// converted.
		MethodInfo m = go.GetComponents<Component>().Select(c => c.GetType().GetMethod(method, ALL)).FirstOrDefault(x => x != null && x.GetParameters().Length == 1);
		if (m == null) {
			throw new Exception("no method " + method + " taking an argument on " + go.name);
		}
		Type t = m.GetParameters()[0].ParameterType;
		// Only Vector3 uses the comma split, so '1,0,2.5' becomes (1, 0, 2.5); enums parse by
		// member name and other types go through Convert.ChangeType.
		string[] xyz = arg.Split(',');
		if (t == typeof(Vector3)) {
			go.SendMessage(method, new Vector3(F(xyz[0]), F(xyz[1]), F(xyz[2])));
			return;
		}
		go.SendMessage(method, t.IsEnum ? Enum.Parse(t, arg) : Convert.ChangeType(arg, t, CultureInfo.InvariantCulture));
	}

	static void Drag(float dx, float dy, int frames) {
		// One finger-down, then one drag delta per frame: 'drag 2 0 30' sends (2, 0) thirty times;
		// with 0 frames only the finger-down happens.
		DragRecognizer drag = Object.FindObjectOfType<MouseLook>().drag;
		drag.GetComponent<FingerDownDetector>().RaiseFingerDown();
		for (int i = 0; i < frames; i++) {
			drag.RaiseDrag(new Vector2(dx, dy));
			Engine.Step(FRAME);
		}
	}

	public static object Get(object o, string field) {
		Type t = o as Type ?? o.GetType();
		// Walks up the base types, since reflection does not return a base class's private fields
		// from a derived type; returns null if nothing matches.
		for (; t != null; t = t.BaseType) {
			FieldInfo f = t.GetField(field, ALL);
			if (f != null) {
				return f.GetValue(o is Type ? null : o);
			}
			PropertyInfo p = t.GetProperty(field, ALL);
			if (p != null) {
				return p.GetValue(o is Type ? null : o);
			}
		}
		return null;
	}

	static string V(Vector3 v) {
		// Up to two decimals with trailing zeros dropped: 2.004 prints as 2 and 1.5 as 1.5.
		return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z);
	}

	static void Show() {
		Console.WriteLine("level " + Constants.Selected_Level + " " + (LMC.currentLevelData != null ? LMC.currentLevelData.missionType.ToString() : "-"));
		Console.WriteLine("enemies remaining " + LMC.g_enemyUnitsRemaining + ", in scene " + LMC.totalEnemyUnitsInScene + ", level over " + Constants.IsLevelOver + ", gameplay over " + LMC.gameplayOver);
		foreach (GameObject go in Engine.Objects) {
			EnemyScript e = go.GetComponent<EnemyScript>();
			if (e != null) {
				Console.WriteLine("  " + go.name + " health " + ((EnemyDO)Get(e, "myData")).health + (e.IsAlive ? " alive" : " dead") + " at " + V(go.transform.position));
			}
		}
		PlayerScript player = Object.FindObjectOfType<PlayerScript>();
		MouseLook look = Object.FindObjectOfType<MouseLook>();
		Console.WriteLine("player health " + HealthManager.HealthValue + (player != null ? ", shield " + Get(player, "isShieldEnabled") : ""));
		if (look != null) {
			Console.WriteLine("magazine " + look.gunBullets.text + look.gunCapacity.text + ", fov " + look.GetComponent<Camera>().fieldOfView.ToString("0.#", CultureInfo.InvariantCulture) + ", angles " + V(look.transform.eulerAngles) + ", zoomed " + look.isZoomed + ", zoom level " + look.zoomLevel);
		}
		Console.WriteLine("time scale " + Time.timeScale);
		// Lists only prompts that are active in the hierarchy.
		Console.WriteLine("shown: " + string.Join(" ", Engine.Objects.Where(o => o.activeInHierarchy && SceneBuilder.Marked(o)).Select(o => o.name)));
		Console.WriteLine("events: tutorial '" + Constants.EventTutorialString + "' flow '" + Constants.EventFlowString2 + "'");
		Console.WriteLine("HeadShots " + Constants.HeadShots + ", BonusCount " + Constants.BonusCount + ", killBonus " + Constants.killBonus + ", Bullet_Fired " + Constants.Bullet_Fired);
	}

	static void ShowObject(GameObject go) {
		Transform t = go.transform;
		// '(hidden)' appears whenever the object is not active in the hierarchy, including when
		// only a parent is inactive.
		Console.WriteLine(go.name + (go.activeSelf ? " active" : " inactive") + (go.activeInHierarchy ? "" : " (hidden)") + " at " + V(t.position) + " rotation " + V(t.eulerAngles) + " scale " + V(t.localScale));
		foreach (Component c in go.GetComponents<Component>()) {
			string s = c.GetType().Name;
			if (c is TextMesh) s += " text '" + ((TextMesh)c).text + "'";
			if (c is tk2dSprite) s += " sprite " + ((tk2dSprite)c).spriteId + " colour " + ((tk2dSprite)c).color;
			if (c is Animator) s += " state " + ((Animator)c).state;
			if (c is AudioSource) s += ((AudioSource)c).isPlaying ? " playing" : " silent";
			if (c is Collider) s += ((Collider)c).enabled ? " enabled" : " disabled";
			if (c is Renderer) s += " colour " + ((Renderer)c).material.color;
			if (c is GUITexture) s += " inset " + ((GUITexture)c).pixelInset;
			Console.WriteLine("  " + s);
		}
	}
}
