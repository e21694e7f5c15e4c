/*
 * Represents a named integer value with a list of child entries, and binds a list of entries to a
 * ComboBox that shows Name and holds Value.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace SmartKey_UI.Export.Model
{
    public class Entry
    {
        public virtual int Value { get; private set; }
        public virtual string Name { get; private set; }
        public List<Entry> SubEntries { get; set; }

        public Entry(string name, int value)
        {
            this.Name = name;
            this.Value = value;
            this.SubEntries = new List<Entry>();
        }

        public override string ToString()
        {
            return string.Format("{0}-{1}", Name, Value);
        }

        public static void Set(ComboBox comboBox, IList<Entry> list)
        {
            // A null or empty list leaves the combo box untouched; otherwise the first entry is
            // selected after binding.
            if (list != null && list.Count > 0)
            {
                comboBox.BeginUpdate();
                comboBox.DisplayMember = "Name";
                comboBox.ValueMember = "Value";
                comboBox.DataSource = list;
                comboBox.EndUpdate();

                comboBox.SelectedIndex = 0;
            }
        }
    }
}
