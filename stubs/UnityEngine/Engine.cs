// Stand-in for the rest of the Unity engine that the scripts call: time, input, screen, random,
// application, logging, JSON, the components with no engine behind them (camera, audio, particles,
// renderers, colliders; the renderer is not rebuilt, so nothing is drawn or heard), curves,
// textures with a real PNG encoder, the inspector attributes, and the device's Java bridge, which
// records the calls made on it.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Text.Json;

namespace UnityEngine {
	public enum KeyCode {
		Space,
		Escape
	}

	public enum TextureFormat {
		ARGB32,
		RGB24
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Input {
		public static bool GetKeyDown(KeyCode key) {
			return Host.keys.Contains(key);
		}
	}

	/// <summary>Set by the host; a portrait phone by default.</summary>
	public static class Screen {
		public static int width = 1080;
		public static int height = 1920;
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) {
			return max > min ? random.Next(min, max) : min;
		}

		public static float Range(float min, float max) {
			// This stub never returns max itself, since NextDouble stays below 1, unlike Unity,
			// whose float Range includes max.
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Application {
		/// <summary>The folder named by PERSISTENT_DATA_PATH, else one in the user's data folder.</summary>
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) {
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "zigzag-line");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL: " + url);
		}

		public static void Quit() {
			Host.quit = true;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.Error.WriteLine(message);
		}
	}

	/// <summary>Public fields to and from JSON, handed on to System.Text.Json.</summary>
	public static class JsonUtility {
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj) {
			// System.Text.Json writes public fields and public properties but skips private fields
			// marked SerializeField, whereas Unity's JsonUtility writes public and SerializeField
			// fields and no properties.
			return JsonSerializer.Serialize(obj, obj.GetType(), options);
		}

		public static T FromJson<T>(string json) {
			return JsonSerializer.Deserialize<T>(json, options);
		}
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	public class Camera : Behaviour {
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public Color backgroundColor;
		public RenderTexture targetTexture;

		public void Render() { }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public float pitch = 1f;

		public void Play() { }

		public void PlayOneShot(AudioClip clip) { }
	}

	public class ParticleSystem : Component {
		public void Play() { }
	}

	public class Material : Object { }

	public class Sprite : Object { }

	public class Renderer : Behaviour {
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class Collider : Behaviour { }

	public class BoxCollider : Collider { }

	public class SphereCollider : Collider { }

	public class CanvasGroup : Behaviour {
		public float alpha = 1f;
	}

	public struct Keyframe {
		public float time;
		public float value;

		public Keyframe(float time, float value) {
			this.time = time;
			this.value = value;
		}
	}

	public class AnimationCurve {
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) {
			this.keys = keys;
		}

		/// <summary>Straight between the keys, held at the first and last.</summary>
		public float Evaluate(float time) {
			if (keys.Length == 0) {
				return 0f;
			}
			for (int i = 1; i < keys.Length; i++) {
				if (time < keys[i].time) {
					Keyframe a = keys[i - 1];
					Keyframe b = keys[i];
					// Unity's curve follows the keys' tangents between keys, so values between
					// keys can differ from these.
					return time <= a.time ? a.value : a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
				}
			}
			return keys[keys.Length - 1].value;
		}
	}

	/// <summary>Nothing sets keys, so it stays the default gradient: white.</summary>
	public class Gradient {
		public Color Evaluate(float time) {
			return Color.white;
		}
	}

	public class RenderTexture : Object {
		public static RenderTexture active;
		public int width;
		public int height;
		public int antiAliasing = 1;

		/// <summary>
		/// The depth argument is not kept in this stub.
		/// </summary>
		public RenderTexture(int width, int height, int depth) {
			this.width = width;
			this.height = height;
		}
	}

	public class Texture2D : Object {
		readonly int width;
		readonly int height;
		readonly int channels;
		readonly byte[] pixels;

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) {
			this.width = width;
			this.height = height;
			channels = textureFormat == TextureFormat.RGB24 ? 3 : 4;
			pixels = new byte[width * height * channels];
		}

		/// <summary>The active render texture holds what was drawn into it: nothing, as nothing is drawn.</summary>
		public void ReadPixels(Rect source, int destX, int destY) {
			if (RenderTexture.active == null) {
				Debug.LogError("ReadPixels: no active render texture");
			}
		}

		public byte[] EncodeToPNG() {
			MemoryStream rows = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(rows, CompressionLevel.Fastest, true)) {
				for (int y = height - 1; y >= 0; y--) {
					zlib.WriteByte(0);
					zlib.Write(pixels, y * width * channels, width * channels);
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header, width);
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
			header[8] = 8;
			header[9] = (byte)(channels == 3 ? 2 : 6);
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", rows.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream png, string type, byte[] data) {
			byte[] typed = new byte[4 + data.Length];
			System.Text.Encoding.ASCII.GetBytes(type, 0, 4, typed, 0);
			data.CopyTo(typed, 4);
			byte[] number = new byte[4];
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
			png.Write(number);
			png.Write(typed);
			System.Buffers.Binary.BinaryPrimitives.WriteUInt32BigEndian(number, Crc32.HashToUInt32(typed));
			png.Write(number);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SpaceAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class TextAreaAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public RequireComponent(params Type[] components) { }
	}

	public class AndroidJavaObject {
		readonly List<KeyValuePair<string, object[]>> calls = new List<KeyValuePair<string, object[]>>();

		public AndroidJavaObject(string className, params object[] args) { }

		/// <summary>A static field answers with its own name.</summary>
		public T GetStatic<T>(string fieldName) {
			return (T)(typeof(T) == typeof(string) ? fieldName : (object)new AndroidJavaObject(fieldName));
		}

		public T Call<T>(string methodName, params object[] args) {
			calls.Add(new KeyValuePair<string, object[]>(methodName, args));
			// No Java runs here. A call returning a Java object answers with this same object, and
			// any other return type gets its default (null, 0, false), where the device would
			// return the Java method's result.
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)this : default(T);
		}

		/// <summary>startActivity prints what the intent was given: its action, type and extras.</summary>
		public void Call(string methodName, params object[] args) {
			calls.Add(new KeyValuePair<string, object[]>(methodName, args));
			if (methodName == "startActivity") {
				foreach (KeyValuePair<string, object[]> call in ((AndroidJavaObject)args[0]).calls) {
					Console.WriteLine("startActivity " + call.Key + ": " + string.Join(" = ", call.Value));
				}
			}
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();
}
