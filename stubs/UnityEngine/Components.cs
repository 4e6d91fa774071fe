// Stand-in for the Unity engine's built-in components (a host that can't run here); physics,
// sound and rendering are not done, the components only keep what the scripts set and read.
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1f, 1f);
	}

	public struct ContactPoint2D
	{
		public Vector2 normal;
	}

	public class Collision2D
	{
		public Collision2D (GameObject gameObject, Rigidbody2D rigidbody, Vector2 normal)
		{
			this.gameObject = gameObject;
			this.rigidbody = rigidbody;
			contacts = new ContactPoint2D[] { new ContactPoint2D { normal = normal } };
		}

		public GameObject gameObject { get; private set; }
		public Rigidbody2D rigidbody { get; private set; }
		public ContactPoint2D[] contacts { get; private set; }
	}

	// Orthographic: the screen maps linearly onto the world rectangle the camera sees.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		/// <summary>
		/// Always maps as an orthographic camera and ignores rotation, while Unity uses perspective
		/// maths for a perspective camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			float halfHeight = orthographicSize;
			float halfWidth = halfHeight * Screen.width / Screen.height;
			return new Vector3 (transform.position.x + (position.x / Screen.width * 2f - 1f) * halfWidth,
				transform.position.y + (position.y / Screen.height * 2f - 1f) * halfHeight, position.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			float halfHeight = orthographicSize;
			float halfWidth = halfHeight * Screen.width / Screen.height;
			return new Vector3 (((position.x - transform.position.x) / halfWidth + 1f) / 2f * Screen.width,
				((position.y - transform.position.y) / halfHeight + 1f) / 2f * Screen.height, position.z);
		}
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Plays nothing here, unlike Unity, which starts the clip.
		/// </summary>
		public void Play ()
		{
		}
	}

	public class AudioListener : Behaviour
	{
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
	}

	public class LineRenderer : Component
	{
		public bool useWorldSpace = true;
		Vector3[] positions = new Vector3[2];

		public void SetVertexCount (int count)
		{
			System.Array.Resize (ref positions, count);
		}

		public void SetPosition (int index, Vector3 position)
		{
			positions [index] = position;
		}

		public Vector3 GetPosition (int index)
		{
			return positions [index];
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class Sprite : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are ignored here; Unity's texture keeps them.
		/// </summary>
		public Texture2D (int width, int height)
		{
		}
	}
}
