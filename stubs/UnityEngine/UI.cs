// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.EventSystems): Text and its base, written for this project's console Player.
using System;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : UnityEngine.EventSystems.UIBehaviour
    {
        public string text = "";
    }
}
