// Stand-in for the Unity engine (written for this project, not Unity's code): the UI components and
// the event system's pointer data and handler interfaces.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}

	public class Slider : Behaviour {
		/// <summary>
		/// This Slider keeps value as a plain field, so a set value is stored as given; Unity's
		/// Slider.value clamps it between minValue and maxValue and raises onValueChanged.
		/// </summary>
		public float value;
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public Vector2 position;
	}

	public interface IEventSystemHandler {
	}

	public interface IPointerDownHandler : IEventSystemHandler {
		void OnPointerDown (PointerEventData eventData);
	}

	public interface IPointerUpHandler : IEventSystemHandler {
		void OnPointerUp (PointerEventData eventData);
	}

	public interface IPointerClickHandler : IEventSystemHandler {
		void OnPointerClick (PointerEventData eventData);
	}

	public interface IBeginDragHandler : IEventSystemHandler {
		void OnBeginDrag (PointerEventData eventData);
	}

	public interface IDragHandler : IEventSystemHandler {
		void OnDrag (PointerEventData eventData);
	}

	public interface IEndDragHandler : IEventSystemHandler {
		void OnEndDrag (PointerEventData eventData);
	}

	public interface IScrollHandler : IEventSystemHandler {
		void OnScroll (PointerEventData eventData);
	}
}
