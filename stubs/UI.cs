// A stand-in for Unity's UI, TextMesh Pro, events and scene manager, not Unity: texts, images, buttons whose
// On Click the scene wires, and sliders, toggles and dropdowns whose setters fire On Value Changed on a change.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        System.Action listeners = () => { };
        public void AddListener(System.Action call) => listeners += call;
        public void Invoke() => listeners();
    }

    public class UnityEvent<T>
    {
        System.Action<T> listeners = _ => { };
        public void AddListener(System.Action<T> call) => listeners += call;
        public void Invoke(T value) => listeners(value);

        // A control's setter: a new value is kept and fires the event, the same value does nothing.
        internal void Change(ref T field, T value)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;
            Invoke(value);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour { }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => current;
            set => onValueChanged.Change(ref current, value);
        }
    }

    public class Toggle : Selectable
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get => on;
            set => onValueChanged.Change(ref on, value);
        }
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TMP_Text : Behaviour
    {
        public string text = "";
    }

    public class TMP_Dropdown : UnityEngine.UI.Selectable
    {
        public class OptionData
        {
            public string text;
        }

        int current;
        public List<OptionData> options = new List<OptionData>();
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        public int value
        {
            get => current;
            set => onValueChanged.Change(ref current, value);
        }

        public void ClearOptions() { options.Clear(); current = 0; }
        public void AddOptions(List<string> texts) => options.AddRange(texts.Select(t => new OptionData { text = t }));
        public void RefreshShownValue() { } // the shown entry is read from options[value] when shown
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
        public static Scene GetActiveScene() => Engine.scene;
    }
}
