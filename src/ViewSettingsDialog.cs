/*
 * Builds a form over its own copy of a view's presentation parameters, so nothing changes until
 * the caller reads get_parameters. columns maps each row of details_list to a column id, and
 * sort_selection_columns maps each row of sort_column_combobox the same way. Checking a column
 * restarts a short timer whose tick rebuilds the sort choices. on_OK copies the control states
 * into the copy. should_save_settings then reports whether Save was the button used.
 */
using System;
using System.Windows.Forms;

internal partial class ViewSettingsDialog : Form
{
    private readonly DoubleBufferedCheckedListBox details_list;
    private readonly CheckBox group_directories_first_checkbox;
    private readonly CheckBox sort_column_checkbox;
    private readonly DoubleBufferedComboBox sort_column_combobox;
    private readonly RadioButton ascending;
    private readonly RadioButton descending;
    private readonly CheckBox sort_groups_checkbox;
    private readonly CheckBox show_hidden_files_checkbox;
    private readonly ComboBox icons_size_combobox;
    /// <summary>
    /// ItemCheck is raised before the WinForms list updates CheckedIndices. This timer delays
    /// update_sort_column until the new check state can be read.
    /// </summary>
    private readonly Timer item_check_timer;
    /// <summary>
    /// Set only by on_save.
    /// </summary>
    private bool save_settings;
    private readonly PresentationParametersHandle presentation_parameters;
    private readonly ColumnsNativeHandle columns;
    private readonly ColumnsNativeHandle sort_selection_columns;
    private UIStrings ui_strings;

    /// <summary>
    /// Detaches the tick handler before the timer is disposed.
    /// </summary>
    private unsafe void release() => item_check_timer.Tick -= new EventHandler(on_item_check_timer);

    public bool should_save_settings() => save_settings;

    private unsafe void on_save(object a, EventArgs b)
    {
        // The flag is set before on_OK closes the dialog, so the caller sees it afterwards.
        save_settings = true;
        on_OK(a, b);
    }

    private unsafe void on_item_check(object a, ItemCheckEventArgs b) => item_check_timer.Enabled = true;

    private unsafe void on_item_check_timer(object a, EventArgs b)
    {
        // The timer is stopped first, so each burst of checks leads to one rebuild; two checks
        // within 10 ms give a single update.
        item_check_timer.Enabled = false;
        update_sort_column();
    }

    private unsafe void on_sort_column_checkbox(object a, EventArgs b) => update_sort_column();

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            try
            {
                // Order: unhook the timer, dispose the form, then the members; each step runs even
                // when an earlier one throws.
                release();
            }
            finally
            {
                try
                {
                    base.Dispose(true);
                }
                finally
                {
                    dispose_members(new IDisposable[]
                    {
                        sort_selection_columns, columns, presentation_parameters, item_check_timer,
                        icons_size_combobox, show_hidden_files_checkbox, sort_groups_checkbox, descending,
                        ascending, sort_column_combobox, sort_column_checkbox, group_directories_first_checkbox,
                        details_list
                    }, 0);
                }
            }
        }
        else
        {
            base.Dispose(false);
        }
    }

    /// <summary>
    /// Disposes members[index] onward, one per call, each inside a finally.
    /// </summary>
    private static void dispose_members(IDisposable[] members, int index)
    {
        if (index < members.Length)
        {
            try
            {
                members[index].Dispose();
            }
            finally
            {
                dispose_members(members, index + 1);
            }
        }
    }
}

/// <summary>
/// Edits a copy of a view's parameters: the columns shown after the name (checked in details_list),
/// the sort column and direction, folders first, sorting by file groups, hidden files and the icon
/// size. OK takes the changes for the list; Save also keeps them for the view. The column lists
/// columns and sort_selection_columns hold 8-byte elements, a column's id at +0.
/// </summary>
internal partial class ViewSettingsDialog
{
    /// <summary>
    /// Combo row i shows icons_sizes[i], so a selected index maps straight to a size.
    /// </summary>
    private static readonly int[] icons_sizes = { 16, 24, 32, 48 };

