// Stand-in for Unity: UI text, the event system and the pixel perfect camera.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        // True while the host says the pointer is over a UI element.
        public bool IsPointerOverGameObject()
        {
            return Input.pointerOverUI;
        }
    }
}

namespace UnityEngine.U2D
{
    // Holds the zoom's pixels per unit; nothing is drawn here.
    public class PixelPerfectCamera : Behaviour
    {
        public int assetsPPU = 100;
    }
}
