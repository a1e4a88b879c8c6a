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
    private readonly Timer item_check_timer;
    private bool save_settings;
    private readonly PresentationParametersHandle presentation_parameters;
    private readonly ColumnsNativeHandle columns;
    private readonly ColumnsNativeHandle sort_selection_columns;
    private UIStrings ui_strings;

    /// <summary>
    /// Detaches the timer handler so a late tick cannot run against a disposed dialog.
    /// </summary>
    private unsafe void release() => item_check_timer.Tick -= new EventHandler(on_item_check_timer);

    public bool should_save_settings() => save_settings;

    private unsafe void on_save(object a, EventArgs b)
    {
        // Marks the settings for saving before closing through the normal OK path.
        save_settings = true;
        on_OK(a, b);
    }

    /// <summary>
    /// ItemCheck fires before the checked state changes, so the sort column update is deferred to a
    /// timer tick, when the new state is visible.
    /// </summary>
    private unsafe void on_item_check(object a, ItemCheckEventArgs b) => item_check_timer.Enabled = true;

    private unsafe void on_item_check_timer(object a, EventArgs b)
    {
        // The timer is stopped first, making it a one-shot update per burst of checks.
        item_check_timer.Enabled = false;
        update_sort_column();
    }

    private unsafe void on_sort_column_checkbox(object a, EventArgs b) => update_sort_column();

    /// <summary>
    /// Order: unhook the timer, dispose the base form, then members; each step is in a finally so
    /// later steps still run.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            try
            {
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
    /// Disposes each member in turn; a throwing Dispose still lets the remaining members be
    /// disposed.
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

internal partial class ViewSettingsDialog
{
    private void on_OK(object a, EventArgs b)
    {
        throw new NotImplementedException();
    }

    private void update_sort_column()
    {
        throw new NotImplementedException();
    }
}