    public unsafe ViewSettingsDialog(UIStrings ui_strings, PresentationParameters* parameters, GeneralSettings* settings)
    {
        this.ui_strings = ui_strings;
        // The copy is what the dialog edits and later returns; the caller's parameters are only
        // read.
        PresentationParameters* copy = (PresentationParameters*)Module1.@new(64);
        Module1.copy_view(copy, parameters);
        this.presentation_parameters = new PresentationParametersHandle(copy);
        this.columns = new ColumnsNativeHandle((std.NativeColumnList*)Module1.@new(24));
        this.sort_selection_columns = new ColumnsNativeHandle((std.NativeColumnList*)Module1.@new(24));
        DialogHelper helper = new DialogHelper(this);
        helper.autoscale();
        helper.init_sizable_dialog(settings);
        // The title is the wide string at the start of the parameters, which the views dialog
        // shows as the view's name.
        this.Text = Module1.wstring_to_cli((std.NativeWideString*)parameters);
        this.ClientSize = new System.Drawing.Size(420, 420);
        this.MinimumSize = new System.Drawing.Size(380, 400);

        this.details_list = new DoubleBufferedCheckedListBox();
        this.details_list.Dock = DockStyle.Fill;
        this.details_list.CheckOnClick = true;
        // Shown columns come first, checked, in their current order.
        int[] shown = Module1.view_column_ids(copy);
        foreach (int column in shown)
            this.add_column(column, true);
        // The remaining columns follow unchecked. The name column is never listed, and
        // update_sort_column adds it to the sort choices on its own.
        for (int column = 0; column < Module1.column_titles.Length; column++)
            if (column != Module1.column_name && Array.IndexOf(shown, column) < 0)
                this.add_column(column, false);
        this.details_list.ItemCheck += new ItemCheckEventHandler(this.on_item_check);
        this.item_check_timer = new Timer();
        this.item_check_timer.Interval = 10;
        this.item_check_timer.Tick += new EventHandler(this.on_item_check_timer);

        this.group_directories_first_checkbox = this.check_box("Folders first", *Module1.view_flag(copy, Module1.view_folders_first));
        // A negative sort column means the view has no sort column.
        this.sort_column_checkbox = this.check_box("Sort by", *Module1.view_sort_column(copy) >= 0);
        this.sort_column_checkbox.CheckedChanged += new EventHandler(this.on_sort_column_checkbox);
        this.sort_column_combobox = new DoubleBufferedComboBox();
        this.sort_column_combobox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.ascending = new RadioButton();
        this.ascending.Text = Module1.wstring_to_cli(ui_strings.text("Ascending"));
        this.ascending.AutoSize = true;
        this.descending = new RadioButton();
        this.descending.Text = Module1.wstring_to_cli(ui_strings.text("Descending"));
        this.descending.AutoSize = true;
        this.ascending.Checked = *Module1.view_flag(copy, Module1.view_ascending);
        // Exactly one direction is checked at a time.
        this.descending.Checked = !this.ascending.Checked;
        this.sort_groups_checkbox = this.check_box("Sort by file groups", *Module1.view_flag(copy, Module1.view_sort_groups));
        this.show_hidden_files_checkbox = this.check_box("Show hidden files", *Module1.view_flag(copy, Module1.view_hidden_files));
        this.icons_size_combobox = new ComboBox();
        this.icons_size_combobox.DropDownStyle = ComboBoxStyle.DropDownList;
        foreach (int size in icons_sizes)
            this.icons_size_combobox.Items.Add(size + " x " + size);
        // A stored size that is not in icons_sizes gives index -1, which Math.Max turns into 0; a
        // stored size of 20 therefore shows 16 x 16.
        this.icons_size_combobox.SelectedIndex = Math.Max(0, Array.IndexOf(icons_sizes, *Module1.view_icons_size(copy)));

        TableLayoutPanel table = new TableLayoutHost();
        table.Dock = DockStyle.Fill;
        table.ColumnCount = 2;
        table.Controls.Add(helper.create_label(ui_strings.text("Columns")), 0, 0);
        table.SetColumnSpan(table.GetControlFromPosition(0, 0), 2);
        table.Controls.Add(this.details_list, 0, 1);
        table.SetColumnSpan(this.details_list, 2);
        table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
        table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        table.Controls.Add(this.sort_column_checkbox, 0, 2);
        table.Controls.Add(this.sort_column_combobox, 1, 2);
        FlowLayoutPanel direction = new FlowPanelHost();
        direction.AutoSize = true;
        direction.Controls.Add(this.ascending);
        direction.Controls.Add(this.descending);
        table.Controls.Add(direction, 1, 3);
        table.Controls.Add(this.group_directories_first_checkbox, 0, 4);
        table.Controls.Add(this.sort_groups_checkbox, 0, 5);
        table.Controls.Add(this.show_hidden_files_checkbox, 0, 6);
        table.Controls.Add(helper.create_label(ui_strings.text("Icon size")), 0, 7);
        table.Controls.Add(this.icons_size_combobox, 1, 7);

        Button save = new Button();
        save.AutoSize = true;
        save.Text = Module1.wstring_to_cli(ui_strings.text("Save"));
        save.Click += new EventHandler(this.on_save);
        Button ok = helper.create_ok_button(ui_strings.text("OK"), new EventHandler(this.on_OK));
        Button cancel = helper.create_cancel_button(ui_strings.text("Cancel"));
        helper.combine_panels(table, helper.create_bottom_panel(save, ok, cancel));
        // The choices must exist before the stored column can be selected. If that column is
        // neither the name nor a shown column, the combo stays on the name.
        this.update_sort_column();
        int sort_column = *Module1.view_sort_column(copy);
        if (sort_column >= 0)
            this.select_sort_column(sort_column);
    }

    private unsafe CheckBox check_box(string text, bool value)
    {
        CheckBox box = new CheckBox();
        box.Text = Module1.wstring_to_cli(this.ui_strings.text(text));
        box.AutoSize = true;
        box.Checked = value;
        return box;
    }

