// Stand-in for the screen and the mouse: commands read a line at a time drive the game and print what it shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using TimeManagerEngine;

namespace GamePlayer
{
	public class PlayerConsole
	{
		/// <summary>Seconds of frames run after each action, so that what it starts can settle.</summary>
		public const float SettleSeconds = 1f;

		private readonly TextWriter output;

		public PlayerConsole(TextWriter output)
		{
			this.output = output;
		}

		/// <summary>Runs one command line; false when the player should end.</summary>
		public bool Execute(string line)
		{
			string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0)
				return true;
			string arg = parts.Length > 1 ? parts[1] : "";
			switch (parts[0].ToLowerInvariant())
			{
				case "look": Look(); break;
				case "click": Act(arg, go => FindItem(go).SimulateClick()); break;
				case "press": Act(arg, go => FindItem(go).SimulateDown()); break;
				case "release": Act(arg, go => FindItem(go).SimulateRelease()); break;
				case "hover": Act(arg, go => { FindItem(go)?.SimulateHoverOver(); go.SendMessage("OnMouseOver", null, SendMessageOptions.DontRequireReceiver); }); break;
				case "out": Act(arg, go => { FindItem(go)?.SimulateHoverOut(); go.SendMessage("OnMouseExit", null, SendMessageOptions.DontRequireReceiver); }); break;
				case "type": ActWithValue(arg, (go, text) => go.GetComponent<tk2dUITextInput>().Text = text); break;
				case "set": ActWithValue(arg, (go, value) => go.GetComponent<tk2dUIScrollbar>().Value = float.Parse(value, CultureInfo.InvariantCulture)); break;
				case "key":
					Input.SimulateKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
					EngineLoop.Run(SettleSeconds);
					break;
				case "wait": EngineLoop.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				case "quit": return false;
				default: output.WriteLine("unknown command: " + parts[0]); break;
			}
			return !EngineLoop.QuitRequested;
		}

		private static tk2dUIItem FindItem(GameObject go)
		{
			var toggle = go.GetComponent<tk2dUIToggleButton>();
			return toggle != null && toggle.uiItem != null ? toggle.uiItem : go.GetComponent<tk2dUIItem>();
		}

		/// <summary>The active clickable objects, in the order that look numbers them.</summary>
		public static List<GameObject> Items()
		{
			return EngineLoop.AllObjects.Where(go => go.activeInHierarchy &&
				(IsEnabled(go.GetComponent<tk2dUIItem>()) || go.GetComponent<tk2dUIScrollbar>() != null ||
				 go.GetComponent<tk2dUIToggleButton>() != null || go.GetComponent<tk2dUITextInput>() != null)).ToList();
		}

		private static bool IsEnabled(Behaviour b)
		{
			return b != null && b.enabled;
		}

		private static string Kind(GameObject go)
		{
			if (go.GetComponent<tk2dUITextInput>() != null) return "input \"" + go.GetComponent<tk2dUITextInput>().Text + "\"";
			if (go.GetComponent<tk2dUIScrollbar>() != null) return "slider " + go.GetComponent<tk2dUIScrollbar>().Value.ToString("0.00", CultureInfo.InvariantCulture);
			if (go.GetComponent<tk2dUIToggleButton>() != null) return "toggle " + (go.GetComponent<tk2dUIToggleButton>().IsOn ? "on" : "off");
			var button = go.GetComponent<tk2dSpriteButton>();
			return button != null ? "button " + button.ButtonState : "button";
		}

		public static string PathOf(GameObject go)
		{
			return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
		}

		private GameObject Target(string which)
		{
			List<GameObject> items = Items();
			int n;
			if (int.TryParse(which, out n))
				return n >= 1 && n <= items.Count ? items[n - 1] : null;
			return items.FirstOrDefault(go => go.name == which || PathOf(go) == which);
		}

		private void Act(string which, Action<GameObject> action)
		{
			GameObject go = Target(which);
			if (go == null)
			{
				output.WriteLine("no active item: " + which);
				return;
			}
			action(go);
			EngineLoop.Run(SettleSeconds);
		}

		private void ActWithValue(string arg, Action<GameObject, string> action)
		{
			string[] parts = arg.Split(new[] { ' ' }, 2);
			Act(parts[0], go => action(go, parts.Length > 1 ? parts[1] : ""));
		}

		private void Look()
		{
			var objects = EngineLoop.AllObjects.Where(go => go.activeInHierarchy).ToList();
			output.WriteLine("scene: " + Application.loadedLevelName);
			output.WriteLine("windows: " + string.Join(", ", objects.SelectMany(go => go.GetComponents<wqWindow>()).Where(w => w.IsShowed).Select(w => w.name)));
			output.WriteLine("texts:");
			foreach (var go in objects)
			{
				var mesh = go.GetComponent<tk2dTextMesh>();
				if (mesh != null && !string.IsNullOrEmpty(mesh.text))
					output.WriteLine("  " + PathOf(go) + ": " + mesh.text);
			}
			output.WriteLine("items:");
			List<GameObject> items = Items();
			for (int i = 0; i < items.Count; i++)
				output.WriteLine("  " + (i + 1) + ". " + Kind(items[i]) + " " + PathOf(items[i]));
			output.WriteLine("audio:");
			foreach (var source in objects.SelectMany(go => go.GetComponents<AudioSource>()).Where(s => s.isPlaying && s.clip != null))
				output.WriteLine("  " + source.clip.name + " volume " + source.volume.ToString("0.00", CultureInfo.InvariantCulture));
		}
	}
}
