// Stand-in for the Unity 4 engine, not the engine: the built-in components, kept as plain data.
// Nothing is drawn, moved or heard; what the scripts set stays readable.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			// Only the parent's position is added here; Unity also applies the parent's rotation
			// and scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		/// <summary>Setting the parent keeps the world position, as the engine does.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set { var p = position; SetParentLocal(value); position = p; }
		}
		internal void SetParentLocal(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = clip != null; }
		public void Stop() { playing = false; }
	}

	public sealed class AnimationState
	{
		public string name;
		public float normalizedTime;
		public float length = 1;
	}

	/// <summary>Remembers the clip that was played last: that one is playing until another is played.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		/// <summary>
		/// Play returns true and the indexer creates a state for any name, whereas Unity returns
		/// false, and null, for a clip the Animation does not have.
		/// </summary>
		public bool Play(string animation) { playing = this[animation].name; return true; }
		/// <summary>
		/// CrossFade switches at once here, with no fade.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public bool IsPlaying(string name) { return playing == name; }
		public string playingClip { get { return playing; } }
		internal override void AfterClone() { states = states.ToDictionary(p => p.Key, p => new AnimationState { name = p.Value.name, normalizedTime = p.Value.normalizedTime, length = p.Value.length }); }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Terrain : Behaviour
	{
		public TerrainData terrainData;
	}

	/// <summary>Detail layers as real int maps of one resolution, indexed [y, x] as the engine's are.</summary>
	public class TerrainData : Object
	{
		readonly Dictionary<int, int[,]> layers = new Dictionary<int, int[,]>();
		readonly int resolution = 16;
		public int detailWidth { get { return resolution; } }
		public int detailHeight { get { return resolution; } }

		int[,] Layer(int layer)
		{
			int[,] map;
			if (!layers.TryGetValue(layer, out map)) layers[layer] = map = new int[resolution, resolution];
			return map;
		}

		public int[,] GetDetailLayer(int xBase, int yBase, int width, int height, int layer)
		{
			var map = Layer(layer);
			var result = new int[height, width];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
					result[y, x] = map[yBase + y, xBase + x];
			return result;
		}

		public void SetDetailLayer(int xBase, int yBase, int layer, int[,] details)
		{
			var map = Layer(layer);
			for (int y = 0; y < details.GetLength(0); y++)
				for (int x = 0; x < details.GetLength(1); x++)
					map[yBase + y, xBase + x] = details[y, x];
		}
	}

	/// <summary>An orthographic camera looking down +z; ortographicSize is half the view's height in world units.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				return Host.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
					.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		float Unit { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var c = transform.position;
			return new Vector3((w.x - c.x) / Unit + Screen.width / 2f, (w.y - c.y) / Unit + Screen.height / 2f, w.z - c.z);
		}

		/// <summary>
		/// The ray always points along +z, ignoring the camera's rotation, which Unity takes into
		/// account.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
	}
}
