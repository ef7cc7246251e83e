// Stand-in for Unity: Input, state that the host sets (mouse, keys, axes, touches). Get...Down/Up hold for the one frame
// after a change. Each frame OnMouseEnter/Exit/Down/Up go to what is under the mouse: a GUIElement whose HitTest passes,
// else the collider hit by a ray from Camera.main.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Space = 32, Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		static Touch[] touchList = new Touch[0];
		public static Touch[] touches { get { return touchList; } set { touchList = value ?? new Touch[0]; } }
		public static int touchCount { get { return touchList.Length; } }
		static HashSet<object> held = new HashSet<object>(), last = new HashSet<object>(), down = new HashSet<object>(), up = new HashSet<object>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static GameObject hover, pressed;

		// Host side: press or release a mouse button or a key ("space" and KeyCode.Space are one key), set an axis.
		public static void SetMouseButton(int button, bool pressed) { Set(button, pressed); }
		public static void SetKey(KeyCode key, bool pressed) { Set(key.ToString().ToLower(), pressed); }
		public static void SetKey(string key, bool pressed) { Set(key, pressed); }
		public static void SetAxis(string axis, float value) { axes[axis] = value; }
		static void Set(object k, bool on) { if (on) held.Add(k); else held.Remove(k); }

		public static bool GetMouseButton(int button) { return held.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains(button); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString().ToLower()); }
		public static bool GetKeyUp(string name) { return up.Contains(name); }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0f; }

		internal static void BeginFrame()
		{
			down = new HashSet<object>(held.Except(last));
			up = new HashSet<object>(last.Except(held));
			last = new HashSet<object>(held);
		}

		internal static void SendMouseEvents()
		{
			var now = UnderMouse();
			if (GetMouseButtonDown(0) && now)
			{
				pressed = now;
				now.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			}
			if (GetMouseButtonUp(0) && pressed)
			{
				var p = pressed;
				pressed = null;
				p.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
			}
			if (hover != now)
			{
				if (hover) hover.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
				hover = now;
				if (now) now.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
			}
		}

		static GameObject UnderMouse()
		{
			var gui = Engine.Active<GUIElement>().Where(e => e.enabled && e.HitTest(mousePosition)).OrderByDescending(e => e.transform.position.z).FirstOrDefault();
			if (gui) return gui.gameObject;
			var cam = Camera.main;
			RaycastHit hit;
			if (cam && Physics.Raycast(cam.ScreenPointToRay(mousePosition), out hit, Mathf.Infinity)) return hit.collider.gameObject;
			return null;
		}

		internal static void Reset()
		{
			mousePosition = Vector3.zero;
			touchList = new Touch[0];
			held.Clear(); last.Clear(); down.Clear(); up.Clear(); axes.Clear();
			hover = pressed = null;
		}
	}
}
