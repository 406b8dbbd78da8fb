// Plain stand-in for Unity's scripting API (UnityEngine): objects, components, a player loop and
// scene loading done by the host, with no rendering, physics or audio. Not the Unity engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// The host's side: builds scenes by name, runs frames, and ends with Application.Quit.
	/// </summary>
	public static class Engine {
		public static Action<string> BuildScene;
		public static bool running = true;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static int frameCount;

		public static IEnumerable<T> Components<T>() where T : Component {
			return objects.ToList().SelectMany(o => o.components.OfType<T>());
		}

		public static void Frame(float seconds){
			frameCount++;
			Time.deltaTime = seconds;
			Time.realtimeSinceStartup += seconds;
			foreach(AsyncOperation op in loads.ToList()) op.Advance();
			List<MonoBehaviour> fresh;
			while((fresh = Live().Where(b => b.state == 0).ToList()).Count > 0){
				foreach(MonoBehaviour b in fresh) { b.state = 1; b.Call("Awake"); }
				foreach(MonoBehaviour b in fresh) if(b.enabled) b.Call("OnEnable");
			}
			foreach(MonoBehaviour b in Live().Where(b => b.state == 1)) { b.state = 2; b.Call("Start"); }
			foreach(MonoBehaviour b in Live().Where(b => b.state == 2)) b.Call("Update");
			foreach(Coroutine co in coroutines.ToList()){
				if(co.owner.dead || !co.owner.gameObject.activeInHierarchy) coroutines.Remove(co);
				else if(co.frame < frameCount && co.Ready()) co.Step();
			}
			Array.Copy(Input.mouseButtons, Input.lastButtons, 3);
		}

		// A fresh list each call: a behaviour that ends or is disabled mid-frame is skipped.
		static IEnumerable<MonoBehaviour> Live(){
			return Components<MonoBehaviour>().ToList().Where(b => !b.dead && b.enabled && b.gameObject.activeInHierarchy);
		}

		public static void Reset(){
			foreach(GameObject o in objects.Where(o => o.transform.parent == null).ToList()) Object.Destroy(o);
			loads.Clear();
			coroutines.Clear();
			running = true;
			Application.loadedLevelName = null;
			Time.realtimeSinceStartup = 0;
			Input.mousePosition = new Vector3(0, 0, 0);
			Input.mouseScrollWheel = 0;
			Input.touchCount = 0;
			Array.Clear(Input.mouseButtons);
			Array.Clear(Input.lastButtons);
		}
	}

	public class Object {
		internal bool dead;
		internal bool kept;
		public virtual string name { get; set; }

		/// <summary>
		/// In this stub, destruction happens at once and no OnDestroy is sent. Unity finishes the
		/// destroy after the current frame's update loop and calls OnDestroy.
		/// </summary>
		public static void Destroy(Object obj){
			if(obj is GameObject go) {
				if(go.activeInHierarchy) go.Send("OnDisable");
				go.End();
			} else if(obj is Component c && !c.dead) {
				if(c is MonoBehaviour b && b.state > 0 && b.enabled && c.gameObject.activeInHierarchy) b.Call("OnDisable");
				c.dead = true;
				c.gameObject.components.Remove(c);
			}
		}

		public static void DontDestroyOnLoad(Object obj){
			obj.kept = true;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf = true;

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value){
			bool was = activeInHierarchy;
			activeSelf = value;
			if(was != activeInHierarchy) Send(value ? "OnEnable" : "OnDisable");
		}

		public static GameObject Find(string name){
			// In this stub only the bare object name is matched. Unity takes a name containing '/'
			// as a path through the hierarchy.
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		internal void Send(string method){
			foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) if(b.state > 0 && b.enabled) b.Call(method);
			foreach(Transform child in transform.children.ToList()) if(child.gameObject.activeSelf) child.gameObject.Send(method);
		}

		internal void End(){
			foreach(Transform child in transform.children.ToList()) child.gameObject.End();
			dead = true;
			foreach(Component c in components) c.dead = true;
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal int state;

		// A callback written as IEnumerator (such as Start) runs as a coroutine, as in Unity.
		internal void Call(string method){
			if(GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null) is IEnumerator routine) StartCoroutine(routine);
		}

		public void StartCoroutine(IEnumerator routine){
			Coroutine co = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(co);
			co.Step();
		}

		public static void print(object message){
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// A running coroutine: waits on what it last yielded (null one frame, WaitForSeconds, AsyncOperation).
	/// </summary>
	internal class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		float since;

		internal bool Ready(){
			if(routine.Current is WaitForSeconds w) return Time.realtimeSinceStartup - since >= w.seconds;
			return !(routine.Current is AsyncOperation op) || op.isDone;
		}

		internal void Step(){
			frame = Engine.frameCount;
			since = Time.realtimeSinceStartup;
			if(!routine.MoveNext()) Engine.coroutines.Remove(this);
		}
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 position;
		public Vector3 eulerAngles;

		public Transform parent {
			get { return parentTransform; }
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}

		public Transform Find(string name){
			// Only direct children with exactly this name are searched here. Unity's
			// Transform.Find also follows a '/' path to deeper children.
			return children.FirstOrDefault(c => c.name == name);
		}

		public Transform FindChild(string name){
			return Find(name);
		}

		// Moves along the object's own axes, as Unity's default Space.Self does.
		public void Translate(Vector3 translation){
			position = position + Rotated(translation);
		}

		public void Translate(float x, float y, float z){
			Translate(new Vector3(x, y, z));
		}

		public void Rotate(Vector3 eulers){
			// In this stub the angles are simply added to eulerAngles. Unity's Rotate turns the
			// object around its own axes, which gives different angles once more than one axis is
			// involved.
			eulerAngles = eulerAngles + eulers;
		}

		public Vector3 right { get { return Rotated(new Vector3(1, 0, 0)); } }
		public Vector3 up { get { return Rotated(new Vector3(0, 1, 0)); } }

		// Unity applies euler angles around z, then x, then y.
		Vector3 Rotated(Vector3 v){
			Turn(ref v.x, ref v.y, eulerAngles.z);
			Turn(ref v.y, ref v.z, eulerAngles.x);
			Turn(ref v.z, ref v.x, eulerAngles.y);
			return v;
		}

		static void Turn(ref float a, ref float b, float degrees){
			double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
			float a0 = a;
			a = (float)(a0 * c - b * s);
			b = (float)(a0 * s + b * c);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x; this.y = y; this.z = z;
		}

		public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode() { return (x, y, z).GetHashCode(); }
	}

	public struct Vector2 {
		public float x, y;
		public static Vector2 zero = new Vector2(0, 0);

		public Vector2(float x, float y){
			this.x = x; this.y = y;
		}

		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a){
			this.r = r; this.g = g; this.b = b; this.a = a;
		}
	}

	public static class Mathf {
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class MeshRenderer : Component {
		public bool enabled = true;
	}

	public class AudioClip : Object {
	}

	public static class Time {
		public static float deltaTime;
		public static float realtimeSinceStartup;
	}

	/// <summary>
	/// The host sets the state between frames; a button is "down" on the first frame it is held.
	/// </summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static float mouseScrollWheel;
		public static int touchCount;
		public static readonly bool[] mouseButtons = new bool[3];
		internal static readonly bool[] lastButtons = new bool[3];

		/// <summary>
		/// Here any axis other than the scroll wheel gives 0. Unity throws for an axis that is not
		/// set up in its input manager.
		/// </summary>
		public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? mouseScrollWheel : 0; }
		public static bool GetMouseButton(int button) { return mouseButtons[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseButtons[button] && !lastButtons[button]; }
	}

	public static class Application {
		public static string loadedLevelName;

		/// <summary>
		/// In this stub the old scene is destroyed and the new one built before the call returns.
		/// In Unity the level load completes on the next frame.
		/// </summary>
		public static void LoadLevel(string name){
			foreach(GameObject o in Engine.objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Object.Destroy(o);
			loadedLevelName = name;
			Engine.BuildScene(name);
		}

		// As in Unity, the added level is there on the next frame, not right after the call.
		public static void LoadLevelAdditive(string name){
			Engine.loads.Add(new AsyncOperation { scene = name, progress = 0.5f, additive = true });
		}

		public static AsyncOperation LoadLevelAsync(string name){
			AsyncOperation op = new AsyncOperation { scene = name };
			Engine.loads.Add(op);
			return op;
		}

		public static void Quit(){
			Engine.running = false;
		}

		public static void OpenURL(string url){
			Console.WriteLine("OpenURL " + url);
		}
	}

	/// <summary>
	/// A scene loading in the background: half done after one frame, loaded on the next. An additive
	/// load starts half done, so it is there on the next frame.
	/// </summary>
	public class AsyncOperation {
		internal string scene;
		internal bool additive;
		public float progress;
		public bool isDone;

		internal void Advance(){
			progress += 0.5f;
			if(progress < 1) return;
			Engine.loads.Remove(this);
			if(additive) Engine.BuildScene(scene);
			else Application.LoadLevel(scene);
			isDone = true;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	public static class WWW {
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}

	public class Image : Component {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Slider : Component {
		public float value;
	}

	public class Button : Component {
		public bool interactable = true;
		// Unity's button draws with the Image on its own object.
		public Image image { get { return GetComponent<Image>() ?? gameObject.AddComponent<Image>(); } }
	}
}
