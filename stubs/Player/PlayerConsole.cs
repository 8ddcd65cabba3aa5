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
			// What follows the command and one space is kept as it is for type; the others trim it.
			string[] parts = line.TrimStart().Split(new[] { ' ' }, 2);
			if (parts[0].Length == 0)
				return true;
			string rest = parts.Length > 1 ? parts[1] : "", arg = rest.Trim();
			switch (parts[0].ToLowerInvariant())
			{
				case "look": Look(); break;
				case "click": Act(arg, go => FindItem(go).SimulateClick()); break;
				case "press": Act(arg, go => FindItem(go).SimulateDown()); break;
				case "release": Act(arg, go => FindItem(go).SimulateRelease()); break;
				case "hover": Act(arg, go => { FindItem(go)?.SimulateHoverOver(); go.SendMessage("OnMouseOver", null, SendMessageOptions.DontRequireReceiver); }); break;
				case "out": Act(arg, go => { FindItem(go)?.SimulateHoverOut(); go.SendMessage("OnMouseExit", null, SendMessageOptions.DontRequireReceiver); }); break;
				case "type": ActWithValue(rest, (go, text) => go.GetComponent<tk2dUITextInput>().Text = text); break;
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

		/// <summary>The active clickable objects, those a click cannot reach too.</summary>
		private static IEnumerable<GameObject> Active()
		{
			return EngineLoop.AllObjects.Where(go => go.activeInHierarchy &&
				(IsEnabled(go.GetComponent<tk2dUIItem>()) || go.GetComponent<tk2dUIScrollbar>() != null ||
				 go.GetComponent<tk2dUIToggleButton>() != null || go.GetComponent<tk2dUITextInput>() != null));
		}

		/// <summary>The active clickable objects a click can reach, in the order that look numbers them.</summary>
		public static List<GameObject> Items()
		{
			return Active().Where(Reachable).ToList();
		}

		/// <summary>
		/// Whether a click at the object reaches it, as the UI camera (looking along +z) finds it: the
		/// first collider in front of the pointer there is the object's own box, or, for an object
		/// with none, no collider lies nearer the camera than the object. Else the first collider hit
		/// takes the click (a window's shadow swallows it).
		/// </summary>
		private static bool Reachable(GameObject go)
		{
			const float front = 10000f;
			BoxCollider own = go.GetComponent<BoxCollider>();
			RaycastHit first = Physics.RaycastAll(go.transform.position - Vector3.forward * front, Vector3.forward).OrderBy(h => h.distance).FirstOrDefault();
			return own != null ? first.collider == own : first.collider == null || first.distance >= front;
		}

		/// <summary>Whether the sprite shows one of its collection's: one was given to it, and its renderer is on.</summary>
		private static bool Shown(tk2dBaseSprite sprite)
		{
			return sprite != null && sprite.Collection != null && sprite.spriteGiven && sprite.GetComponent<Renderer>().enabled;
		}

		/// <summary>The names of the sprites shown by the object and its children (a level's spot, flag and stars; a trophy; a border).</summary>
		private static string Sprites(GameObject go)
		{
			List<string> names = go.GetComponentsInChildren<tk2dBaseSprite>().Where(Shown).Select(s => s.CurrentSprite.name).ToList();
			return names.Count == 0 ? "" : " (" + string.Join(", ", names) + ")";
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

		private static bool Within(Transform t, Transform ancestor)
		{
			return t != null && (t == ancestor || Within(t.parent, ancestor));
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
			Func<GameObject, bool> named = go => go.name == which || PathOf(go) == which;
			return items.FirstOrDefault(named) ?? Active().FirstOrDefault(named);
		}

		private void Act(string which, Action<GameObject> action)
		{
			GameObject go = Target(which);
			if (go == null)
			{
				output.WriteLine("no active item: " + which);
				return;
			}
			if (Reachable(go))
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
				output.WriteLine("  " + (i + 1) + ". " + Kind(items[i]) + " " + PathOf(items[i]) + Sprites(items[i]));
			// Named sprites outside the items (an info panel's icons, a task solved) and the units
			// on the map with the animation each plays.
			output.WriteLine("sprites:");
			foreach (var go in objects.Where(go => !items.Any(item => Within(go.transform, item.transform))))
			{
				var sprite = go.GetComponent<tk2dBaseSprite>();
				if (Shown(sprite))
					output.WriteLine("  " + PathOf(go) + ": " + sprite.CurrentSprite.name);
			}
			output.WriteLine("units:");
			foreach (var unit in objects.Select(go => go.GetComponent<Unit>()).Where(u => u != null))
				output.WriteLine("  " + PathOf(unit.gameObject) + " at " + (int)unit.transform.position.x + "," + (int)unit.transform.position.y +
					(unit.animator != null ? " " + unit.animator.StateName : ""));
			output.WriteLine("audio:");
			foreach (var source in objects.SelectMany(go => go.GetComponents<AudioSource>()).Where(s => s.isPlaying && s.clip != null))
				output.WriteLine("  " + source.clip.name + " volume " + source.volume.ToString("0.00", CultureInfo.InvariantCulture));
		}
	}
}
