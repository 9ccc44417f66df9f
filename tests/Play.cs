using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

// Drives the host as the start does: commands in, what they print out. Each test begins from a
// fresh player, with the game's static state as at launch (a loaded scene does not reset it).
public class Play {
	static readonly Dictionary<FieldInfo, object> launch = new Dictionary<FieldInfo, object>();

	static Play() {
		foreach (Type t in new Type[] { typeof(Constants), typeof(LMC), typeof(HudScript), typeof(HealthManager), typeof(BGMusicManager), typeof(SoundManager), typeof(EnemyScript), typeof(PlayerScript), typeof(NewStoreScript) }) {
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (!f.IsLiteral && !f.IsInitOnly) {
					launch[f] = f.GetValue(null);
				}
			}
		}
	}

	public static void Fresh() {
		PlayerPrefs.DeleteAll();
		foreach (KeyValuePair<FieldInfo, object> field in launch) {
			field.Key.SetValue(null, field.Value);
		}
	}

	// A returning player: every tutorial done.
	public static void Returning() {
		Fresh();
		foreach (string key in new string[] { "SNIPER3D_GAMEPLAY_TUTORIAL", "SNIPER3D_GAMEPLAY_TUTORIAL2", "SNIPER3D_GAMEPLAY_TUTORIAL3", "SNIPER3D_MENU_TUTORIAL", "SNIPER3D_STORE_TUTORIAL" }) {
			PlayerPrefs.SetInt(key, 1);
		}
	}

	// Runs the commands and returns what they printed; a script error fails the test.
	public static string Run(params string[] lines) {
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			foreach (string line in lines) {
				Host.Run(line);
			}
		} finally {
			Console.SetOut(console);
		}
		Xunit.Assert.False(output.ToString().Contains("error:"), output.ToString());
		return output.ToString();
	}

	public static T Get<T>(string name) {
		return Host.Named(name).GetComponent<T>();
	}
}
