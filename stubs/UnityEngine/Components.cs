// Stand-in for the Unity engine: animation, sound, sprites, particles, the camera and UI text; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && (bool)value;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public float GetFloat(string name) => parameters.TryGetValue(name, out var value) ? (float)value : 0;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log(gameObject.name + " plays " + clip.name);
		}
	}

	public class Sprite : Object
	{
	}

	public class Renderer : Component
	{
		public string sortingLayerName;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class ParticleSystem : Component
	{
		public float duration = 5;

		readonly float startTime = Time.time;

		public bool IsAlive() => Time.time < startTime + duration;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var scale = 600 / (2 * orthographicSize);
			var offset = position - transform.position;
			return new Vector3(400 + offset.x * scale, 300 + offset.y * scale, offset.z);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}
