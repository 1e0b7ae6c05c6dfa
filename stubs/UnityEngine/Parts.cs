// Stand-in for the Unity engine: what the renderer, the sound and the physics own, as plain state;
// the frame loop (Player) moves rigidbodies and sends trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Renderer, sound and physics parts are plain fields that only record what scripts set, so
	/// play, cross-fade and colour calls do nothing beyond being read back.
	/// </summary>
	public class Texture : Object
	{
	}

	public class GUISkin : Object
	{
	}

	public class Material : Object
	{
		Dictionary<string, Color> pColors = new Dictionary<string, Color>();

		public void SetColor(string nName, Color nColor)
		{
			pColors[nName] = nColor;
		}

		public Color GetColor(string nName)
		{
			return pColors.GetValueOrDefault(nName);
		}
	}

	public static class RenderSettings
	{
		public static Color fogColor;
		public static Color ambientLight;
	}

	public class Light : Behaviour
	{
		public Color color;
	}

	public class Skybox : Behaviour
	{
		public Material material;
	}

	public class MeshRenderer : Component
	{
		public Material material;
	}

	public class Camera : Behaviour
	{
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class AnimationClip : Object
	{
	}

	public class Animation : Behaviour
	{
		string pPlaying;

		public void CrossFade(string nName)
		{
			pPlaying = nName;
		}

		public bool IsPlaying(string nName)
		{
			return pPlaying == nName;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public Vector3 centerOfMass;
	}

	// the stand-in's colliders are spheres
	public class Collider : Component
	{
		public bool isTrigger;
		public float radius = 1;
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class CharacterController : Collider
	{
		// stops at the ground
		public CollisionFlags Move(Vector3 nMotion)
		{
			Vector3 p = transform.position + nMotion;
			float nGround = Player.gGround(p);
			bool nBelow = p.y <= nGround;
			p.y = Math.Max(p.y, nGround);
			transform.position = p;
			return nBelow ? CollisionFlags.Below : CollisionFlags.None;
		}
	}
}
