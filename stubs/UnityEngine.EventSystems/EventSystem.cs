// Stand-in for UnityEngine.EventSystems.EventSystem (Unity is not here): UI input on the screen.
// A mouse button 0 press picks the topmost active raycast-target Graphic under Input.mousePosition.
// From it up through its parents, the first object with a click handler (Button presses, Toggle
// flips) gets the click when the button is released over it again (a tap: in its press frame),
// unless the pointer moved 10 px or more from the press first: then the first object with a drag
// handler (ScrollRect) gets begin-drag, drag (each move, with its delta) and end-drag.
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

        const float DragThreshold = 10;

        int hitFrame = -1;
        Graphic hit;
        PointerEventData pointer; // the press in progress
        GameObject press, drag;    // its click and drag handlers, found at the press
        Vector2 pressPosition;
        bool dragging;

        void OnEnable()
        {
            systems.Remove(this);
            systems.Add(this);
        }

        void OnDisable() => systems.Remove(this);

        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                Graphic g = PointerHit();
                pointer = new PointerEventData(this) { position = Input.mousePosition };
                pressPosition = pointer.position;
                press = Handler<IPointerClickHandler>(g);
                drag = Handler<IDragHandler>(g);
                dragging = false;
            }
            if (pointer == null) return;
            Vector2 position = Input.mousePosition;
            pointer.delta = position - pointer.position;
            pointer.position = position;
            if (drag != null && pointer.delta.sqrMagnitude > 0)
            {
                if (!dragging && Vector2.Distance(position, pressPosition) >= DragThreshold)
                {
                    dragging = true;
                    Send<IBeginDragHandler>(drag, h => h.OnBeginDrag(pointer));
                }
                if (dragging) Send<IDragHandler>(drag, h => h.OnDrag(pointer));
            }
            if (!Input.mouseUp) return;
            if (dragging) Send<IEndDragHandler>(drag, h => h.OnEndDrag(pointer));
            else if (press != null && Handler<IPointerClickHandler>(RaycastTop(position)) == press)
                Send<IPointerClickHandler>(press, h => h.OnPointerClick(pointer));
            pointer = null;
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

        // The first object, from the hit Graphic up its parents, with an active handler of T.
        static GameObject Handler<T>(Graphic hit) where T : class, IEventSystemHandler
        {
            for (Transform t = hit == null ? null : hit.transform; t != null; t = t.parent)
                foreach (MonoBehaviour mb in t.GetComponents<MonoBehaviour>())
                    if (mb is T && mb.isActiveAndEnabled) return t.gameObject;
            return null;
        }

        // Sends to the object's active handlers of T.
        static void Send<T>(GameObject go, System.Action<T> send) where T : class, IEventSystemHandler
        {
            if (go == null) return;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                if (mb is T h && mb.isActiveAndEnabled) send(h);
        }
    }
}
