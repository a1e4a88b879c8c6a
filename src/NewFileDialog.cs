using System;
using System.Windows.Forms;

internal class NewFileDialog : Form
{
    private Button ok;
    private readonly TextBox new_file_name_text_box;
    private readonly ViewsListView new_file_types_list_view;
    private readonly AbsolutePathHandle current_directory;
    private readonly OwnedBoostHandle new_file_path;
    private UIStrings ui_strings;
    private readonly PcNativeHandle new_file_types;
    private uint warning_tooltip_display_time_ms;

    /// <summary>
    /// Fills the name box with the entry for the selected type, with the caret at the start and
    /// nothing selected; an empty selection leaves the text as it is.
    /// </summary>
    private unsafe void on_selected_file_type_changed(object a, EventArgs b)
    {
        if (0 < new_file_types_list_view.SelectedIndices.Count)
        {
            new_file_name_text_box.Text = Module1.wstring_to_cli(Module1.njh(new_file_types.op_MemberSelection(), (uint)new_file_types_list_view.SelectedIndices[0]));
            new_file_name_text_box.SelectionStart = 0;
            new_file_name_text_box.SelectionLength = 0;
        }
    }

    public void Reset()
    {
    }

    /// <summary>
    /// Members are released after the form base, each in a finally, so one failing Dispose does not
    /// leak the rest.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            try
            {
                base.Dispose(true);
            }
            finally
            {
                dispose_members(new IDisposable[] { new_file_types, new_file_path, current_directory, new_file_types_list_view, new_file_name_text_box }, 0);
            }
        }
        else
        {
            base.Dispose(false);
        }
    }

    /// <summary>
    /// Disposes members in array order; the recursion in finally guarantees every later member is
    /// reached even if an earlier one throws.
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
