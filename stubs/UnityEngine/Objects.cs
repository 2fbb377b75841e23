// Stand-in for the Unity engine's objects and components, not the engine: only the members that
// the game's scripts call, in the engine's names and shapes, with no rendering, sound or animation.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static implicit operator bool(Object exists)
		{
			// Only a null reference counts as false here; Unity also treats a destroyed object as
			// false.
			return !ReferenceEquals(exists, null);
		}

		// Copies the object with its children and components; the behaviours' references to parts
		// of the original point at the copied parts.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = Copy((GameObject)original, copies);
			foreach (Object part in copies.Values)
			{
				for (Type type = part.GetType(); part is MonoBehaviour && type != typeof(MonoBehaviour); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					{
						if (field.GetValue(part) is Object target && copies.TryGetValue(target, out Object copied))
							field.SetValue(part, copied);
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.SetActive(original.activeSelf);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach (Component part in original.components)
			{
				if (part is Transform)
					continue;
				Component clone = (Component)part.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour behaviour)
					behaviour.started = false;
				copy.components.Add(clone);
				copies[part] = clone;
			}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copies).transform.parent = copy.transform;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public Transform transform;

		public string tag = "Untagged";

		public bool activeSelf = true;

		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		internal bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// Only sets the flag, whereas Unity also sends OnEnable or OnDisable to the object's
			// behaviours.
			activeSelf = value;
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation { behaviour = this, method = methodName, time = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(invocation => invocation.behaviour == this && invocation.method == methodName);
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;

		public Quaternion localRotation = Quaternion.identity;

		Transform parentTransform;

		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform)
					parentTransform.children.Remove(this);
				// localPosition is kept, so the world position moves with the new parent, unlike
				// Unity's parent setter, which keeps the world position.
				parentTransform = value;
				if (value)
					value.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return parent ? parent.position + parent.rotation * localPosition : localPosition; }
			set { localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value; }
		}

		public Quaternion rotation
		{
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	public class RectTransform : Transform
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public Vector3 angularVelocity;

		public void MovePosition(Vector3 position)
		{
			transform.position = position;
		}

		public void MoveRotation(Quaternion rotation)
		{
			transform.rotation = rotation;
		}
	}

	public class BoxCollider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	/// <summary>
	/// Carries no data here, unlike Unity's Collision with its contacts, collider and relative
	/// velocity.
	/// </summary>
	public class Collision
	{
	}

	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();

		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material()
		{
		}

		public Material(Material source)
		{
			floats = new Dictionary<string, float>(source.floats);
			colors = new Dictionary<string, Color>(source.colors);
		}

		public float GetFloat(string propertyName)
		{
			return floats.GetValueOrDefault(propertyName);
		}

		public void SetFloat(string propertyName, float value)
		{
			floats[propertyName] = value;
		}

		public Color GetColor(string propertyName)
		{
			return colors.GetValueOrDefault(propertyName);
		}

		public void SetColor(string propertyName, Color value)
		{
			colors[propertyName] = value;
		}
	}

	public class Renderer : Component
	{
		/// <summary>
		/// A plain field here, whereas reading Unity's Renderer.material gives the renderer its own
		/// copy of the shared material.
		/// </summary>
		public Material material;
	}

	public class Mesh : Object
	{
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Animator : Component
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public bool GetBool(string name)
		{
			return bools.GetValueOrDefault(name);
		}

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}
	}

	public class Animation : Component
	{
		/// <summary>
		/// Records one name and never finishes, so IsPlaying stays true until Stop, unlike Unity,
		/// where it turns false when the clip ends.
		/// </summary>
		string playing;

		public void Play(string animation)
		{
			playing = animation;
		}

		public void Stop(string name)
		{
			if (playing == name)
				playing = null;
		}

		public bool IsPlaying(string name)
		{
			return playing == name;
		}
	}

	public class Light : Component
	{
	}

	public class Camera : Component
	{
	}

	public class AudioSource : Component
	{
		public float pitch = 1;

		public bool isPlaying;

		/// <summary>
		/// isPlaying stays true for good here; in Unity it turns false when the clip ends.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
