// Stand-in for the Unity engine, not the real thing: the scene's objects and the components the scripts use.
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;
		// As in the engine, a destroyed or missing object is false in if(obj).
		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
	}

	public class GameObject : Object {
		/// <summary>
		/// Any string can be set as a tag here; Unity throws for a tag not defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		// A new object joins the loaded scene with its own Transform.
		public GameObject(string name) {
			this.name = name;
			Engine.scene.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components)
				if (c is T t) return t;
			return null;
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public static GameObject Find(string name) { return Engine.scene.Find(o => o.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.scene.Find(o => o.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.scene.FindAll(o => o.tag == tag).ToArray(); }

		internal void Destroy() {
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		/// <summary>
		/// parent is only a field: a child's position does not follow its parent as it does in
		/// Unity.
		/// </summary>
		public Transform parent;
		public Vector3 up { get { return rotation * Vector3.up; } }
	}

	public class Rigidbody : Component {
		/// <summary>
		/// velocity is only stored; this stub never moves the object by it, unlike Unity's physics.
		/// </summary>
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public bool isKinematic;
	}

	// The scene sets the bounds; nothing moves them.
	public class Collider : Component {
		public Bounds bounds;
	}

	public class WheelCollider : Collider {
		public float motorTorque, brakeTorque, steerAngle, radius, suspensionDistance, rpm;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Material : Object {
		public Color color = Color.white;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class HideInInspector : System.Attribute {}
}
