// The Unity engine's stand-in: the UI button whose click the scene wires to a script's method.
using System;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private Action listeners;

            public void AddListener(Action call) => listeners += call;

            public void Invoke() => listeners?.Invoke();
        }
    }
}
