// Stand-in for UnityEngine.EventSystems.EventSystem (Unity is not here): UI input on the screen.
// On a mouse button 0 down it finds the topmost active raycast-target Graphic under
// Input.mousePosition and sends a click to the first handler on it or its parents
// (Button presses, Toggle flips).
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();

        public static EventSystem current
        {
            get
            {
                systems.RemoveAll(s => s == null);
                return systems.Count > 0 ? systems[0] : null;
            }
        }

        int hitFrame = -1;
        Graphic hit;

        void OnEnable()
        {
            systems.Remove(this);
            systems.Add(this);
        }

        void OnDisable() => systems.Remove(this);

        void Update()
        {
            Graphic g = PointerHit();
            if (g == null) return;
            var data = new PointerEventData(this);
            Execute<IPointerClickHandler>(g.gameObject, h => h.OnPointerClick(data));
        }

        // Whether this frame's pointer (a mouse button 0 down / touch) is over a raycast-target Graphic.
        public bool IsPointerOverGameObject() => PointerHit() != null;

        // The hit of this frame's pointer, worked out once a frame.
        Graphic PointerHit()
        {
            if (!Input.GetMouseButtonDown(0)) return null;
            if (hitFrame != Time.frameCount)
            {
                hitFrame = Time.frameCount;
                hit = RaycastTop(Input.mousePosition);
            }
            return hit;
        }

        // The topmost Graphic at a screen point: higher Canvas sortingOrder first, then later in the hierarchy.
        public static Graphic RaycastTop(Vector2 screenPoint)
        {
            Graphic best = null;
            List<int> bestKey = null;
            int bestOrder = 0;
            foreach (Graphic g in Object.FindObjectsOfType<Graphic>())
            {
                if (!g.raycastTarget || !g.IsActive() || !(g.transform is RectTransform rt) || !rt.screenRect.Contains(screenPoint)) continue;
                int order = SortingOrder(g.transform);
                List<int> key = HierarchyKey(g.transform);
                if (best == null || order > bestOrder || (order == bestOrder && Compare(key, bestKey) >= 0))
                {
                    best = g;
                    bestKey = key;
                    bestOrder = order;
                }
            }
            return best;
        }

        static int SortingOrder(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                Canvas c = t.GetComponent<Canvas>();
                if (c != null) return c.sortingOrder;
            }
            return 0;
        }

        static List<int> HierarchyKey(Transform t)
        {
            var key = new List<int>();
            for (; t != null; t = t.parent) key.Insert(0, t.GetSiblingIndex());
            return key;
        }

        static int Compare(List<int> a, List<int> b)
        {
            for (int i = 0; i < a.Count && i < b.Count; i++)
                if (a[i] != b[i]) return a[i].CompareTo(b[i]);
            return a.Count.CompareTo(b.Count);
        }

        // Sends to the handlers on the first object, from go up its parents, that has an active one.
        static void Execute<T>(GameObject go, System.Action<T> send) where T : class, IEventSystemHandler
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                bool found = false;
                foreach (MonoBehaviour mb in t.GetComponents<MonoBehaviour>())
                {
                    if (mb is T h && mb.isActiveAndEnabled)
                    {
                        found = true;
                        send(h);
                    }
                }
                if (found) return;
            }
        }
    }
}
