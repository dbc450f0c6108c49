// Small working replacement for the framework's UI layer: screens on a stack (UI), animations that
// complete at once, and popups (Core.Utils). Screens and popups are Resources prefabs.
using System;
using System.Collections.Generic;
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class Screen : BaseBehaviour { }

    public class ScreenManager : MonoSingleton<ScreenManager>
    {
        Canvas m_rootCanvas;
        readonly List<Screen> m_screens = new List<Screen>();

        /// <summary>Screens and popups go under the root canvas, else the scene's canvas.</summary>
        internal Transform Root
        {
            get
            {
                if (!m_rootCanvas) m_rootCanvas = FindObjectOfType<Canvas>();
                return m_rootCanvas ? m_rootCanvas.transform : null;
            }
        }

        public void SetRootCanvas(Canvas canvas)
        {
            m_rootCanvas = canvas;
        }

        public Screen PushScreen(string prefabName, bool pushBehind = false)
        {
            Screen screen = Instantiate((GameObject)Resources.Load(prefabName), Root).GetComponent<Screen>();
            m_screens.Insert(pushBehind && m_screens.Count > 0 ? m_screens.Count - 1 : m_screens.Count, screen);
            return screen;
        }

        /// <summary>Destroys the top screen, then pushes the new one.</summary>
        public Screen ReplaceScreen(string prefabName, bool pushBehind = false)
        {
            if (m_screens.Count > 0)
            {
                Destroy(m_screens[m_screens.Count - 1].gameObject);
                m_screens.RemoveAt(m_screens.Count - 1);
            }
            return PushScreen(prefabName, pushBehind);
        }

        public void ReplaceAllScreens(string prefabName)
        {
            foreach (Screen screen in m_screens)
            {
                Destroy(screen.gameObject);
            }
            m_screens.Clear();
            PushScreen(prefabName);
        }
    }

    /// <summary>No animation here: the callback runs at once.</summary>
    public class UIAnimator : BaseBehaviour
    {
        public void PlayAnimation(string animationName, Action onDone)
        {
            Console.WriteLine("[anim] " + animationName);
            onDone?.Invoke();
        }
    }
}

namespace Core.Utils
{
    public class PopupBase : BaseBehaviour
    {
        static readonly List<PopupBase> s_openPopups = new List<PopupBase>();
        Action m_onClosed;

        public static T ShowPopup<T>(string prefabName, Action onClosed = null) where T : PopupBase
        {
            T popup = Instantiate((GameObject)Resources.Load(prefabName), MonoSingleton<UI.ScreenManager>.Instance.Root).GetComponent<T>();
            popup.m_onClosed = onClosed;
            return popup;
        }

        public static bool IsTherePopupActive()
        {
            return s_openPopups.Count > 0;
        }

        protected override void OnEnable() { s_openPopups.Add(this); }
        protected override void OnDisable() { s_openPopups.Remove(this); }

        public void Close()
        {
            Destroy(gameObject);
            m_onClosed?.Invoke();
        }
    }

    public class PopupNoConnection : PopupBase
    {
        [SerializeField] Text m_message;

        public void Init(string message)
        {
            m_message.text = message;
        }
    }

    public class PopUpSettings : PopupBase { }
}
