// Stand-in for DevExpress (DevExpress.XtraEditors.Controls): the buttons of a button editor (a combo box's drop-down arrow…) and a combo box's items.
using System;
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Controls
{
    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        /// <summary>What the button does (Combo: opens the drop-down list, which the WinForms combo box's own arrow does).</summary>
        public ButtonPredefines Kind { get; private set; }
    }

    public class EditorButtonCollection : IEnumerable<EditorButton>
    {
        private readonly List<EditorButton> buttons = new List<EditorButton>();

        public int Count
        {
            get { return buttons.Count; }
        }

        public EditorButton this[int index]
        {
            get { return buttons[index]; }
        }

        public void AddRange(EditorButton[] range)
        {
            buttons.AddRange(range);
        }

        public IEnumerator<EditorButton> GetEnumerator()
        {
            return buttons.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return buttons.GetEnumerator();
        }
    }

    /// <summary>The items of a combo box editor.</summary>
    public class ComboBoxItemCollection : IEnumerable
    {
        private readonly List<object> items = new List<object>();

        /// <summary>Raised when the items change, so the editor shows them.</summary>
        public event EventHandler Changed;

        public int Count
        {
            get { return items.Count; }
        }

        public object this[int index]
        {
            get { return items[index]; }
        }

        public int Add(object item)
        {
            items.Add(item);
            OnChanged();
            return items.Count - 1;
        }

        public void Clear()
        {
            items.Clear();
            OnChanged();
        }

        internal object[] ToArray()
        {
            return items.ToArray();
        }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
