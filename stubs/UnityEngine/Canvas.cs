// Stand-in for UnityEngine.Canvas (Unity is not here): data only; sortingOrder orders UI hit tests.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }
}
