/*
 * Stand-in for the Unity engine, TextMeshPro and the SuperAwesome ad SDK: only the members that are
 * called. The host calls MonoBehaviour.RunFrame once a frame. Every transform is a RectTransform.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace SuperAwesome { }
namespace SuperAwesome.Library { }
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.Networking { }

namespace TMPro
{
	public class TextMeshProUGUI : UnityEngine.Component { public string text; }
}

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		private readonly List<Component> m_components = new List<Component>();

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<RectTransform>();
		}

		public void SetActive(bool value) { activeSelf = value; }

		// Calls Awake, as the engine does.
		public T AddComponent<T>() where T : Component
		{
			T component = Activator.CreateInstance<T>();
			component.gameObject = this;
			m_components.Add(component);
			typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
			return component;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var found = new List<T>();
			if (includeInactive || activeSelf)
			{
				foreach (var component in m_components) if (component is T t) found.Add(t);
				foreach (var child in transform.m_children) found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
			}
			return found.ToArray();
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Transform parent { get; private set; }
		internal readonly List<Transform> m_children = new List<Transform>();

		public void SetParent(Transform value)
		{
			parent = value;
			// The old parent keeps this transform in its child list, unlike Unity, which removes
			// it on reparenting.
			value?.m_children.Add(this);
		}
	}

	public class RectTransform : Transform { public Vector2 sizeDelta; }

	public class MonoBehaviour : Component
	{
		private static readonly List<IEnumerator> s_routines = new List<IEnumerator>();

		// Runs to the first yield at once.
		public void StartCoroutine(IEnumerator routine)
		{
			// Whatever a routine yields is ignored: each live routine resumes on the next
			// RunFrame. Unity, by contrast, waits for the yielded instruction, such as
			// WaitForEndOfFrame or WaitForSeconds.
			if (routine.MoveNext()) s_routines.Add(routine);
		}

		// The host's frame: resumes each routine once.
		public static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			foreach (var routine in s_routines.ToArray())
				if (!routine.MoveNext()) s_routines.Remove(routine);
		}
	}

	public static class Time { public static float deltaTime; }
	public static class Input { public static Vector3 mousePosition; }
	public class WaitForEndOfFrame { }
	public class SpriteRenderer : Component { public int sortingLayerID; }
	public class Sprite { public string name; public Vector2 size; }

	public class Animator : Component
	{
		private AnimatorStateInfo m_state;
		public void SetState(string name, float length) { m_state = new AnimatorStateInfo { m_name = name, length = length }; }
		/// <summary>
		/// The layer index is ignored here; Unity returns the state of the given layer.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => m_state;
	}

	public struct AnimatorStateInfo
	{
		internal string m_name;
		public float length;
		public bool IsName(string name) => name == m_name;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
		public override string ToString() => $"({x}, {y})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
		public override string ToString() => $"({x}, {y}, {z})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black => new Color(0, 0, 0, 1);
		public static Color white => new Color(1, 1, 1, 1);
		public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		internal static readonly List<Image> s_images = new List<Image>();
		public Sprite sprite;
		public Color color = Color.white;
		public RectTransform rectTransform => (RectTransform)transform;

		public Image() { s_images.Add(this); }

		public void SetNativeSize() { if (sprite != null) rectTransform.sizeDelta = sprite.size; }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
		public PointerEventData(EventSystem eventSystem) { }
	}

	public struct RaycastResult { public GameObject gameObject; }

	public class EventSystem : Component
	{
		public static EventSystem current;

		// Hits each active Image whose rectangle, centred on localPosition, holds the point.
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			foreach (var image in UI.Image.s_images)
			{
				Vector3 p = image.transform.localPosition;
				Vector2 size = image.rectTransform.sizeDelta;
				if (image.gameObject.activeSelf && Math.Abs(eventData.position.x - p.x) <= size.x / 2 && Math.Abs(eventData.position.y - p.y) <= size.y / 2)
					raycastResults.Add(new RaycastResult { gameObject = image.gameObject });
			}
		}
	}
}
