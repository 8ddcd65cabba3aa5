// Stands in for the Unity editor's scene authoring: the helpers the scene stand-ins build their objects with.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using TimeManagerEngine;

namespace Scenes
{
	public static class SceneBuilder
	{
		private const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>
		/// A window manager under parent with its backdrop, also the one the shared panels reach
		/// through wqSingleWindowManager. Its windows lie nearer the camera than the scene (z from
		/// -100 on), and the shown backdrop just behind them (z -99) takes every click on the
		/// screen that misses them.
		/// </summary>
		public static wqWindowManager WindowManager(string managerName, Transform parent)
		{
			wqWindowManager windows = Obj<wqWindowManager>("WindowManager", parent);
			windows.ManagerName = managerName;
			Set(windows, "windowLayer", -100f);
			windows.gameObject.AddComponent<wqSingleWindowManager>().wndManager = windows;
			tk2dSprite shadow = Obj<tk2dSprite>("Shadow", windows.transform);
			shadow.color = new Color(0, 0, 0, 0);
			shadow.gameObject.AddComponent<BoxCollider>().size = new Vector3(4000, 4000, 0);
			shadow.gameObject.SetActive(false);
			windows.shadow = shadow.gameObject;
			return windows;
		}

		/// <summary>
		/// Hands the windows to their manager, each inactive until shown. They share a clip with no
		/// curves: a window shows or hides at once, through OnStartShow and OnFinishShow.
		/// </summary>
		public static void AddWindows(wqWindowManager windows, params wqWindow[] all)
		{
			wqCustomClip clip = Obj<wqCustomClip>("WindowClip", windows.transform);
			foreach (wqWindow wnd in all)
			{
				Set(wnd, "animShowClip", clip);
				Set(wnd, "animHideClip", clip);
				Fill(wnd);
				wnd.gameObject.SetActive(false);
			}
			Set(windows, "windows", all);
			Fill(windows);
		}

		/// <summary>
		/// The black overlay the scene fades through and the bottom panel with its show and hide
		/// clips, set as the manager's shadowScene and bottomPanelAnim; returns the panel.
		/// </summary>
		public static Transform ShadowAndBottomPanel(Component manager, Transform root)
		{
			tk2dSprite shadowScene = Obj<tk2dSprite>("ShadowScene", root);
			shadowScene.color = Color.black;
			Set(manager, "shadowScene", shadowScene);
			Animation bottomPanel = Obj<Animation>("BottomPanel", root);
			AddClip(bottomPanel, "bottom_panel_show");
			AddClip(bottomPanel, "bottom_panel_hide");
			Set(manager, "bottomPanelAnim", bottomPanel);
			return bottomPanel.transform;
		}

		/// <summary>
		/// The scene's orthographic camera, tagged so that Camera.main finds it.
		/// </summary>
		public static Transform MainCamera()
		{
			GameObject camera = Obj("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>().orthographic = true;
			return camera.transform;
		}

		/// <summary>
		/// An atlas asset holding blank sprites of these names.
		/// </summary>
		public static tk2dSpriteCollectionData Atlas(string name, params string[] sprites)
		{
			tk2dSpriteCollectionData atlas = EngineLoop.Prefab(name).AddComponent<tk2dSpriteCollectionData>();
			AddSprites(atlas, sprites);
			return atlas;
		}

		/// <summary>
		/// Blank sprites of these names added to the atlas, after those it has.
		/// </summary>
		public static void AddSprites(tk2dSpriteCollectionData atlas, IEnumerable<string> sprites)
		{
			atlas.spriteDefinitions = atlas.spriteDefinitions.Concat(sprites.Select(s => new tk2dSpriteDefinition { name = s })).ToArray();
		}

		/// <summary>
		/// A new object under parent with a sprite showing that sprite of the atlas.
		/// </summary>
		public static GameObject NamedSprite(string name, Transform parent, tk2dSpriteCollectionData atlas, string sprite)
		{
			tk2dSprite s = Obj<tk2dSprite>(name, parent);
			s.SetSprite(atlas, sprite);
			return s.gameObject;
		}

		/// <summary>
		/// A blank clip of that name on the animation.
		/// </summary>
		public static void AddClip(Animation animation, string name)
		{
			var clip = new AnimationClip();
			clip.name = name;
			animation.AddClip(clip, name);
		}

		/// <summary>
		/// A new object under parent (a root object when parent is null).
		/// </summary>
		public static GameObject Obj(string name, Transform parent = null)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
				go.transform.SetParent(parent, false);
			return go;
		}

