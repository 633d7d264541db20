// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform). The engine is not to be had here; these classes hold
// the scene graph and hand lifecycle calls to Host, which runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static void Destroy(Object obj, float t = 0f) {
			Host.Destroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.dontDestroy = true;
		}

		/// <summary>
		/// Copies the object's whole GameObject with its children and components; references inside
		/// the copy that pointed into the original point at the copy.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, map);
			foreach (Object made in map.Values) {
				if (made is Component && !(made is Transform)) {
					Remap(made, map);
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Activate(copy, true);
			return (T)map[original];
		}

		/// <summary>The live components of that type on active objects.</summary>
		public static T[] FindObjectsOfType<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (GameObject go in Host.objects) {
				// Only the first component of type T on each object is found here, while Unity
				// returns every matching component, several on one object included.
				T component = go.GetComponent<T>();
				if (go.activeInHierarchy && component != null) {
					found.Add(component);
				}
			}
			return found.ToArray();
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			// The copy keeps the source's name, whereas Unity names an instantiated object after
			// the original with "(Clone)" appended.
			GameObject go = new GameObject(source.name, source.transform is RectTransform ? typeof(RectTransform) : typeof(Transform));
			go.tag = source.tag;
			go.active = source.active;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			if (parent != null) {
				go.transform.parentTransform = parent;
				parent.children.Add(go.transform);
			}
			foreach (Component component in source.components) {
				if (component is Transform) {
					continue;
				}
				// MemberwiseClone is shallow, so lists and other non-Object references are shared
				// with the original, and fields that are not serialized are copied too. Unity
				// copies serialized data only and gives the copy its own lists and arrays.
				Component clone = (Component)component.MemberwiseClone();
				if (clone is MonoBehaviour script) {
					script.awoken = false;
					script.started = false;
				}
				go.components.Add(clone);
				map[component] = clone;
			}
			foreach (Transform child in source.transform.children.ToArray()) {
				Copy(child.gameObject, go.transform, map);
			}
			return go;
		}

		static void Remap(Object made, Dictionary<Object, Object> map) {
			for (Type type = made.GetType(); type != typeof(Object); type = type.BaseType) {
				foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)) {
					object value = field.GetValue(made);
					// Only fields holding an Object or an Object[] are pointed at the copy, so a
					// List of components keeps referring to the original, unlike Unity, which also
					// remaps serialized references inside lists.
					if (value is Object reference && map.TryGetValue(reference, out Object copied)) {
						field.SetValue(made, copied);
					}
					else if (value is Object[] array && Array.Exists(array, item => item is not null && map.ContainsKey(item))) {
						Object[] remapped = (Object[])array.Clone();
						for (int i = 0; i < remapped.Length; i++) {
							if (remapped[i] is not null && map.TryGetValue(remapped[i], out Object item)) {
								remapped[i] = item;
							}
						}
						field.SetValue(made, remapped);
					}
				}
			}
		}

		static bool Alive(Object o) {
			return !(o is null) && !o.destroyed;
		}

		// As in the engine, a destroyed object compares equal to null.
		public static implicit operator bool(Object o) {
			return Alive(o);
		}

		public static bool operator ==(Object a, Object b) {
			return Alive(a) && Alive(b) ? ReferenceEquals(a, b) : !Alive(a) && !Alive(b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}
	}

	public class Component : Object {
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() {
			return go.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null) {
			go.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) {
					return;
				}
				isEnabled = value;
				if (this is MonoBehaviour script && script.awoken && go.activeInHierarchy) {
					Host.Call(this, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			return Host.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName) {
			return Host.StartCoroutine(this, (IEnumerator)Host.Call(this, methodName), methodName);
		}

		public void StopCoroutine(string methodName) {
			Host.StopCoroutines(this, methodName);
		}

		public void StopAllCoroutines() {
			Host.StopCoroutines(this, null);
		}

		public void Invoke(string methodName, float time) {
			Host.Invoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Host.Invoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke() {
			Host.invokes.RemoveAll(invoke => invoke.owner == (object)this);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool dontDestroy;
		internal bool active = true;

		public GameObject(string name, params Type[] components) {
			this.name = name;
			Host.objects.Add(this);
			Attach(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
			foreach (Type type in components) {
				if (!typeof(Transform).IsAssignableFrom(type)) {
					AddComponent(type);
				}
			}
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		Component Attach(Component component) {
			component.go = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			Component component = Attach((Component)Activator.CreateInstance(type, true));
			if (component is MonoBehaviour script && activeInHierarchy) {
				Host.Wake(script);
			}
			return component;
		}

		public T GetComponent<T>() {
			foreach (Component component in components) {
				if (component is T found) {
					return found;
				}
			}
			return default(T);
		}

		public void SetActive(bool value) {
			if (active == value) {
				return;
			}
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) {
				Host.Activate(this, value);
			}
		}

		/// <summary>
		/// Calls the named method, private or not, on every script of this object.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			bool received = false;
			foreach (Component component in components.ToArray()) {
				if (component is MonoBehaviour && !component.destroyed && Host.Method(component.GetType(), methodName) != null) {
					received = true;
					Host.Call(component, methodName, value);
				}
			}
			if (!received) {
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
			}
		}
	}

	public class Transform : Component {
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } }

		public Vector3 position {
			get { return parent is null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent is null ? value : parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parent is null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles { set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 point) {
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, point);
			return parent is null ? local : parent.TransformPoint(local);
		}

		Vector3 InverseTransformPoint(Vector3 point) {
			Vector3 local = Quaternion.Inverse(localRotation) * ((parent is null ? point : parent.InverseTransformPoint(point)) - localPosition);
			return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
		}

		// The scale of each local axis in world space, or the inverse scale in the given parent's space.
		Vector3 AxisScales(Transform space, bool inverse) {
			float[] scales = { 1f, 1f, 1f };
			Vector3[] axes = { Vector3.right, Vector3.up, Vector3.forward };
			for (int i = 0; i < 3; i++) {
				for (Transform t = space; !(t is null); t = t.parent) {
					Vector3 along = Quaternion.Inverse(t.rotation) * (rotation * axes[i]);
					Vector3 scale = inverse ? new Vector3(1f / t.localScale.x, 1f / t.localScale.y, 1f / t.localScale.z) : t.localScale;
					scales[i] *= Vector3.Scale(scale, along).magnitude;
				}
			}
			return new Vector3(scales[0], scales[1], scales[2]);
		}

		/// <summary>
		/// Keeps the world position, rotation and scale, as the engine does.
		/// </summary>
		public void SetParent(Transform newParent) {
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = Vector3.Scale(localScale, AxisScales(parent, false));
			if (!(parent is null)) {
				parent.children.Remove(this);
			}
			parentTransform = newParent;
			if (!(newParent is null)) {
				newParent.children.Add(this);
			}
			position = worldPosition;
			rotation = worldRotation;
			localScale = Vector3.Scale(worldScale, AxisScales(newParent, true));
		}

		public void LookAt(Vector3 worldPosition) {
			rotation = Quaternion.LookRotation(worldPosition - position);
		}
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}
}
