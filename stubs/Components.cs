// Stand-in for the Unity engine's built-in components: not Unity. Audio, animation and particles
// keep only their state; bodies and boxes are moved and tested by Engine.Physics.
using UnityEngine;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera on an object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Live())
					if (go.tag == "MainCamera" && go.GetComponent<Camera>() != null && go.GetComponent<Camera>().enabled)
						return go.GetComponent<Camera>();
				return null;
			}
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool mute;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;

		public void Play() { isPlaying = true; }
	}

	/// <summary>Plays on enable and stops once its duration has passed, unless it loops.</summary>
	public class ParticleSystem : MonoBehaviour
	{
		public float duration = 1;
		public bool loop;
		public float emissionRate = 10;
		public bool isPlaying;
		float playTime;

		void OnEnable() { Play(); }

		void Update()
		{
			playTime += Time.deltaTime;
			if (!loop && playTime >= duration)
				isPlaying = false;
		}

		public void Play()
		{
			isPlaying = true;
			playTime = 0;
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float drag;
		public float mass = 1;
		public bool useGravity = true;
		public bool isKinematic;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public void AddForce(Vector3 force) { velocity += force / mass; }

		/// <summary>Pushes the body away from the point, less the further it is, none past the radius.</summary>
		public void AddExplosionForce(float force, Vector3 position, float radius)
		{
			Vector3 away = transform.position - position;
			float falloff = Mathf.Clamp01(1 - away.magnitude / radius);
			AddForce((away.magnitude > 0 ? away.normalized : Vector3.up) * force * falloff / mass / 50f);
		}
	}

	public class Collider : Component
	{
		static int count;
		internal int id = ++count;
		public bool isTrigger;
		public bool enabled = true;

		/// <summary>The body on this object or the nearest parent.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.GetComponent<Rigidbody>() != null)
						return t.gameObject.GetComponent<Rigidbody>();
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}
}
