// Stands in for the Unity player loop (frames, lifecycle messages, coroutines, scene loading, the destroy queue) and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class EngineLoop
	{
		/// <summary>Time one frame takes (nothing sets Time.timeScale, so there is one clock).</summary>
		public const float FrameTime = 0.02f;
		const double Epsilon = 1e-5;
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		static readonly List<(Object target, double due)> destroyQueue = new List<(Object, double)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string pendingScene;
		static AsyncOperation pendingOperation;
		static bool building;
		internal static double time;
		internal static long frameCount;
		internal static string loadedLevelName = "";

		public static bool QuitRequested { get; internal set; }

		/// <summary>Every live scene GameObject, active or not, parents before children, in creation order.</summary>
		public static IEnumerable<GameObject> AllObjects
		{
			get
			{
				List<GameObject> all = new List<GameObject>();
				foreach (GameObject go in objects)
					if (!go.destroyed && !go.isAsset && go.transform.parent == null) AddTree(go, all);
				return all;
			}
		}

		static void AddTree(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			for (int i = 0; i < go.transform.childCount; i++) AddTree(go.transform.GetChild(i).gameObject, all);
		}

		/// <summary>Makes an asset GameObject: outside the scene, never awakened or found; Instantiate makes live copies.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name, true); }

		/// <summary>Runs one frame.</summary>
		public static void Frame()
		{
			// A frame here sends Start, Update and LateUpdate by name but no FixedUpdate, which
			// Unity's player loop calls on its own fixed timestep.
			Input.BeginFrame();
			if (pendingScene != null) LoadPending();
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.started && Runs(mb) && !Doomed(mb))
				{
					mb.started = true;
					if (Message(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine, null);
				}
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && Runs(mb)) Message(mb, "Update");
			RunCoroutines(false);
			RunInvokes();
			Animator.SendEvents();
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && Runs(mb)) Message(mb, "LateUpdate");
			RunCoroutines(true);
			RunDestroys();
			time += FrameTime;
			frameCount++;
			behaviours.RemoveAll(mb => mb.destroyed || mb.gameObject.isAsset);
			objects.RemoveAll(go => go.destroyed || go.isAsset);
		}

		/// <summary>Runs frames for that much time.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			for (int i = 0; i < frames; i++) Frame();
		}

		/// <summary>Destroys every object (DontDestroyOnLoad ones too) and clears time, for tests.</summary>
		public static void Reset()
		{
			// What an OnDestroy makes meanwhile (a singleton asked for after its own went) goes too.
			while (objects.Exists(go => !go.destroyed && !go.isAsset))
				foreach (GameObject go in AllObjects)
					if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			pendingScene = null;
			pendingOperation = null;
			building = false;
			time = 0;
			frameCount = 0;
			loadedLevelName = "";
			QuitRequested = false;
			Input.Clear();
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.awoken && mb.enabled && !mb.gameObject.isAsset && mb.gameObject.activeInHierarchy;
		}

		// ---- objects and lifecycle ----

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void MakeAsset(GameObject go)
		{
			go.isAsset = true;
			for (int i = 0; i < go.transform.childCount; i++) MakeAsset(go.transform.GetChild(i).gameObject);
		}

		internal static void MakeLive(GameObject root)
		{
			MakeLiveTree(root);
			if (root.activeInHierarchy) ActiveChanged(root);
		}

		static void MakeLiveTree(GameObject go)
		{
			go.isAsset = false;
			objects.Add(go);
			foreach (Component c in go.components)
				if (c is MonoBehaviour mb) behaviours.Add(mb);
			for (int i = 0; i < go.transform.childCount; i++) MakeLiveTree(go.transform.GetChild(i).gameObject);
		}

		internal static void ComponentAdded(Component c)
		{
			if (!(c is MonoBehaviour mb) || c.gameObject.isAsset) return;
			behaviours.Add(mb);
			if (c.gameObject.activeInHierarchy) Activate(mb);
		}

		internal static void ActiveChanged(GameObject go)
		{
			if (go.isAsset) return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb)
				{
					if (active) Activate(mb);
					else Deactivate(mb);
				}
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) ActiveChanged(child.gameObject);
		}

		static void Activate(MonoBehaviour mb)
		{
			if (building || mb.destroyed) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Message(mb, "Awake");
			}
			Enable(mb);
		}

		static void Enable(MonoBehaviour mb)
		{
			if (!mb.enabled || mb.enableCalled || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			mb.enableCalled = true;
			Message(mb, "OnEnable");
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.enableCalled) return;
			mb.enableCalled = false;
			Message(mb, "OnDisable");
		}

		/// <summary>Leaving the active hierarchy also stops the coroutines; a disabled behaviour keeps them, as in Unity.</summary>
		static void Deactivate(MonoBehaviour mb)
		{
			StopCoroutines(mb, c => true);
			Disable(mb);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.gameObject.isAsset || !mb.awoken) return;
			if (mb.enabled) Enable(mb);
			else Disable(mb);
		}

		internal static void QueueDestroy(Object target, float delay) { destroyQueue.Add((target, time + delay)); }

		/// <summary>Whether the behaviour or its object goes at the end of this frame: such a one gets no Start, as in Unity.</summary>
		static bool Doomed(MonoBehaviour mb)
		{
			return destroyQueue.Exists(e => e.due <= time + Epsilon && (e.target == (Object)mb || e.target == (Object)mb.gameObject));
		}

		static void RunDestroys()
		{
			foreach (var entry in destroyQueue.ToArray())
				if (entry.due <= time + Epsilon)
				{
					destroyQueue.Remove(entry);
					if (!entry.target.destroyed) DestroyNow(entry.target);
				}
		}

		internal static void DestroyNow(Object target)
		{
			if (target is GameObject go)
			{
				Kill(go);
				go.transform.DetachFromParent();
			}
			else if (target is Transform t)
				Debug.LogError("Can't destroy Transform component of '" + t.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
			else if (target is Component c)
			{
				Kill(c);
				c.gameObject.components.Remove(c);
			}
			else
				target.destroyed = true;
		}

		static void Kill(GameObject go)
		{
			foreach (Transform child in go.transform) Kill(child.gameObject);
			foreach (Component c in go.components.ToArray()) Kill(c);
			go.destroyed = true;
		}

		static void Kill(Component c)
		{
			if (c is MonoBehaviour mb && !c.gameObject.isAsset)
			{
				Deactivate(mb);
				if (mb.awoken) Message(mb, "OnDestroy");
			}
			c.destroyed = true;
		}

		// ---- messages by name ----

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Members))
					if (m.Name == name && m.GetParameters().Length == 0) { found = m; break; }
			methods[(type, name)] = found;
			return found;
		}

		internal static MethodInfo FindMessage(Type type, string name, object value)
		{
			for (Type t = type; t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Members))
				{
					if (m.Name != name) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0) return m;
					if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
				}
			return null;
		}

		static object Message(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			return m == null ? null : Call(mb, m, null);
		}

		/// <summary>Calls a script method as the engine does: an exception is logged, not thrown.</summary>
		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay) { invokes.Add((owner, method, time + delay)); }

		static void RunInvokes()
		{
			foreach (var entry in invokes.ToArray())
				if (entry.due <= time + Epsilon)
				{
					invokes.Remove(entry);
					if (entry.owner != null) Message(entry.owner, entry.method);
				}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == (object)owner && match(c)) c.done = true;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (c.done) return;
			if (!more)
			{
				c.done = true;
				foreach (Coroutine waiting in coroutines.ToArray())
					if (!waiting.done && waiting.waitFor == c) Step(waiting);
				return;
			}
			object wait = c.routine.Current;
			c.resumeFrame = frameCount + 1;
			if (wait is IEnumerator nested) wait = StartCoroutine(c.owner, nested, null);
			else if (wait is WaitForSeconds w) c.resumeTime = time + w.seconds;
			c.waitFor = wait;
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object wait = c.waitFor;
			if (wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (wait is Coroutine child) return child.done;
			if (wait is AsyncOperation op) return op.isDone;
			if (wait is WaitForSeconds) return frameCount >= c.resumeFrame && time + Epsilon >= c.resumeTime;
			return frameCount >= c.resumeFrame;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && Ready(c, endOfFrame)) Step(c);
			coroutines.RemoveAll(c => c.done);
		}

		// ---- scenes ----

		internal static void LoadScene(string name)
		{
			pendingScene = name;
			pendingOperation = null;
		}

		internal static AsyncOperation LoadSceneAsync(string name)
		{
			pendingScene = name;
			pendingOperation = new AsyncOperation();
			return pendingOperation;
		}

		static void LoadPending()
		{
			AsyncOperation op = pendingOperation;
			if (op != null)
			{
				// Progress jumps straight to 0.9 on the first frame after the request, where
				// Unity's climbs as loading runs; holding at 0.9 while allowSceneActivation is
				// false matches Unity.
				op.progress = 0.9f;
				if (!op.allowSceneActivation) return;
			}
			string name = pendingScene;
			pendingScene = null;
			pendingOperation = null;
			LoadNow(name);
			if (op != null)
			{
				op.progress = 1f;
				op.isDone = true;
			}
		}

		static void LoadNow(string name)
		{
			MethodInfo build = null;
			// A scene is built by code here, from a public static Build method on a class named
			// Scenes.<name>, rather than loaded from a scene file listed in the build settings as
			// Unity does.
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				build = build ?? assembly.GetType("Scenes." + name)?.GetMethod("Build", BindingFlags.Public | BindingFlags.Static);
			if (build == null)
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return;
			}
			foreach (GameObject go in AllObjects)
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			loadedLevelName = name;
			building = true;
			try { build.Invoke(null, null); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			finally { building = false; }
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.isAsset && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb) Activate(mb);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Always the fixed frame step here, where Unity's varies with how long each real frame
		/// took.
		/// </summary>
		public static float deltaTime { get { return EngineLoop.FrameTime; } }
		public static float time { get { return (float)EngineLoop.time; } }
	}
}
