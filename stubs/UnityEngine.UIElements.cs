// Stand-in for the Unity engine's UnityEngine.UIElements: two scripts name the namespace and use nothing in it.
namespace UnityEngine.UIElements;

class Empty
{
}
