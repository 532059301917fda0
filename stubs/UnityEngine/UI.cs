// Stand-in for the Unity 4.6 engine's UI system (uGUI): the components the scripts use. Nothing
// is drawn: each keeps what it is told.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		// Unity keeps the listeners set in the editor; the host adds its scene's as these, so this clears them too.
		public void RemoveAllListeners() => listeners.Clear();
		public void Invoke()
		{
			foreach (UnityAction a in listeners.ToArray()) a();
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	public class Text : EventSystems.UIBehaviour
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : EventSystems.UIBehaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Button : EventSystems.UIBehaviour
	{
		public class ButtonClickedEvent : UnityEvent { }

		public bool interactable = true;
		Image target;
		// The Image on the button's object unless another is set, as the editor wires it.
		public Image image
		{
			get => target != null ? target : GetComponent<Image>();
			set => target = value;
		}

		// Listeners added at run time belong to this component alone: a copy made by Instantiate
		// starts with none, as in Unity.
		static ConditionalWeakTable<Button, ButtonClickedEvent> events = new ConditionalWeakTable<Button, ButtonClickedEvent>();
		public ButtonClickedEvent onClick => events.GetValue(this, _ => new ButtonClickedEvent());
	}
}
