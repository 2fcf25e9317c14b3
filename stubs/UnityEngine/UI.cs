// Stand-in for the engine's UI (UnityEngine.UI) and text (TMPro) components: they keep their values.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
        float current;
        /// <summary>Kept within 0..1.</summary>
        public float value { get => current; set => current = System.Math.Clamp(value, 0f, 1f); }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }

    public class TMP_Dropdown : UnityEngine.Behaviour
    {
        public int value;
    }
}
