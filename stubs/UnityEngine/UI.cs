// Stand-in for Unity's UI and event system: see UnityEngine.cs.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new();
        public bool IsPointerOverGameObject(int pointerId) => Input.overButton;
    }
}
