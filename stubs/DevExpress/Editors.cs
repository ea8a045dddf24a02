// Stands in for the DevExpress XtraEditors library: a small replacement built on Windows Forms
// controls, for running under Mono. Each editor is the matching Windows Forms control with the
// DevExpress-style members ZalriRix's forms use (EditValue, Properties, ToolTip...).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    static class Tips
    {
        static ToolTip tip;

        internal static void Set(Control c, string text)
        {
            if (tip == null) tip = new ToolTip();
            tip.SetToolTip(c, text);
        }
    }

    public class SimpleButton : Button
    {
        string toolTip;

        public SimpleButton() { TextImageRelation = TextImageRelation.ImageBeforeText; }

        public string ToolTip { get { return toolTip; } set { toolTip = value; Tips.Set(this, value); } }
        /// <summary>
        /// ButtonStyle and GlyphAlignment are only stored in this stub and never change how the
        /// button looks, unlike DevExpress, which applies both.
        /// </summary>
        public BorderStyles ButtonStyle { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
    }

    public class TextEdit : TextBox
    {
        public TextEdit() { Properties = new RepositoryItemTextEdit(this); }

        public RepositoryItemTextEdit Properties { get; }
        /// <summary>
        /// EditValue here always reads back as the text, so an assigned number comes back as a
        /// string and null as an empty string, unlike DevExpress, where EditValue keeps the
        /// assigned object until the user edits.
        /// </summary>
        public object EditValue { get { return Text; } set { Text = Convert.ToString(value); } }
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit() { Properties = new RepositoryItemCheckEdit(this); }

        public RepositoryItemCheckEdit Properties { get; }
    }

    public class DateEdit : DateTimePicker
    {
        string toolTip;

        public DateEdit() { Format = DateTimePickerFormat.Short; }

        public RepositoryItemButtonEdit Properties { get; } = new RepositoryItemButtonEdit();
        public string ToolTip { get { return toolTip; } set { toolTip = value; Tips.Set(this, value); } }
        public DateTime DateTime { get { return Value; } set { Value = value; } }
        /// <summary>
        /// Convert.ToDateTime turns null into DateTime.MinValue, which DateTimePicker rejects as
        /// below its MinDate, whereas DevExpress DateEdit takes a null EditValue as an empty date.
        /// </summary>
        public object EditValue { get { return Value; } set { Value = Convert.ToDateTime(value); } }
        public event EventHandler EditValueChanged;

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            EditValueChanged?.Invoke(this, e);
        }
    }

    /// <summary>
    /// A drop-down list of ImageComboBoxItems. EditValue is the selected item's Value; setting it
    /// selects the item whose Value equals it, or none (keeping the value) when no item does.
    /// </summary>
    public class ImageComboBoxEdit : ComboBox
    {
        object value;

        public ImageComboBoxEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Properties = new RepositoryItemImageComboBox(this);
        }

        public RepositoryItemImageComboBox Properties { get; }
        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get
            {
                var item = SelectedItem as ImageComboBoxItem;
                return item != null ? item.Value : value;
            }
            set
            {
                if (SelectedIndex >= 0 && Equals(value, EditValue)) return;
                this.value = value;
                int index = -1;
                for (int i = 0; i < Items.Count && index < 0; i++)
                {
                    var item = Items[i] as ImageComboBoxItem;
                    if (item != null && Equals(item.Value, value)) index = i;
                }
                if (index != SelectedIndex) SelectedIndex = index;
                else EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            EditValueChanged?.Invoke(this, e);
        }
    }

    /// <summary>One radio button per item, stacked; EditValue is the checked item's Value.</summary>
    public class RadioGroup : Panel
    {
        object value;

        public RadioGroup() { Properties = new RepositoryItemRadioGroup(this); }

        public RepositoryItemRadioGroup Properties { get; }

        public object EditValue
        {
            get
            {
                foreach (RadioButton b in Controls)
                    if (b.Checked) return b.Tag;
                return value;
            }
            set
            {
                this.value = value;
                foreach (RadioButton b in Controls) b.Checked = Equals(b.Tag, value);
            }
        }

        internal void Rebuild()
        {
            Controls.Clear();
            foreach (RadioGroupItem item in Properties.Items)
                Controls.Add(new RadioButton { Text = item.Description, Tag = item.Value, AutoCheck = true });
            EditValue = value;
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int n = Controls.Count, h = n == 0 ? 0 : ClientSize.Height / n;
            for (int i = 0; i < n; i++) Controls[i].SetBounds(4, i * h, ClientSize.Width - 8, h);
        }
    }

    public class ListBoxControl : ListBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, Flat, HotFlat, NoBorder, UltraFlat }
    public enum ButtonPredefines { Combo }

    public class EditorButton
    {
        /// <summary>
        /// The kind is ignored and no button is ever drawn in this stub, unlike DevExpress, where
        /// the predefined button appears on the editor.
        /// </summary>
        public EditorButton(ButtonPredefines kind) { }
    }

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem(string description, object value) { Description = description; Value = value; }
        /// <summary>
        /// The image index is dropped, so items show only their text here, unlike DevExpress, which
        /// draws the image from the editor's image list.
        /// </summary>
        public ImageComboBoxItem(string description, object value, int imageIndex) : this(description, value) { }

        public string Description { get; }
        public object Value { get; }
        public override string ToString() { return Description; }
    }

    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }

        public object Value { get; }
        public string Description { get; }
    }

    public class RadioGroupItemCollection : Collection<RadioGroupItem>
    {
        readonly RadioGroup owner;

        internal RadioGroupItemCollection(RadioGroup owner) { this.owner = owner; }

        public void AddRange(RadioGroupItem[] items)
        {
            foreach (RadioGroupItem item in items) base.InsertItem(Count, item);
            owner.Rebuild();
        }

        protected override void InsertItem(int index, RadioGroupItem item) { base.InsertItem(index, item); owner.Rebuild(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); owner.Rebuild(); }
        protected override void ClearItems() { base.ClearItems(); owner.Rebuild(); }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>An editor's settings object (the designer code's "Properties").</summary>
    public class RepositoryItem : ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RepositoryItemButtonEdit : RepositoryItem
    {
        public BorderStyles BorderStyle { get; set; }
        public List<EditorButton> Buttons { get; } = new List<EditorButton>();
    }

    public class RepositoryItemImageComboBox : RepositoryItemButtonEdit
    {
        readonly ComboBox owner;

        internal RepositoryItemImageComboBox(ComboBox owner) { this.owner = owner; }

        public ComboBox.ObjectCollection Items { get { return owner.Items; } }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        readonly TextBox owner;

        internal RepositoryItemTextEdit(TextBox owner) { this.owner = owner; }

        public char PasswordChar { get { return owner.PasswordChar; } set { owner.PasswordChar = value; } }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        readonly CheckBox owner;

        internal RepositoryItemCheckEdit(CheckBox owner) { this.owner = owner; }

        public string Caption { get { return owner.Text; } set { owner.Text = value; } }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        readonly RadioGroup owner;
        ViewStyle style;

        internal RepositoryItemRadioGroup(RadioGroup owner)
        {
            this.owner = owner;
            Items = new RadioGroupItemCollection(owner);
        }

        public BorderStyles BorderStyle { get; set; }
        public RadioGroupItemCollection Items { get; }

        public ViewStyle Style
        {
            get { return style; }
            set
            {
                style = value;
                if (value.Font != null) owner.Font = value.Font;
                if (!value.BackColor.IsEmpty) owner.BackColor = value.BackColor;
                if (!value.ForeColor.IsEmpty) owner.ForeColor = value.ForeColor;
            }
        }
    }
}
