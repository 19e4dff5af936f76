// Stand-in for the Unity engine: components and the Unity 4 shortcuts to their neighbours.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Light light { get { return gameObject.light; } }
		public Camera camera { get { return gameObject.camera; } }

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		// A copy of this component, its fields copied, on another object (Instantiate).
		public Component CopyTo(GameObject go)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = go;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Light : Behaviour
	{
	}

	public class Camera : Behaviour
	{
	}

	public enum WrapMode { Default, Once, Loop }

	/// <summary>
	/// Playing only stores the clip name in playing; unlike Unity, nothing is animated.
	/// </summary>
	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		public string playing;

		public void Play()
		{
			playing = "default";
		}

		public void Play(string clip)
		{
			playing = clip;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		/// <summary>
		/// Same as eulerAngles in this stub, as transforms have no parent here; Unity gives the
		/// angles relative to the parent.
		/// </summary>
		public Vector3 localEulerAngles
		{
			get { return eulerAngles; }
			set { eulerAngles = value; }
		}

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }

		public void Rotate(float x, float y, float z)
		{
			rotation = rotation * Quaternion.Euler(x, y, z);
		}

		public void Translate(Vector3 translation)
		{
			position = position + TransformDirection(translation);
		}

		public void LookAt(Vector3 worldPosition)
		{
			var d = worldPosition - position;
			var yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
			var pitch = -Mathf.Atan2(d.y, Mathf.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
			rotation = Quaternion.Euler(pitch, yaw, 0);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public Vector3 TransformDirection(float x, float y, float z)
		{
			return rotation * new Vector3(x, y, z);
		}
	}
}
