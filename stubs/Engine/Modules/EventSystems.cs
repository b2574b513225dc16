// Stand-in for the engine's UnityEngine.EventSystems: the EventSystem component, which the game
// only holds a reference to.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }
}
