// A plain stand-in of the Unity engine's UI: texts, fill images, and the event system's tap on a
// button, which sends the message that the scene's wiring names.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        float fill = 1f;
        /// <summary>Kept between 0 and 1.</summary>
        public float fillAmount { get => fill; set => fill = System.Math.Clamp(value, 0f, 1f); }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>A button's click wiring: a tap sends <see cref="message"/> to <see cref="target"/>.</summary>
    public class EventTrigger : MonoBehaviour
    {
        public GameObject target;
        public string message;

        public void OnPointerClick() => target.SendMessage(message);
    }
}
