// Stand-in for DevExpress (DevExpress.XtraEditors.Repository): the settings object behind an editor (in a form, or in a grid column), and the grid's collection of them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository
{
    public abstract class RepositoryItem : Component, ISupportInitialize
    {
        /// <summary>Raised when a setting changes, so the editor (or grid column) that uses the item shows it.</summary>
        public event EventHandler PropertiesChanged;

        public string Name { get; set; }

        public bool AutoHeight { get; set; }


        public virtual void BeginInit()
        {
        }

        public virtual void EndInit()
        {
            OnPropertiesChanged();
        }

        protected void OnPropertiesChanged()
        {
            EventHandler handler = PropertiesChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    public class RepositoryItemCollection : IEnumerable<RepositoryItem>
    {
        private readonly List<RepositoryItem> items = new List<RepositoryItem>();

        public int Count
        {
            get { return items.Count; }
        }

        public RepositoryItem this[int index]
        {
            get { return items[index]; }
        }

        /// <summary>Creates and adds a repository item of an editor kind. The code asks only for check edits, under a hidden
        /// editor name, so a name that is not one of the other kinds gives a check edit.</summary>
        public RepositoryItem Add(string editorName)
        {
            RepositoryItem item;
            switch (editorName)
            {
                case "TextEdit":
                    item = new RepositoryItemTextEdit();
                    break;
                case "ComboBoxEdit":
                    item = new RepositoryItemComboBox();
                    break;
                case "CheckedComboBoxEdit":
                    item = new RepositoryItemCheckedComboBoxEdit();
                    break;
                case "ProgressBarControl":
                    item = new RepositoryItemProgressBar();
                    break;
                default:
                    item = new RepositoryItemCheckEdit();
                    break;
            }
            items.Add(item);
            return item;
        }

        public void AddRange(RepositoryItem[] range)
        {
            items.AddRange(range);
        }

        public IEnumerator<RepositoryItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
