// Small stand-in for the commercial WinForms control library the program was written against:
// the editors it uses (text, memo, spin, check, combo, lookup, label, group, list, progress bar),
// each built on its System.Windows.Forms twin, with only the members the program calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum SearchMode { OnlyInPopup, AutoComplete, AutoFilter, AutoSearch }
    public enum ProgressViewStyle { Broken, Solid }

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName) { FieldName = fieldName; }
        public string FieldName { get; set; }
    }

    public class LookUpColumnInfoCollection : List<LookUpColumnInfo> { }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Editor settings; ReadOnly is passed on to the editor that owns them.</summary>
    public class RepositoryItem
    {
        internal Action<bool> OnReadOnly;
        bool readOnly;
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnReadOnly?.Invoke(value); } }
    }

    public class RepositoryItemComboBox : RepositoryItem
    {
        internal ComboBox Owner;
        public ComboBox.ObjectCollection Items { get { return Owner.Items; } }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        internal ProgressBar Owner;
        ProgressViewStyle style;
        public ProgressViewStyle ProgressViewStyle
        {
            get { return style; }
            set { style = value; Owner.Style = value == ProgressViewStyle.Solid ? ProgressBarStyle.Continuous : ProgressBarStyle.Blocks; }
        }
        /// <summary>
        /// PercentView and ShowTitle are stored only and the bar draws no text, where the library's
        /// bar shows its position as a title, as a percentage when PercentView is set.
        /// </summary>
        public bool PercentView { get; set; }
        public bool ShowTitle { get; set; }
    }

    /// <summary>Data settings of a lookup; changing the source or a member refills the owner's list.</summary>
    public class RepositoryItemLookUpEditBase : RepositoryItem
    {
        internal LookUpEditBase Owner;
        object dataSource;
        string valueMember = "", displayMember = "";
        public object DataSource { get { return dataSource; } set { dataSource = value; Owner?.Rebind(); } }
        public string ValueMember { get { return valueMember; } set { valueMember = value ?? ""; Owner?.Rebind(); } }
        public string DisplayMember { get { return displayMember; } set { displayMember = value ?? ""; Owner?.Rebind(); } }
        public TextEditStyles TextEditStyle { get; set; }
        public bool ImmediatePopup { get; set; }
        /// <summary>
        /// TextEditStyle and ImmediatePopup are stored only. NullText is read only by the grid's
        /// lookup cell, so a stand-alone editor with no value shows an empty Text here, where the
        /// library's editor shows NullText.
        /// </summary>
        public string NullText { get; set; }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        public RepositoryItemLookUpEdit Properties { get { return this; } }
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        /// <summary>
        /// Columns, the search settings, the header, the footer and the popup size are stored only.
        /// The list is one plain drop-down of display texts, not the library's multi-column popup.
        /// </summary>
        public int AutoSearchColumnIndex { get; set; }
        public SearchMode SearchMode { get; set; }
        public bool ShowHeader { get; set; }
        public bool ShowFooter { get; set; }
        public Size PopupFormMinSize { get; set; }
    }

    public class RepositoryItemSearchLookUpEdit : RepositoryItemLookUpEditBase
    {
        /// <summary>
        /// This view is never shown. The list is the same drop-down that LookUpEdit uses, with no
        /// popup grid or search box as the library's editor has.
        /// </summary>
        public DevExpress.XtraGrid.Views.Grid.GridView View { get; } = new DevExpress.XtraGrid.Views.Grid.GridView();
        public Size PopupFormSize { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    public class TextEdit : TextBox
    {
        public TextEdit() { Properties.OnReadOnly = v => ReadOnly = v; }
        public RepositoryItem Properties { get; } = new RepositoryItem();
        /// <summary>
        /// The value is kept only as Text, so EditValue reads back a string: a number comes back as
        /// its text and null as an empty string. The library's editor keeps the object that was
        /// set.
        /// </summary>
        public object EditValue { get { return Text; } set { Text = Convert.ToString(value); } }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit() { Multiline = true; ScrollBars = ScrollBars.Vertical; }
    }

    public class SpinEdit : NumericUpDown
    {
        public SpinEdit() { Properties.OnReadOnly = v => ReadOnly = v; }
        public RepositoryItem Properties { get; } = new RepositoryItem();
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit() { Properties.OnReadOnly = v => AutoCheck = !v; }
        public RepositoryItem Properties { get; } = new RepositoryItem();
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit() { Properties.Owner = this; }
        public RepositoryItemComboBox Properties { get; } = new RepositoryItemComboBox();
    }

    public class LabelControl : Label { }

    public class GroupControl : GroupBox { }

    public class CheckedListBoxControl : CheckedListBox { }

    public class ListBoxControl : ListBox { }

    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarControl() { Properties.Owner = this; }
        public RepositoryItemProgressBar Properties { get; } = new RepositoryItemProgressBar();
    }

    /// <summary>
    /// A drop-down list over the rows of Properties.DataSource (DataTable or DataView, followed as
    /// its rows or filter change). Text is the display member of the chosen row, EditValue its value
    /// member; a value that no row holds leaves no row chosen and an empty Text. A SearchLookUpEdit
    /// list starts with an empty choice (value null), so a user can clear it as in the real editor.
    /// </summary>
    public class LookUpEditBase : ComboBox
    {
        readonly RepositoryItemLookUpEditBase props;
        readonly List<object> values = new List<object>();
        object editValue;
        DataView view;
        bool syncing;

        protected LookUpEditBase(RepositoryItemLookUpEditBase properties)
        {
            props = properties;
            props.Owner = this;
            props.OnReadOnly = v => Enabled = !v;
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>EditValue changed, by code or by a choice in the list.</summary>
        public event EventHandler EditValueChanged;

        public object EditValue { get { return editValue; } set { SetValue(value); } }

        public int ItemIndex
        {
            get { return SelectedIndex; }
            set { SetValue(value >= 0 && value < values.Count ? values[value] : null); }
        }

        void SetValue(object value)
        {
            object old = editValue;
            editValue = value;
            ShowValue();
            if (!Same(old, value)) EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void Rebind()
        {
            if (view != null) view.ListChanged -= OnListChanged;
            view = props.DataSource as DataView ?? (props.DataSource as DataTable)?.DefaultView;
            if (view != null) view.ListChanged += OnListChanged;
            Fill();
        }

        void OnListChanged(object sender, ListChangedEventArgs e) { Fill(); }

        object Field(DataRowView row, string member)
        {
            return member != "" && view.Table.Columns.Contains(member) ? row[member] : null;
        }

        void Fill()
        {
            syncing = true;
            BeginUpdate();
            Items.Clear();
            values.Clear();
            if (view != null && props is RepositoryItemSearchLookUpEdit)
            {
                values.Add(null);
                Items.Add("");
            }
            if (view != null)
                foreach (DataRowView row in view)
                {
                    values.Add(Field(row, props.ValueMember));
                    Items.Add(Convert.ToString(Field(row, props.DisplayMember)));
                }
            EndUpdate();
            syncing = false;
            ShowValue();
        }

        static bool Same(object a, object b)
        {
            if (a == null || a is DBNull || b == null || b is DBNull) return (a == null || a is DBNull) && (b == null || b is DBNull);
            return a.Equals(b) || a.ToString() == b.ToString();
        }

        void ShowValue()
        {
            syncing = true;
            SelectedIndex = values.FindIndex(v => Same(v, editValue));
            if (SelectedIndex < 0) Text = "";
            syncing = false;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            object old = editValue;
            if (!syncing) editValue = SelectedIndex >= 0 ? values[SelectedIndex] : null;
            base.OnSelectedIndexChanged(e);
            if (!syncing && !Same(old, editValue)) EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class LookUpEdit : LookUpEditBase
    {
        public LookUpEdit() : this(new RepositoryItemLookUpEdit()) { }
        LookUpEdit(RepositoryItemLookUpEdit properties) : base(properties) { Properties = properties; }
        public RepositoryItemLookUpEdit Properties { get; }
    }

    public class SearchLookUpEdit : LookUpEditBase
    {
        public SearchLookUpEdit() : this(new RepositoryItemSearchLookUpEdit()) { }
        SearchLookUpEdit(RepositoryItemSearchLookUpEdit properties) : base(properties) { Properties = properties; }
        public RepositoryItemSearchLookUpEdit Properties { get; }
    }
}
