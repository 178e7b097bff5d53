// Stand-in for UnityEngine.UI and UnityEngine.Events: texts, images and buttons keep their state; nothing is drawn.
// Not Unity's code.
using System;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction m_calls;

        public void AddListener(UnityAction call)
        {
            m_calls += call;
        }

        public void Invoke()
        {
            m_calls?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }
}
