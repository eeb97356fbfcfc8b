// Stand-in for the Unity engine's UI module (UnityEngine.UI): the graphics and the button keep the state
// the scripts set on them, and a button's click runs its listeners (UnityEngine.Events); drawing is the
// renderer's work and is not done here.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Text : MaskableGraphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	/// <summary>
	/// A click (the host calls OnPointerClick as the input module would) runs the onClick listeners while the
	/// button is interactable.
	/// </summary>
	public class Button : Selectable, EventSystems.IPointerClickHandler
	{
		public class ButtonClickedEvent : Events.UnityEvent { }

		[System.NonSerialized] public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public void OnPointerClick(EventSystems.PointerEventData eventData)
		{
			if (interactable)
			{
				onClick.Invoke();
			}
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private UnityAction listeners;

		public void AddListener(UnityAction a_call) { listeners += a_call; }
		public void Invoke() { listeners?.Invoke(); }
	}
}
