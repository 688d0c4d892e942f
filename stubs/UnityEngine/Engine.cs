// Stand-in for the Unity engine's player loop. Engine holds the scene's objects and runs one
// frame: Start, Update, invokes, coroutines, audio, physics, destroys, then a pending scene
// load. The host registers scenes, runs frames and builds its prefabs here; nothing in the
// game's scripts calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly HashSet<MonoBehaviour> invokers = new HashSet<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static bool buildingAssets;
		static int _pendingScene = -1;
		public const float FrameTime = 1f / 60f;

		/// <summary>Scene index, name, or -1 while none is loaded.</summary>
		public static int loadedScene = -1;
		public static bool quitRequested;
		/// <summary>Every object of the scene, active or not.</summary>
		public static IList<GameObject> sceneObjects { get { return objects.AsReadOnly(); } }

		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		public static void ClearScenes() { scenes.Clear(); }
		public static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].Key : ""; }
		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		internal static void RequestLoad(int index)
		{
			if (index < 0 || index >= scenes.Count) Debug.Log("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
			else _pendingScene = index;
		}

		/// <summary>Builds an asset (a prefab): its objects stay out of the scene, run nothing and outlive scene loads.</summary>
		public static GameObject Prefab(Func<GameObject> build)
		{
			buildingAssets = true;
			try { return build(); } finally { buildingAssets = false; }
		}

		/// <summary>Empties the scene, throws away pending loads and sets time back, as a fresh start of the player.</summary>
		public static void Reset()
		{
			ClearScene();
			_pendingScene = -1; loadedScene = -1; quitRequested = false;
			Time.timeScale = 1; Time.time = 0;
			Input.Reset();
		}

		static void ClearScene()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			objects.Clear(); components.Clear(); invokers.Clear(); coroutines.Clear(); destroys.Clear();
			Physics.overlaps.Clear();
		}

		public static void LoadScene(string name) { RequestLoad(SceneIndex(name)); LoadPending(); }

		static void LoadPending()
		{
			if (_pendingScene < 0) return;
			int index = _pendingScene;
			_pendingScene = -1;
			ClearScene();
			loadedScene = index;
			scenes[index].Value();
		}

		/// <summary>One frame of 1/60 s, scaled by Time.timeScale.</summary>
		public static void Frame()
		{
			// Every frame advances by a fixed 1/60 s times the time scale, whereas Unity measures
			// the real time that passed.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;

			foreach (Component c in components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || b.destroyed || b.started || !b.enabled || !c.gameObject.activeInHierarchy) continue;
				b.started = true;
				CallByName(c, "Start");
			}
			foreach (Component c in components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.started && !b.destroyed && b.enabled && c.gameObject.activeInHierarchy) CallByName(c, "Update");
			}
			RunInvokes();
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && Time.time >= co.resumeAt) Step(co);
			coroutines.RemoveAll(co => co.done);
			foreach (Component c in components.ToArray()) if (!c.destroyed) c.EngineUpdate(FrameTime);
			Physics.Step();
			Input.EndFrame();
			foreach (var d in destroys.ToArray())
				if (d.Value <= Time.time) { destroys.Remove(d); DestroyNow(d.Key); }
			LoadPending();
		}

		static void RunInvokes()
		{
			foreach (MonoBehaviour mb in new List<MonoBehaviour>(invokers))
			{
				if (mb.destroyed) { invokers.Remove(mb); continue; }
				foreach (InvokeEntry e in mb.invokes.ToArray())
				{
					if (e.due > Time.time || !mb.invokes.Contains(e)) continue;
					if (e.rate < 0) mb.invokes.Remove(e);
					else e.due = Math.Max(e.due + e.rate, Time.time);
					MethodInfo m = FindMethod(mb.GetType(), e.name, 0);
					if (m == null) Debug.Log("Trying to Invoke method: " + mb.GetType().Name + "." + e.name + " couldn't be called.");
					else Call(mb, m, null);
				}
				if (mb.invokes.Count == 0) invokers.Remove(mb);
			}
		}

		internal static void Step(Coroutine c)
		{
			if (c.owner.destroyed) { c.done = true; return; }
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
				WaitForSeconds w = c.routine.Current as WaitForSeconds;
				// Only WaitForSeconds is honoured. Any other yielded value, such as
				// WaitForEndOfFrame or a nested coroutine, resumes on the next frame here, unlike
				// Unity, which waits for it.
				c.resumeAt = w != null ? Time.time + w.seconds : Time.time + 1e-6f;
			}
			catch (Exception ex) { c.done = true; LogException(ex); }
		}

		internal static MethodInfo FindMethod(Type t, string name, int parameters)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters) return m;
			return null;
		}

		static void CallByName(Component c, string name)
		{
			MethodInfo m = FindMethod(c.GetType(), name, 0);
			if (m != null) Call(c, m, null);
		}

		/// <summary>Calls a script method; what it throws is logged and the frame goes on, as in Unity.</summary>
		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException ex) { LogException(ex.InnerException); }
			catch (ArgumentException ex) { LogException(ex); }
			return null;
		}

		static void LogException(Exception ex) { Debug.Log(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace); }

		internal static void Awake(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.awoken || c.gameObject.isAsset) return;
			b.awoken = true;
			CallByName(c, "Awake");
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeSelf) return;
			foreach (Component c in go.components.ToArray()) Awake(c);
			foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
		}

		internal static void ScheduleDestroy(Object obj, float at) { destroys.Add(new KeyValuePair<Object, float>(obj, at)); }

		/// <summary>
		/// No OnDisable or OnDestroy is called when an object or component is destroyed here,
		/// unlike Unity.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component comp in go.components) { comp.destroyed = true; components.Remove(comp); }
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (c != null && !(c is Transform))
			{
				c.gameObject.components.Remove(c);
				components.Remove(c);
			}
			obj.destroyed = true;
		}

		/// <summary>Instantiate: copies the whole hierarchy with its components, and points references inside it at the copies.</summary>
		internal static Object Clone(Object original, Action<Transform> place)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> made = new List<GameObject>();
			GameObject copy = CopyTree(source, null, map, made);
			copy.name += "(Clone)";
			foreach (var pair in map) if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			if (place != null) place(copy.transform);
			foreach (GameObject go in made) objects.Add(go);
			foreach (GameObject go in made)
				foreach (Component c in go.components) if (!(c is Transform)) components.Add(c);
			if (copy.activeInHierarchy) AwakeTree(copy);
			return original is Component ? map[original] : copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			bool assets = buildingAssets;
			buildingAssets = true;
			GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			buildingAssets = assets;
			copy.isAsset = assets;
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			Transform st = source.transform, ct = copy.transform;
			ct.localPosition = st.localPosition; ct.localRotation = st.localRotation; ct.localScale = st.localScale;
			if (st is RectTransform) ((RectTransform)ct).sizeDelta = ((RectTransform)st).sizeDelta;
			if (parent != null) ct.SetParentLocal(parent);
			map[source] = copy; map[st] = ct;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			if (!assets) made.Add(copy);
			foreach (Transform child in st.children) CopyTree(child.gameObject, ct, map, made);
			return copy;
		}

		static readonly Assembly engineAssembly = typeof(Engine).Assembly;

		/// <summary>Public fields of scripts, all fields of the engine's own components.</summary>
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				if (t != typeof(MonoBehaviour)) foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields marked SerializeField are not copied here, unlike Unity's
					// Instantiate. A field holding a plain class object is shared with the copy
					// rather than duplicated.
					if (!f.IsPublic && t.Assembly != engineAssembly) continue;
					if (t == typeof(Behaviour) && f.Name != "_enabled") continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = value as Array;
			if (a != null)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}
