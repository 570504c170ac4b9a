// Stand-in for Unity's event system (UnityEngine.EventSystems): EngineHost.Click hands a click to
// the IPointerClickHandler components of the object, as the event system does for a pointer.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
