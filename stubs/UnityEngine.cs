// Stand-in for the Unity engine: only the members that src/ calls, plus the host's calls that
// play a frame (Engine.frame) and send a message, as a scene and the engine would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine{
	public class Object{
		/// <summary>
		/// Does nothing in this stub, whereas Unity marks the object to survive a scene load.
		/// </summary>
		public static void DontDestroyOnLoad(Object target){
		}
	}

	public class GameObject : Object{
		internal static List<GameObject> all=new List<GameObject>();
		public string name;
		public bool active=true;
		public readonly Transform transform;
		internal List<Component> components=new List<Component>();

		public GameObject(string name){
			this.name=name;
			transform=AddComponent<Transform>();
			all.Add(this);
		}

		internal bool activeInHierarchy{
			get{ return active && (transform.parent==null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActiveRecursively(bool state){
			active=state;
			foreach(Transform child in transform.children){
				child.gameObject.SetActiveRecursively(state);
			}
		}

		public T AddComponent<T>() where T : Component, new(){
			T c=new T();
			c.gameObject=this;
			components.Add(c);
			// Awake runs here even on an inactive object, and OnEnable and Start never run. Unity
			// waits for activation before Awake and calls OnEnable and Start as well.
			call(c,"Awake",null);
			return c;
		}

		public T GetComponent<T>(){
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(){
			// Inactive children are included here, while Unity's overload without includeInactive
			// leaves them out.
			return components.OfType<T>().Concat(transform.children.SelectMany(t=>t.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		// Calls the named method, public or not, on every component that has it.
		public void SendMessage(string methodName,object value=null){
			foreach(Component c in components.ToArray()){
				call(c,methodName,value);
			}
		}

		internal static void call(Component c,string methodName,object value){
			MethodInfo m=c.GetType().GetMethod(methodName,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
			// A missing receiver is skipped silently here, whereas Unity's default SendMessage
			// options log an error.
			if(m!=null){
				m.Invoke(c,m.GetParameters().Length==0 ? null : new object[]{value});
			}
		}

		public static GameObject Find(string name){
			// Inactive objects are found here too, while Unity's GameObject.Find returns only
			// active ones.
			return all.Find(g=>g.name==name);
		}
	}

	public class Component : Object{
		public GameObject gameObject{ get; internal set; }
		public Transform transform{ get{ return gameObject.transform; } }
		public string name{ get{ return gameObject.name; } }

		public T GetComponent<T>(){
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component{
		public bool enabled=true;
	}

	public class MonoBehaviour : Behaviour{
	}

	public class Transform : Component{
		internal List<Transform> children=new List<Transform>();
		Transform _parent;
		public Vector3 localPosition{ get; set; }

		public Transform parent{
			get{ return _parent; }
			set{
				if(_parent!=null) _parent.children.Remove(this);
				_parent=value;
				if(value!=null) value.children.Add(this);
			}
		}

		public Transform root{ get{ return parent==null ? this : parent.root; } }

		public Vector3 position{
			// Ignores the parent's rotation and scale, unlike Unity.
			get{ return parent==null ? localPosition : parent.position+localPosition; }
			set{ localPosition=parent==null ? value : value-parent.position; }
		}

		public Transform Find(string name){
			// Only a direct child's exact name matches here, while Unity's Find also accepts a
			// path with slashes.
			return children.Find(t=>t.name==name);
		}
	}

	public class Collider : Component{
		public bool enabled=true;
	}

	public class BoxCollider : Collider{
	}

	public struct RaycastHit{
		public Collider collider;
		public Transform transform{ get{ return collider.transform; } }
	}

	public struct Vector3{
		public float x,y,z;

		public Vector3(float x,float y,float z){
			this.x=x; this.y=y; this.z=z;
		}

		public static Vector3 operator+(Vector3 a,Vector3 b){ return new Vector3(a.x+b.x,a.y+b.y,a.z+b.z); }
		public static Vector3 operator-(Vector3 a,Vector3 b){ return new Vector3(a.x-b.x,a.y-b.y,a.z-b.z); }
		public override string ToString(){ return "("+x+", "+y+", "+z+")"; }
	}

	public static class Debug{
		public static void Log(object message){ Console.WriteLine(message); }
		public static void LogError(object message){ Console.WriteLine("ERROR: "+message); }
	}

	public static class Input{
		internal static bool tap;

		public static bool GetMouseButtonDown(int button){
			return tap && button==0;
		}
	}

	// Kept in memory only, for the length of the process.
	public static class PlayerPrefs{
		static Dictionary<string,string> values=new Dictionary<string,string>();

		public static int GetInt(string key,int defaultValue){ return int.Parse(GetString(key,defaultValue.ToString())); }
		public static void SetInt(string key,int value){ SetString(key,value.ToString()); }
		public static string GetString(string key,string defaultValue){ return values.TryGetValue(key,out string v) ? v : defaultValue; }
		public static void SetString(string key,string value){ values[key]=value; }
	}

	public class AndroidJavaObject : IDisposable{
		internal object value;

		internal AndroidJavaObject(object value){
			this.value=value;
		}

		public void Dispose(){
		}
	}

	// Reaches the stand-in class in stubs/ that bears the Java class's name.
	public class AndroidJavaClass : AndroidJavaObject{
		Type type;

		public AndroidJavaClass(string className) : base(null){
			type=typeof(AndroidJavaClass).Assembly.GetType(className);
			if(type==null) throw new Exception("java.lang.ClassNotFoundException: "+className);
		}

		public void CallStatic(string methodName,params object[] args){
			object[] values=Array.ConvertAll(args,a=>a is AndroidJavaObject o ? o.value : a);
			type.GetMethod(methodName,Array.ConvertAll(values,v=>v.GetType())).Invoke(null,values);
		}

		public T GetStatic<T>(string fieldName){
			return (T)(object)new AndroidJavaObject(type.GetField(fieldName).GetValue(null));
		}
	}

	// The host's side of the engine.
	public static class Engine{
		// Plays one frame: Update on every enabled behaviour that is active with all its parents,
		// with a tap in this frame when one is given, then the running tweens.
		public static void frame(float deltaTime,bool tap=false){
			Input.tap=tap;
			foreach(GameObject go in GameObject.all.ToArray()){
				if(!go.activeInHierarchy) continue;
				foreach(Behaviour b in go.components.OfType<Behaviour>().Where(b=>b.enabled).ToArray()){
					GameObject.call(b,"Update",null);
				}
			}
			Input.tap=false;
			Go.advance(deltaTime);
		}
	}
}
