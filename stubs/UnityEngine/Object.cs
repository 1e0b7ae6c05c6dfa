// Stand-in for the Unity engine: objects, components and transforms.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Objects, components and the transform tree: destroyed objects test as null, and Transform
	/// stores only local values, working out world position and rotation up the parent chain on
	/// each get and set.
	/// </summary>
	public enum Space { World, Self }

	public class Object
	{
		public string name;
		internal bool pDestroyed;

		// false once destroyed, as in Unity
		public static implicit operator bool(Object nObject)
		{
			return !ReferenceEquals(nObject, null) && !nObject.pDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			return a ? ReferenceEquals(a, b) : !b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static Object Instantiate(Object nOriginal, Vector3 nPosition, Quaternion nRotation)
		{
			return Player.Copy(nOriginal, nPosition, nRotation);
		}

		// takes effect at the end of the frame
		public static void Destroy(Object nObject)
		{
			Player.pDoomed.Add(nObject);
		}

		internal Object Clone()
		{
			return (Object)MemberwiseClone();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent("Rigidbody") as Rigidbody; } }

		public Component GetComponent(string nType)
		{
			return gameObject.GetComponent(nType);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class GameObject : Object
	{
		public Transform transform;
		internal List<Component> pComponents = new List<Component>();

		// a new object stands in the level that is loaded
		public GameObject(string nName)
		{
			name = nName;
			transform = AddComponent<Transform>();
			Player.pRoots.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T nComponent = new T();
			nComponent.gameObject = this;
			pComponents.Add(nComponent);
			Player.Awaken(new List<Component> { nComponent });
			return nComponent;
		}

		public Component GetComponent(string nType)
		{
			return pComponents.Find(c => c.GetType().Name == nType);
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal Transform pParent;
		internal List<Transform> pChildren = new List<Transform>();

		// keeps the local position, rotation and scale
		public Transform parent
		{
			get { return pParent; }
			// Unity's parent setter keeps the world position, rotation and scale instead.
			set
			{
				if (pParent) pParent.pChildren.Remove(this); else Player.pRoots.Remove(gameObject);
				pParent = value;
				if (value) value.pChildren.Add(this); else Player.pRoots.Add(gameObject);
			}
		}

		public Vector3 position
		{
			get { return pParent ? pParent.position + pParent.rotation * localPosition : localPosition; }
			set { localPosition = pParent ? Quaternion.Inverse(pParent.rotation) * (value - pParent.position) : value; }
		}

		public Quaternion rotation
		{
			get { return pParent ? pParent.rotation * localRotation : localRotation; }
			set { localRotation = pParent ? Quaternion.Inverse(pParent.rotation) * value : value; }
		}

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Rotate(Vector3 nAngles, Space nSpace)
		{
			localRotation = nSpace == Space.Self ? localRotation * Quaternion.Euler(nAngles) : Quaternion.Euler(nAngles) * localRotation;
		}

		// the stand-in keeps the object upright: nUp is taken to be up
		public void LookAt(Vector3 nTarget, Vector3 nUp)
		{
			Vector3 nLook = nTarget - position;
			if (nLook.magnitude > 1e-5f)
			{
				rotation = Quaternion.LookRotation(nLook);
			}
		}
	}
}
