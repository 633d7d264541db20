// Stand-in for the Unity engine's player loop. The host (the example, or a test) calls Step to run
// one frame: Start, Update, due Invokes, coroutines, LateUpdate, tweens, end-of-frame coroutines,
// then the frame's Destroys and scene loads. Script calls go by name through reflection, as the
// engine's messages do; an exception in a script is logged and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

// The tests read the stand-ins' state.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("tests")]

namespace UnityEngine {
	public class YieldInstruction {
		internal virtual bool Ready { get { return true; } }
	}

	public class WaitForSeconds : YieldInstruction {
		readonly double until;

		public WaitForSeconds(float seconds) {
			// The wait is timed from when the WaitForSeconds is made, not from when it is yielded
			// as in Unity. One instance that is cached and yielded again is therefore ready at
			// once here.
			until = Host.clock + seconds;
		}

		internal override bool Ready { get { return Host.clock >= until - 1e-6; } }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object wait;
		internal int frame;
		internal bool done;

		internal override bool Ready { get { return done; } }
	}

	public static class Host {
		internal class Invocation {
			internal MonoBehaviour owner;
			internal string method;
			internal double time;
			internal float repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static readonly List<string> scenes = new List<string>();
		internal static readonly List<Action> builders = new List<Action>();
		internal static readonly Queue<KeyValuePair<string, LoadSceneMode>> loads = new Queue<KeyValuePair<string, LoadSceneMode>>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static double clock;
		internal static int frame;
		internal static bool stepping;
		internal static bool building;
		internal static bool loading;
		internal static Scene activeScene;

		/// <summary>True once Application.Quit was called: no more frames run.</summary>
		public static bool quit { get; internal set; }

		/// <summary>Registers a scene in build order; the builder creates its objects.</summary>
		public static void RegisterScene(string name, Action builder) {
			scenes.Add(name);
			builders.Add(builder);
		}

		/// <summary>Holds the key down for the next frame.</summary>
		public static void PressKey(KeyCode key) {
			keys.Add(key);
		}

		/// <summary>Destroys every object and forgets all running work, for a fresh start.</summary>
		public static void Reset() {
			foreach (GameObject go in objects.ToArray()) {
				DestroyNow(go);
			}
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			loads.Clear();
			keys.Clear();
			DG.Tweening.DOTween.tweens.Clear();
			Social.Reset();
			GooglePlayGames.PlayGamesPlatform.Reset();
			UnityEngine.Purchasing.UnityPurchasing.paid.Clear();
			AudioListener.volume = 1f;
			Screen.width = 1080;
			Screen.height = 1920;
			quit = false;
		}

		/// <summary>Runs frames of the given length for the given time.</summary>
		public static void Run(float seconds, float deltaTime = 1f / 60f) {
			for (float t = 0f; t < seconds && !quit; t += deltaTime) {
				Step(deltaTime);
			}
		}

		public static void Step(float deltaTime = 1f / 60f) {
			if (quit) {
				return;
			}
			stepping = true;
			frame++;
			clock += deltaTime;
			Time.deltaTime = deltaTime;
			Time.time = (float)clock;

			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour script in scripts) {
				if (Runs(script) && !script.started) {
					script.started = true;
					// A Start declared as IEnumerator only has its iterator created here and never
					// advanced, so its body does not run, whereas Unity runs such a Start as a
					// coroutine.
					Call(script, "Start");
				}
			}
			foreach (MonoBehaviour script in scripts) {
				if (Runs(script) && script.started) {
					Call(script, "Update");
				}
			}
			foreach (Invocation invoke in invokes.ToArray()) {
				if (invoke.owner.destroyed) {
					invokes.Remove(invoke);
				}
				else if (invoke.time <= clock + 1e-6 && invokes.Contains(invoke)) {
					if (invoke.repeat < 0f) {
						invokes.Remove(invoke);
					}
					else {
						invoke.time += Math.Max(invoke.repeat, deltaTime);
					}
					Call(invoke.owner, invoke.method);
				}
			}
			RunCoroutines(false);
			foreach (MonoBehaviour script in scripts) {
				if (Runs(script) && script.started) {
					Call(script, "LateUpdate");
				}
			}
			DG.Tweening.DOTween.Update(deltaTime);
			RunCoroutines(true);
			foreach (KeyValuePair<Object, double> pending in destroys.ToArray()) {
				if (pending.Value <= clock + 1e-6) {
					destroys.Remove(pending);
					DestroyNow(pending.Key);
				}
			}
			keys.Clear();
			stepping = false;
			LoadScenes();
		}

		static bool Runs(MonoBehaviour script) {
			return !script.destroyed && script.enabled && script.go.activeInHierarchy;
		}

		static List<MonoBehaviour> Scripts() {
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) {
				foreach (Component component in go.components) {
					if (component is MonoBehaviour script) {
						scripts.Add(script);
					}
				}
			}
			return scripts;
		}

