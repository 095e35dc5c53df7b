// Stand-in for the Unity engine's audio, animation, rendering, camera and web types (AudioSource, AudioClip,
// AudioListener, Animation, AnimationClip, Renderer, Material, Texture2D, Camera, TextMesh, LensFlare, Gizmos, GUI,
// StaticBatchingUtility, WWW): plain state for the members the game's scripts call; nothing is played or drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Offsets the camera position by the pixel coordinates and aims along its forward axis, unlike
	/// Unity, which projects the screen point through the camera.
	/// </summary>
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, loop;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioListener : Behaviour { }

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// The last clip name given to Play or CrossFade.
		public string playing;
		public AnimationState this[string name]
		{
			get { AnimationState s; if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name }; return s; }
		}
		/// <summary>
		/// Always returns true and only records the name, unlike Unity, which returns false when no
		/// clip of that name exists.
		/// </summary>
		public bool Play(string animation) { playing = animation; return true; }
		public void CrossFade(string animation) { playing = animation; }
		public void CrossFade(string animation, float fadeLength) { playing = animation; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public byte[] EncodeToPNG() { return new byte[0]; }
	}

	public class Material : Object
	{
		public int renderQueue = 2000;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float[] layerCullDistances = new float[32];
		/// The first active, enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType<Camera>()) if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position + new Vector3(position.x, position.y, 0), transform.forward); }
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class LensFlare : Behaviour
	{
		public float brightness = 1f;
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class GUI
	{
		public static void Label(Rect position, string text) { }
	}

	public static class StaticBatchingUtility
	{
		public static void Combine(GameObject staticBatchRoot) { }
	}

	/// A download over HttpClient (or a file read for file:// and plain paths); isDone once it ended.
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task<byte[]> task;
		public readonly string url;

		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("http://") || url.StartsWith("https://")) task = client.GetByteArrayAsync(url);
			else
			{
				string path = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
				task = Task.Run(() => File.ReadAllBytes(path));
			}
		}

		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return !task.IsCompleted ? null : task.IsFaulted ? task.Exception.GetBaseException().Message : task.IsCanceled ? "canceled" : null; } }
		public byte[] bytes { get { return isDone && error == null ? task.Result : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		/// <summary>
		/// A new blank 2 by 2 texture on each read, whatever was downloaded, unlike Unity, which
		/// decodes the downloaded image.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(2, 2); } }
		public void Dispose() { }
	}
}
