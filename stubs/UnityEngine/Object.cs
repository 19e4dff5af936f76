// Stand-in for the Unity engine: Object, GameObject and the scene that holds them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Unlike Unity, which destroys at the end of the frame and can also remove components,
		/// this removes a GameObject from the scene at once and ignores any other object.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go) Scene.objects.Remove(go);
		}

		/// <summary>
		/// Only GameObjects can be copied here; any other Object throws an InvalidCastException,
		/// where Unity would clone it.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var from = (GameObject)original;
			var copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in from.components)
			{
				if (!(c is Transform)) copy.components.Add(c.CopyTo(copy));
			}
			return copy;
		}
	}

	// The loaded scene: every object that new GameObject made, until it is destroyed.
	public static class Scene
	{
		public static List<GameObject> objects = new List<GameObject>();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Scene.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }
		public Light light { get { return (Light)GetComponent(typeof(Light)); } }
		public Camera camera { get { return (Camera)GetComponent(typeof(Camera)); } }

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public static GameObject Find(string name)
		{
			return Scene.objects.Find(go => go.activeSelf && go.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Scene.objects.Find(go => go.activeSelf && go.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Scene.objects.FindAll(go => go.activeSelf && go.tag == tag).ToArray();
		}

		public void SendMessage(string methodName)
		{
			if (!Call(methodName, null, false)) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName, object value)
		{
			if (!Call(methodName, value, true)) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		// Calls the method of that name, public or not, on each component; true when one took it.
		public bool Call(string methodName, object value, bool withValue)
		{
			var received = false;
			foreach (var c in components.ToArray())
			{
				for (var type = c.GetType(); type != typeof(Component); type = type.BaseType)
				{
					var method = Array.Find(type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
						m => m.Name == methodName && m.GetParameters().Length == (withValue ? 1 : 0));
					if (method == null && withValue)
						method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
					if (method == null) continue;
					method.Invoke(c, method.GetParameters().Length == 1 ? new[] { value } : null);
					received = true;
					break;
				}
			}
			return received;
		}
	}
}
