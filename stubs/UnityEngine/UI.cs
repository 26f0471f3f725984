// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): the members the scripts call.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }

        public void Invoke()
        {
            foreach (var call in calls.ToList())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        float current;
        public float value { get { return current; } set { current = System.Math.Max(0, System.Math.Min(1, value)); } }
    }

    public class Dropdown : Behaviour
    {
        public List<OptionData> options = new List<OptionData>();
        /// <summary>
        /// A plain field in this stub; Unity's value setter clamps to the option range and fires
        /// onValueChanged.
        /// </summary>
        public int value;

        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }
    }

    public struct ColorBlock { }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ColorBlock colors;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent { }

        // listeners added at run time stay behind, as in Unity
        internal override Component CopyTo(GameObject go)
        {
            var b = (Button)base.CopyTo(go);
            b.onClick = new ButtonClickedEvent();
            return b;
        }
    }

    public class RectOffset
    {
        public int top, bottom;
    }

    public class GridLayoutGroup : Behaviour
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        public Constraint constraint;
        public int constraintCount;
        public RectOffset padding = new RectOffset();
        public Vector2 cellSize = new Vector2(100, 100);
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        /// <summary>
        /// Gives the first EventSystem on any listed object, active or not, enabled or not; Unity's
        /// gives the enabled one.
        /// </summary>
        public static EventSystem current
        {
            get { return PlayerLoop.objects.Select(o => o.GetComponent<EventSystem>()).FirstOrDefault(e => e != null); }
        }

        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }
}
