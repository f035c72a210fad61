// Stand-in for Unity's rendering, audio, particle and collider components and the image effects
// the BlurEffect image effect (Unity's standard assets). They keep what is set and draw or play nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera camera = gameObject.GetComponent<Camera>();
					if (camera != null && camera.enabled) return camera;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// position.z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = orthographic ? orthographicSize : Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad) * position.z;
			Vector3 local = new Vector3(
				(position.x / Screen.width * 2f - 1f) * halfHeight * aspect,
				(position.y / Screen.height * 2f - 1f) * halfHeight,
				position.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			position.z = nearClipPlane;
			Vector3 origin = ScreenToWorldPoint(position);
			return new Ray(origin, orthographic ? transform.rotation * Vector3.forward : origin - transform.position);
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }

		// As in Unity, the first use gives this renderer its own copy of the shared material.
		Material ownMaterial;
		public Material material
		{
			get
			{
				if (ownMaterial == null || ownMaterial != sharedMaterial)
					sharedMaterial = ownMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
				return ownMaterial;
			}
			set { sharedMaterial = ownMaterial = value; }
		}

		// A copy made by Instantiate shares the material until it asks for its own.
		internal override void OnCloned() { ownMaterial = null; }
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		float startTime;
		bool playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }

		// Playing from Play until Stop or the clip's length has passed (a stand-in clip's length is 0,
		// so it plays for the frame it was started in) unless it loops.
		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Time.time - startTime <= clip.length); }
		}

		public void Play()
		{
			playing = clip != null;
			startTime = Time.time;
		}

		public void PlayOneShot(AudioClip clip) { }

		public void Stop() { playing = false; }
	}

	public class ParticleEmitter : Component
	{
		public bool enabled { get; set; } = true;
		public bool emit { get; set; } = true;
	}

	public class ParticleRenderer : Renderer { }

	public class ParticleAnimator : Component
	{
		public bool autodestruct { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class BlurEffect : MonoBehaviour { }

}