		/// <summary>
		/// A new object under parent carrying a component of type T.
		/// </summary>
		public static T Obj<T>(string name, Transform parent = null) where T : Component
		{
			return Obj(name, parent).AddComponent<T>();
		}

		/// <summary>
		/// A new object placed at (x, y) in its parent.
		/// </summary>
		public static GameObject Obj(string name, Transform parent, float x, float y)
		{
			GameObject go = Obj(name, parent);
			go.transform.localPosition = new Vector3(x, y, 0);
			return go;
		}

		/// <summary>
		/// A clickable button that sends handler to target on click, with the click sound.
		/// </summary>
		public static tk2dUIItem Button(string name, Transform parent, Component target, string handler, string captionId = null)
		{
			tk2dUIItem item = Obj<tk2dUIItem>(name, parent);
			item.sendMessageTarget = target.gameObject;
			item.SendMessageOnClickMethodName = handler;
			item.gameObject.AddComponent<ButtonSound>();
			if (captionId != null)
				Caption(item.gameObject, captionId);
			return item;
		}

		/// <summary>
		/// A text label; with an id, a LocalizationItem fills it from the string table.
		/// </summary>
		public static tk2dTextMesh Label(string name, Transform parent, string stringId = null)
		{
			GameObject go = Obj(name, parent);
			return stringId != null ? Caption(go, stringId) : go.AddComponent<tk2dTextMesh>();
		}

		/// <summary>
		/// A text on go that a LocalizationItem fills from the string table.
		/// </summary>
		public static tk2dTextMesh Caption(GameObject go, string stringId)
		{
			tk2dTextMesh mesh = go.AddComponent<tk2dTextMesh>();
			go.AddComponent<LocalizationItem>().stringId = stringId;
			return mesh;
		}

		/// <summary>
		/// Sets a serialized field of obj by name, private ones and those of base classes too.
		/// </summary>
		public static void Set(object obj, string field, object value)
		{
			for (Type t = obj.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(field, InstanceFields);
				if (f != null)
				{
					f.SetValue(obj, value);
					return;
				}
			}
			throw new MissingFieldException(obj.GetType().Name, field);
		}

		/// <summary>
		/// Gives every null serialized reference of c to an engine or toolkit object (GameObject,
		/// Transform, any other Component) a child object named after the field carrying a component
		/// of the field's type, so the script's reads find something. Arrays and lists are left as
		/// they are, and so are references to the game's own scripts: those the scene sets itself.
		/// </summary>
		public static T Fill<T>(T c) where T : Component
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(InstanceFields))
				{
					Type type = f.FieldType;
					bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
					bool reference = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
					if (!serialized || !reference || type.Namespace == typeof(Player).Namespace || (UnityEngine.Object)f.GetValue(c) != null)
						continue;

					GameObject child = Obj(f.Name, c.transform);
					if (type == typeof(GameObject))
						f.SetValue(c, child);
					else if (type == typeof(Transform))
						f.SetValue(c, child.transform);
					else
						f.SetValue(c, child.AddComponent(Concrete(type)));
				}
			}
			return c;
		}

		/// <summary>
		/// The type itself, or for an abstract one (tk2dBaseSprite, Renderer) the plainest concrete
		/// type that derives from it (tk2dSprite).
		/// </summary>
		private static Type Concrete(Type type)
		{
			return type.IsAbstract ? type.Assembly.GetTypes().Where(x => !x.IsAbstract && type.IsAssignableFrom(x)).OrderBy(x => x.Name.Length).First() : type;
		}
	}
}