    /// <summary>
    /// Appends the id to columns and adds the matching row to details_list, keeping both at the
    /// same index.
    /// </summary>
    private unsafe void add_column(int column, bool shown)
    {
        *(int*)Module1.vector_append_slot(this.columns.op_MemberSelection(), 8) = column;
        this.details_list.Items.Add(Module1.column_titles[column], shown);
    }

    private unsafe int column_at(ColumnsNativeHandle list, int index)
    {
        // Elements are 8 bytes each, with the id in the first int.
        return *(int*)Module1.vector_at(list.op_MemberSelection(), 8, (uint)index);
    }

    /// <summary>
    /// Selects the row whose id matches column; if none matches, the current selection is left as
    /// it is.
    /// </summary>
    private unsafe void select_sort_column(int column)
    {
        uint count = Module1.vector_count(this.sort_selection_columns.op_MemberSelection(), 8);
        for (int i = 0; i < count; i++)
            if (this.column_at(this.sort_selection_columns, i) == column)
                this.sort_column_combobox.SelectedIndex = i;
    }

    /// <summary>The parameters as the dialog left them.</summary>
    public unsafe PresentationParameters* get_parameters()
    {
        // Owned by the dialog's handle; the pointer is valid only until the dialog is disposed.
        return this.presentation_parameters.op_MemberSelection();
    }

    /// <summary>Writes the dialog's choices into the parameters and closes it.</summary>
    private unsafe void on_OK(object a, EventArgs b)
    {
        PresentationParameters* parameters = this.presentation_parameters.op_MemberSelection();
        System.Collections.Generic.List<int> shown = new System.Collections.Generic.List<int>();
        // CheckedIndices runs in row order, so the stored column order follows the list from top
        // to bottom. The sort column is stored as -1 when "Sort by" is off or no choice is
        // selected.
        foreach (int index in this.details_list.CheckedIndices)
            shown.Add(this.column_at(this.columns, index));
        Module1.set_view_column_ids(parameters, shown.ToArray());
        *Module1.view_sort_column(parameters) = this.sort_column_checkbox.Checked && this.sort_column_combobox.SelectedIndex >= 0 ? this.column_at(this.sort_selection_columns, this.sort_column_combobox.SelectedIndex) : -1;
        *Module1.view_flag(parameters, Module1.view_ascending) = this.ascending.Checked;
        *Module1.view_flag(parameters, Module1.view_folders_first) = this.group_directories_first_checkbox.Checked;
        *Module1.view_flag(parameters, Module1.view_sort_groups) = this.sort_groups_checkbox.Checked;
        *Module1.view_flag(parameters, Module1.view_hidden_files) = this.show_hidden_files_checkbox.Checked;
        *Module1.view_icons_size(parameters) = icons_sizes[Math.Max(0, this.icons_size_combobox.SelectedIndex)];
        this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// The sort column can be the name or a column shown; the choice stays when it is still among
    /// them. The sort controls work only while sorting by a column is on.
    /// </summary>
    private unsafe void update_sort_column()
    {
        // Remembers the current choice as a column id, since indices change once the list is
        // rebuilt. With nothing selected it remembers the name column.
        int selected = this.sort_column_combobox.SelectedIndex >= 0 ? this.column_at(this.sort_selection_columns, this.sort_column_combobox.SelectedIndex) : Module1.column_name;
        std.NativeColumnList* selection = this.sort_selection_columns.op_MemberSelection();
        // The old choices are dropped from both the native list and the combo, which keeps them in
        // step.
        Module1.ClearIntVector((std.IntVector*)selection);
        this.sort_column_combobox.Items.Clear();
        *(int*)Module1.vector_append_slot(selection, 8) = Module1.column_name;
        // The name is always choice 0, and each checked column follows in row order.
        this.sort_column_combobox.Items.Add(Module1.column_titles[Module1.column_name]);
        foreach (int index in this.details_list.CheckedIndices)
        {
            // Maps the checked row to its id and appends it to sort_selection_columns alongside
            // the combo item.
            int column = this.column_at(this.columns, index);
            *(int*)Module1.vector_append_slot(selection, 8) = column;
            this.sort_column_combobox.Items.Add(Module1.column_titles[column]);
        }
        // Falls back to the name first, then reselects the old column if it is still a choice.
        // Sorting by Size and then unchecking Size leaves the name selected.
        this.sort_column_combobox.SelectedIndex = 0;
        this.select_sort_column(selected);
        // The enabled state follows the checkbox only; the chosen column is kept while they are
        // disabled.
        bool sorting = this.sort_column_checkbox.Checked;
        this.sort_column_combobox.Enabled = sorting;
        this.ascending.Enabled = sorting;
        this.descending.Enabled = sorting;
    }
}

internal partial class ColumnsNativeHandle
{
    /// <summary>The column list owns plain 8-byte elements: only its block is freed.</summary>
    private unsafe void release()
    {
        // A null pointer means the list has already been released.
        if (this.m_ptr == null)
            return;
        int* fields = (int*)this.m_ptr;
        // The int at +12 points at the element storage; zero means none was allocated.
        if (fields[3] != 0)
            Module1.delete(fields[3]);
        Module1.delete(this.m_ptr);
        this.m_ptr = null;
    }
}
