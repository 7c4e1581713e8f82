// Stand-in for Unity's UI, event system and scene manager: the members that the game's menus and HUD use.
using UnityEngine;

namespace UnityEngine
{
    public class RectTransform
    {
        public Vector2 sizeDelta;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public HorizontalWrapMode horizontalOverflow;
    }

    public class Image : Behaviour
    {
        public Sprite overrideSprite;
        public Color color = Color.white;
        public RectTransform rectTransform = new RectTransform();
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1;
        float current;

        public float value
        {
            get { return current; }
            // Setting the value here fires no onValueChanged, which Unity's Slider does.
            set { current = Mathf.Clamp(value, minValue, maxValue); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public GameObject selectedObject;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) { Application.LoadLevel(name); }
    }
}
