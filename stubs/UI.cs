// Stand-in for Unity's UI and event system: Text, RawImage, Button with the editor's persistent
// calls, and the pointer-down handler.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	// One call as the editor stores it: a target component, a method name and an optional argument
	public class PersistentCall
	{
		public readonly Component target;
		public readonly string method;
		public readonly object argument;

		public PersistentCall(Component target, string method, object argument = null)
		{
			this.target = target;
			this.method = method;
			this.argument = argument;
		}
	}

	public class Button : Behaviour
	{
		public List<PersistentCall> onClick = new List<PersistentCall>();

		internal void Click()
		{
			foreach (PersistentCall call in onClick.ToList())
			{
				object[] arguments = call.argument == null ? null : new[] { call.argument };
				call.target.GetType().GetMethod(call.method).Invoke(call.target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}
}
