// Small working replacement for the framework's live debug menu (Core.Debugging.Live): pages of
// labelled buttons and input fields, each holding its action. The host presses them by label.
using System;
using System.Collections.Generic;
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Core.Debugging.Live
{
    public class EllavioDebugMenu : BaseBehaviour
    {
        [SerializeField] protected GameObject m_debugPage;
        [SerializeField] protected GameObject m_pageHolder;
        protected List<EllavioDebugPage> m_pages = new List<EllavioDebugPage>();

        protected override void Start()
        {
            base.Start();
            AddProjectPages();
        }

        protected virtual void AddProjectPages() { }

        public class DebugButtonConfig
        {
            public readonly string label;
            public readonly Action action;

            public DebugButtonConfig(string label, Action action, Color color, Color textColor)
            {
                this.label = label;
                this.action = action;
            }
        }

        public class DebugInputFieldConfig
        {
            public readonly string label;
            public readonly Action<string> action;

            public DebugInputFieldConfig(string label, InputField.ContentType contentType, Action<string> action)
            {
                this.label = label;
                this.action = action;
            }
        }
    }

    public class EllavioDebugPage : BaseBehaviour
    {
        protected List<EllavioDebugMenu.DebugButtonConfig> m_debugButtons = new List<EllavioDebugMenu.DebugButtonConfig>();
        protected List<EllavioDebugMenu.DebugInputFieldConfig> m_inputFields = new List<EllavioDebugMenu.DebugInputFieldConfig>();
        readonly List<EllavioDebugButton> m_buttons = new List<EllavioDebugButton>();

        public void Config(string title)
        {
            gameObject.name = title;
            AddFunctionButtonsToList();
            AddInputFieldsToList();
            foreach (EllavioDebugMenu.DebugButtonConfig config in m_debugButtons)
            {
                CreateButton(config);
            }
        }

        protected virtual void AddFunctionButtonsToList() { }
        protected virtual void AddInputFieldsToList() { }

        protected EllavioDebugButton CreateButton(EllavioDebugMenu.DebugButtonConfig config)
        {
            EllavioDebugButton button = new GameObject(config.label).AddComponent<EllavioDebugButton>();
            button.transform.SetParent(transform);
            button.m_action = config.action;
            button.SetButtonText(config.label);
            m_buttons.Add(button);
            return button;
        }

        /// <summary>Host side: presses the button so labelled, or enters value in the field so labelled.</summary>
        public bool Use(string label, string value)
        {
            EllavioDebugButton button = m_buttons.Find(b => string.Equals(b.name, label, StringComparison.OrdinalIgnoreCase));
            EllavioDebugMenu.DebugInputFieldConfig field = m_inputFields.Find(f => string.Equals(f.label, label, StringComparison.OrdinalIgnoreCase));
            if (value == null && button != null) button.m_action();
            else if (value != null && field != null) field.action(value);
            else return false;
            return true;
        }
    }

    public class EllavioDebugButton : BaseBehaviour
    {
        internal Action m_action;

        public void SetButtonText(string text)
        {
            gameObject.name = text;
        }
    }
}
