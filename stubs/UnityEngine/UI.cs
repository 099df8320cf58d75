// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events) and TextMeshPro (TMPro), not their
// code: the members the scripts and the example call. A click reaches a Button through
// EngineHost.Click.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        internal List<Delegate> _calls = new List<Delegate>();

        /// <summary>
        /// The copy made by Instantiate: a listener whose target is remapped calls that copy.
        /// </summary>
        internal UnityEventBase Copy(Func<object, object> remap)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy._calls = new List<Delegate>();
            // Listeners added at run time are copied too; in Unity, Instantiate carries over only
            // serialized persistent listeners, never those added with AddListener.
            foreach (Delegate call in _calls)
            {
                object target = remap(call.Target);
                copy._calls.Add(target == call.Target ? call : Delegate.CreateDelegate(call.GetType(), target, call.Method));
            }
            return copy;
        }

        protected void InvokeEach(Action<Delegate> invoke)
        {
            foreach (Delegate call in _calls.ToArray())
            {
                try
                {
                    invoke(call);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => _calls.Add(call);
        public void RemoveListener(UnityAction call) => _calls.Remove(call);
        public void Invoke() => InvokeEach(call => ((UnityAction)call)());
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => _calls.Add(call);
        public void Invoke(T0 arg0) => InvokeEach(call => ((UnityAction<T0>)call)(arg0));
    }
}

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        public int currentVertCount { get; private set; }

        public void Clear()
        {
            currentVertCount = 0;
        }

        internal void AddVert()
        {
            currentVertCount++;
        }
    }

    public class Graphic : MonoBehaviour
    {
        [SerializeField]
        private bool _raycastTarget = true;

        public bool raycastTarget
        {
            get { return _raycastTarget; }
            set { _raycastTarget = value; }
        }

        /// <summary>The base draws the rect's quad.</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            for (int i = 0; i < 4; i++)
            {
                vh.AddVert();
            }
        }

        internal int Draw()
        {
            var vh = new VertexHelper();
            OnPopulateMesh(vh);
            return vh.currentVertCount;
        }
    }

    public class Text : Graphic
    {
        [SerializeField]
        private string _text = "";

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
    }

    public class Image : Graphic
    {
        [SerializeField]
        private Sprite _sprite;

        public Sprite sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }
    }

    public class Selectable : MonoBehaviour
    {
        [SerializeField]
        private bool _interactable = true;

        public bool interactable
        {
            get { return _interactable; }
            set { _interactable = value; }
        }
    }

    public class Button : Selectable
    {
        [SerializeField]
        private UnityEvent _onClick = new UnityEvent();

        public UnityEvent onClick
        {
            get { return _onClick; }
        }
    }

    public class Slider : Selectable
    {
        [SerializeField]
        private float _minValue;

        [SerializeField]
        private float _maxValue = 1;

        [SerializeField]
        private float _value;

        public float minValue
        {
            get { return _minValue; }
            set { _minValue = value; this.value = _value; }
        }

        public float maxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; this.value = _value; }
        }

        /// <summary>Kept within minValue..maxValue.</summary>
        public float value
        {
            get { return _value; }
            // Setting value raises no event here; Unity's Slider raises onValueChanged when the
            // value changes and rounds it when wholeNumbers is on.
            set { _value = Mathf.Clamp(value, _minValue, _maxValue); }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
        }

        [SerializeField]
        private List<OptionData> _options = new List<OptionData>();

        [SerializeField]
        private int _value;

        [SerializeField]
        private UnityEvent<int> _onValueChanged = new UnityEvent<int>();

        public List<OptionData> options
        {
            get { return _options; }
        }

        public UnityEvent<int> onValueChanged
        {
            get { return _onValueChanged; }
        }

        /// <summary>Setting a different value raises onValueChanged.</summary>
        public int value
        {
            get { return _value; }
            set
            {
                // Nothing clamps the value to the option range here; Unity's Dropdown clamps it to
                // 0..options.Count-1 before storing it.
                if (value != _value)
                {
                    _value = value;
                    _onValueChanged.Invoke(value);
                }
            }
        }

        public void AddOptions(List<string> options)
        {
            foreach (string option in options)
            {
                _options.Add(new OptionData { text = option });
            }
        }
    }

    public class InputField : Selectable
    {
        [SerializeField]
        private string _text = "";

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        [UnityEngine.SerializeField]
        private string _text = "";

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
    }
}
