/*
 * Moves a UI RectTransform with the pointer: each drag event tweens it from its local position to
 * that position shifted by the pointer delta. When target is unset, it falls back to this object's
 * own RectTransform.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace uTools
{
    [AddComponentMenu("uTools/Internal/Drag Object(uTools)")]
    public class uDragObject : MonoBehaviour, IDragHandler
    {

        public RectTransform target;

        RectTransform cacheTarget {
            get {
                if (this.target == null) {
                    this.target = GetComponent<RectTransform> ();
                }
                return this.target;
            }
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void OnDrag(PointerEventData eventData)
        {

            var pos = this.cacheTarget.localPosition;
            // Only x and y follow the pointer delta; z keeps its current value.
            var to = pos + new Vector3(eventData.delta.x, eventData.delta.y, 0);
            uTweenPosition.Begin(this.gameObject, pos, to, 0.02f, 0f);
        }
    }
}
