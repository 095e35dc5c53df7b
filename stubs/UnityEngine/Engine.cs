// Stand-in for the Unity engine's player loop: the host handle Engine (Reset, Frame, Run) that runs Awake, OnEnable,
// Start, FixedUpdate, Update, coroutines, invokes, LateUpdate, Destroy and scene loads in Unity's order, plus
// Instantiate's deep copy and SendMessage's lookup by name. Also YieldInstruction, WaitForSeconds, Coroutine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal sealed class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<GameObject> pending = new List<GameObject>();
		static int loading;
		static float fixedClock;
		internal static bool makingAsset;

		/// Exceptions thrown by the game's scripts (Unity logs them and goes on); set ThrowErrors to rethrow instead.
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static bool ThrowErrors;

		/// A fresh world: every object gone (no script is called), clocks and input at 0. Registered scenes and settings are kept.
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); behaviours.Clear(); invokes.Clear(); coroutines.Clear(); destroyQueue.Clear(); pending.Clear();
			Exceptions.Clear();
			loading = 0; fixedClock = 0;
			Time.Reset();
			Input.Reset();
			Application.Reset();
			Resources.cache.Clear();
		}

		/// One frame in Unity's order: Start, FixedUpdate, Update, coroutines and invokes, LateUpdate, then destroys and scene loads.
		public static void Frame(float dt = 1f / 30)
		{
			Time.Advance(dt);
			Input.NextFrame();
			MonoBehaviour[] all = behaviours.ToArray();
			foreach (MonoBehaviour b in all)
				if (b.isOn && !b.started && !b.destroyed)
				{
					b.started = true;
					IEnumerator r = Call(b, 2) as IEnumerator;
					if (r != null) StartCoroutine(b, r, "Start");
				}
			// Every fixed step that fits in the frame's deltaTime runs here with no upper bound,
			// so a long frame such as Frame(1f) at a 0.02 fixed step gives 50 FixedUpdate calls;
			// Unity caps the time fed to fixed steps at Time.maximumDeltaTime.
			for (fixedClock += Time.deltaTime; fixedClock >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0; fixedClock -= Time.fixedDeltaTime)
				Each(all, 5);
			Each(all, 3);
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.Ready()) c.Step();
			coroutines.RemoveAll(c => c.done);
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.due > Time.time || !invokes.Contains(i)) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.repeat < 0) invokes.Remove(i);
				else i.due = Math.Max(i.due + i.repeat, Time.time);
				if (!Send(i.owner, i.method, null)) Debug.LogError("Invoke " + i.method + " has no method on " + i.owner.name);
			}
			Each(all, 4);
			EndOfFrame();
		}

		/// Every live object of the world (active or not), in creation order.
		public static GameObject[] AllObjects() { return objects.FindAll(o => !o.destroyed).ToArray(); }

		/// Frames of 1/30 s until the given seconds of unscaled time have passed.
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += 1f / 30) Frame();
		}

		static void Each(MonoBehaviour[] all, int hook)
		{
			foreach (MonoBehaviour b in all) if (b.isOn && b.started && !b.destroyed && b.hooks[hook] != null) Call(b, hook);
		}

		static void EndOfFrame()
		{
			for (int i = 0; i < destroyQueue.Count; i++)
				if (destroyQueue[i].Value <= Time.time) { Object o = destroyQueue[i].Key; destroyQueue.RemoveAt(i--); DestroyNow(o); }
			Application.LoadPending();
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		internal static void Register(GameObject go)
		{
			if (makingAsset) { go.isAsset = true; return; }
			objects.Add(go);
			if (loading > 0) { go.pendingWake = true; pending.Add(go); }
		}

		// Objects built between BeginLoad and EndLoad wake together afterwards, in creation order.
		internal static void BeginLoad() { loading++; }
		internal static void EndLoad()
		{
			if (--loading > 0) return;
			GameObject[] list = pending.ToArray();
			pending.Clear();
			foreach (GameObject go in list) { go.pendingWake = false; Refresh(go, false); }
		}

		// Brings the behaviours of an object (and its children when deep) in line with its activation:
		// Awake on first activation, OnEnable/OnDisable on changes; coroutines stop when it goes inactive.
		internal static void Refresh(GameObject go, bool deep)
		{
			if (go.isAsset || go.destroyed) return;
			if (loading > 0)
			{
				if (!go.pendingWake) { go.pendingWake = true; pending.Add(go); }
				if (!deep) return;
			}
			else
			{
				bool active = go.activeInHierarchy;
				if (!active) StopCoroutines(c => c.owner.go == go);
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.destroyed) continue;
					if (active && !b.awoken) { b.awoken = true; Call(b, 0); }
					if (b.destroyed) continue;
					if (b.en && !b.isOn && go.activeInHierarchy) { b.isOn = true; Call(b, 1); }
					else if (b.isOn && (!b.en || !go.activeInHierarchy)) { b.isOn = false; Call(b, 6); }
				}
			}
			if (deep) foreach (Transform t in go.transform.children.ToArray()) Refresh(t.gameObject, true);
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				DestroyTree(go);
				return;
			}
			Component c = o as Component;
			if (c == null || c is Transform) { o.destroyed = true; return; }
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.isOn) { b.isOn = false; Call(b, 6); }
			if (b != null && b.awoken) Call(b, 7);
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		static void DestroyTree(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.isOn) { b.isOn = false; Call(b, 6); }
			}
			foreach (Transform t in go.transform.children.ToArray()) DestroyTree(t.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken) Call(b, 7);
				c.destroyed = true;
			}
			go.destroyed = true;
			invokes.RemoveAll(i => i.owner.go == go);
			StopCoroutines(c => c.owner.go == go);
		}

		// ---- script calls ----
		static readonly string[] hookNames = { "Awake", "OnEnable", "Start", "Update", "LateUpdate", "FixedUpdate", "OnDisable", "OnDestroy" };
		static readonly Dictionary<Type, MethodInfo[]> hookCache = new Dictionary<Type, MethodInfo[]>();
		static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

		internal static MethodInfo[] Hooks(Type t)
		{
			MethodInfo[] h;
			if (!hookCache.TryGetValue(t, out h))
			{
				h = new MethodInfo[hookNames.Length];
				for (int i = 0; i < h.Length; i++) h[i] = Array.Find(Methods(t, hookNames[i]), m => m.GetParameters().Length == 0);
				hookCache[t] = h;
			}
			return h;
		}

		// Methods of that name on the type and its bases up to MonoBehaviour, private ones included, most derived first.
		static MethodInfo[] Methods(Type t, string name)
		{
			string key = t.AssemblyQualifiedName + ":" + name;
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type x = t; x != null && x != typeof(MonoBehaviour) && x != typeof(object); x = x.BaseType)
				foreach (MethodInfo m in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			return methodCache[key] = list.ToArray();
		}

		internal static MethodInfo FindMethod(Type t, string name, object value)
		{
			MethodInfo best = null;
			foreach (MethodInfo m in Methods(t, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && value != null && ps[0].ParameterType.IsInstanceOfType(value)) return m;
				if (best == null || (ps.Length == 0) == (value == null)) best = m;
			}
			return best;
		}

		static object Call(MonoBehaviour b, int hook)
		{
			MethodInfo m = b.hooks[hook];
			return m == null ? null : Invoke(m, b, null);
		}

		static object Invoke(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				if (ThrowErrors) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				Exceptions.Add(e.InnerException);
				Debug.LogError(e.InnerException.ToString());
				return null;
			}
		}

		// SendMessage to one object: every MonoBehaviour that has the method gets it. False when none had it.
		internal static bool Send(GameObject go, string name, object value)
		{
			if (go.destroyed || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) any |= Send((MonoBehaviour)c, name, value);
			return any;
		}

		internal static bool Send(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = FindMethod(b.GetType(), name, value);
			if (m == null) return false;
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				object v = value;
				if (v != null && !pt.IsInstanceOfType(v))
					v = pt.IsEnum ? Enum.ToObject(pt, v) : Convert.ChangeType(v, pt);
				else if (v == null && pt.IsValueType) v = Activator.CreateInstance(pt);
				args = new[] { v };
			}
			object r = Invoke(m, b, args);
			if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r, name);
			return true;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, methodName = methodName, routine = routine };
			c.stack.Push(routine);
			coroutines.Add(c);
			c.Step();
			return c;
		}

		internal static void StopCoroutines(Predicate<Coroutine> match)
		{
			foreach (Coroutine c in coroutines) if (!c.done && match(c)) c.done = true;
		}

		// ---- Instantiate ----
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null)
			{
				// An Object that is neither a GameObject nor a Component is copied with
				// MemberwiseClone in this stub, so its lists and arrays stay shared with the
				// original; Unity's Instantiate copies their serialised data into new ones.
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			BeginLoad();
			try
			{
				GameObject root = CloneTree(src, null, map);
				root.name = src.name + "(Clone)";
				root.transform.localScale = src.transform.localScale;
				if (place) { root.transform.position = position; root.transform.rotation = rotation; }
				else { root.transform.position = src.transform.position; root.transform.rotation = src.transform.rotation; }
				foreach (KeyValuePair<object, object> p in map)
				{
					if (p.Key is GameObject || p.Key is Transform) continue;
					CopyFields(p.Key, p.Value, map, 0);
					if (p.Key is Behaviour) ((Behaviour)p.Value).en = ((Behaviour)p.Key).en;
				}
				return (Object)map[original];
			}
			finally { EndLoad(); }
		}

		static GameObject CloneTree(GameObject s, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(s.name);
			g.self = s.self; g.layer = s.layer; g.tag = s.tag; g.isStatic = s.isStatic;
			map[s] = g;
			map[s.transform] = g.transform;
			if (parent != null) { g.transform.parentT = parent; parent.children.Add(g.transform); }
			g.transform.localPosition = s.transform.localPosition;
			g.transform.localRotation = s.transform.localRotation;
			g.transform.localScale = s.transform.localScale;
			foreach (Component c in s.components)
				if (!(c is Transform) && !c.destroyed) map[c] = g.AddComponent(c.GetType());
			foreach (Transform t in s.transform.children) if (!t.destroyed) CloneTree(t.gameObject, g.transform, map);
			return g;
		}

		// Unity's serialised copy: fields (public and private, not [NonSerialized], not readonly) by value; arrays, lists
		// and [Serializable] classes copied deeply; references into the cloned tree point at the clones.
		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
		}

		static FieldInfo[] Fields(Type t)
		{
			FieldInfo[] fs;
			if (fieldCache.TryGetValue(t, out fs)) return fs;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type x = t; x != null && x != typeof(MonoBehaviour) && x != typeof(Behaviour) && x != typeof(Component) && x != typeof(Object) && x != typeof(object); x = x.BaseType)
				foreach (FieldInfo f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && !f.IsInitOnly) list.Add(f);
			return fieldCache[t] = list.ToArray();
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			Type t = v.GetType();
			if (t.IsValueType || v is string || depth > 8) return v;
			if (t.IsArray)
			{
				Array a = (Array)v, b = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return b;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList b = (IList)Activator.CreateInstance(t);
				foreach (object o in (IList)v) b.Add(CopyValue(o, map, depth + 1));
				return b;
			}
			if (t.IsSerializable && !(v is Delegate) && (t.Namespace == null || !t.Namespace.StartsWith("System")))
			{
				object b = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, b, map, depth + 1);
				return b;
			}
			// Other reference values, such as dictionaries or classes without [Serializable], are
			// shared between original and clone in this stub; Unity does not serialise them, so
			// its clone keeps the field's initial value.
			return v;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		int waitFrame;
		float waitUntil;
		object waitOn;

		internal bool Ready()
		{
			if (owner.destroyed) { done = true; return false; }
			if (Time.frameCount <= waitFrame || Time.time < waitUntil) return false;
			if (waitOn is AsyncOperation) return ((AsyncOperation)waitOn).isDone;
			if (waitOn is WWW) return ((WWW)waitOn).isDone;
			if (waitOn is Coroutine) return ((Coroutine)waitOn).done;
			return true;
		}

		// Runs to the next yield; nested IEnumerators run inside it.
		internal void Step()
		{
			while (!done && stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					done = true;
					if (Engine.ThrowErrors) throw;
					Engine.Exceptions.Add(e);
					Debug.LogError(e.ToString());
					return;
				}
				if (done) return;
				if (!more) { stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
				waitFrame = Time.frameCount;
				waitUntil = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : 0;
				waitOn = y;
				return;
			}
			done = true;
		}
	}
}