		static void RunCoroutines(bool endOfFrame) {
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				if (coroutine.done || (coroutine.wait is WaitForEndOfFrame) != endOfFrame) {
					continue;
				}
				if (coroutine.owner.destroyed || !coroutine.owner.go.activeInHierarchy) {
					coroutine.done = true;
				}
				else if ((endOfFrame || coroutine.frame < frame) && (!(coroutine.wait is YieldInstruction wait) || wait.Ready)) {
					Advance(coroutine);
				}
			}
			coroutines.RemoveAll(coroutine => coroutine.done);
		}

		static void Advance(Coroutine coroutine) {
			try {
				if (coroutine.routine.MoveNext() && !coroutine.done) {
					coroutine.wait = coroutine.routine.Current;
					coroutine.frame = frame;
				}
				else {
					coroutine.done = true;
				}
			}
			catch (Exception e) {
				coroutine.done = true;
				Debug.LogError(e);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
			if (!owner.go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because " + owner.name + " is inactive");
				return null;
			}
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(coroutine);
			Advance(coroutine);
			return coroutine;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName) {
			foreach (Coroutine coroutine in coroutines) {
				if (coroutine.owner == (object)owner && (methodName == null || coroutine.methodName == methodName)) {
					coroutine.done = true;
				}
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat) {
			invokes.Add(new Invocation { owner = owner, method = method, time = clock + time, repeat = repeat });
		}

		internal static MethodInfo Method(Type type, string name) {
			string key = type.FullName + "." + name;
			if (!methods.TryGetValue(key, out MethodInfo method)) {
				method = Array.Find(type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), m => m.Name == name);
				methods[key] = method;
			}
			return method;
		}

		internal static object Call(object target, string name, object value = null) {
			MethodInfo method = Method(target.GetType(), name);
			try {
				return method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
			catch (Exception e) {
				Debug.LogError(e);
				return null;
			}
		}

		/// <summary>Awake (once) and OnEnable, as a script's object becomes active.</summary>
		internal static void Wake(MonoBehaviour script) {
			if (building || script.destroyed) {
				return;
			}
			if (!script.awoken) {
				script.awoken = true;
				Call(script, "Awake");
			}
			if (script.enabled && script.go.activeInHierarchy && !script.destroyed) {
				Call(script, "OnEnable");
			}
		}

		/// <summary>Wakes the scripts of an object and its children, or stops them when deactivated.</summary>
		internal static void Activate(GameObject go, bool active) {
			if (go.activeInHierarchy != active || building) {
				return;
			}
			foreach (Component component in go.components.ToArray()) {
				if (component is MonoBehaviour script && go.activeInHierarchy == active) {
					if (active) {
						Wake(script);
					}
					else if (script.awoken) {
						StopCoroutines(script, null);
						if (script.enabled) {
							Call(script, "OnDisable");
						}
					}
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				if (child.go.active) {
					Activate(child.go, active);
				}
			}
		}

		internal static void Destroy(Object obj, float t) {
			if (!(obj is null)) {
				destroys.Add(new KeyValuePair<Object, double>(obj, clock + t));
			}
		}

		internal static void DestroyNow(Object obj) {
			if (obj.destroyed) {
				return;
			}
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray()) {
					DestroyNow(child.go);
				}
				// Scripts are only flagged destroyed here, and OnDisable and OnDestroy are not
				// called, unlike Unity, which calls them on each script of a destroyed object or
				// removed component.
				foreach (Component component in go.components) {
					component.destroyed = true;
				}
				go.transform.parent?.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (obj is Component component) {
				component.go.components.Remove(component);
			}
			obj.destroyed = true;
		}

		internal static void LoadScenes() {
			if (stepping || loading) {
				return;
			}
			loading = true;
			try {
				while (loads.Count > 0) {
					KeyValuePair<string, LoadSceneMode> load = loads.Dequeue();
					LoadScene(load.Key, load.Value);
				}
			}
			finally {
				loading = false;
				building = false;
			}
		}

		static void LoadScene(string name, LoadSceneMode mode) {
			int index = scenes.IndexOf(name);
			if (index < 0) {
				Debug.LogError("Scene '" + name + "' is not in the build");
				return;
			}
			if (mode == LoadSceneMode.Single) {
				foreach (GameObject go in objects.ToArray()) {
					if (go.transform.parent is null && !go.dontDestroy) {
						DestroyNow(go);
					}
				}
				activeScene = new Scene(index, name);
			}
			int first = objects.Count;
			building = true;
			builders[index]();
			building = false;
			foreach (GameObject go in objects.GetRange(first, objects.Count - first)) {
				if (go.transform.parent is null && go.active) {
					Activate(go, true);
				}
			}
			if (mode == LoadSceneMode.Single) {
				foreach (MonoBehaviour script in Scripts()) {
					if (!script.destroyed && Method(script.GetType(), "OnLevelWasLoaded") != null) {
						Call(script, "OnLevelWasLoaded", index);
					}
				}
			}
		}
	}
}
