/*
 * Asks for a file type and a name, creates the file in a given folder and records its path for the
 * caller. The constructor loads the new-file types into a one-column list view and selects the
 * first row. That selection fires on_selected_file_type_changed, which puts the type's suggested
 * name into the name box. on_ok checks the input, calls create_new_file, writes the path into
 * new_file_path's block and sets DialogResult; get_new_file_path reads the path back. Dispose
 * frees the native handles together with the two controls.
 */
using System;
using System.Windows.Forms;

internal class NewFileDialog : Form
{
    private Button ok;
    private readonly TextBox new_file_name_text_box;
    private readonly ViewsListView new_file_types_list_view;
    private readonly AbsolutePathHandle current_directory;
    /// <summary>
    /// A native block whose byte at +0 is a flag and whose AbsolutePath sits at +4. on_ok sets the
    /// flag after it writes the path.
    /// </summary>
    private readonly OwnedBoostHandle new_file_path;
    private UIStrings ui_strings;
    /// <summary>
    /// Row i of new_file_types_list_view is entry i here, because the rows are added in index
    /// order.
    /// </summary>
    private readonly FileTypesNativeHandle new_file_types;
    private uint warning_tooltip_display_time_ms;

    private unsafe void on_selected_file_type_changed(object a, EventArgs b)
    {
        // With no row selected, for example after a click on empty space clears the selection, the
        // name box keeps its text.
        if (0 < new_file_types_list_view.SelectedIndices.Count)
        {
            new_file_name_text_box.Text = Module1.wstring_to_cli(Module1.GetFileTypeNewFileName(new_file_types.op_MemberSelection(), (uint)new_file_types_list_view.SelectedIndices[0]));
            // Puts the caret at the start and selects no text.
            new_file_name_text_box.SelectionStart = 0;
            new_file_name_text_box.SelectionLength = 0;
        }
    }

    public void Reset()
    {
    }

    /// <summary>
    /// Lists the registered file types that make new files (see load_new_file_types) above the
    /// name box; the first type is chosen.
    /// </summary>
    public unsafe NewFileDialog(UIStrings ui_strings, AbsolutePath* directory, GeneralSettings* settings)
    {
        this.ui_strings = ui_strings;
        // The tooltip duration is read once from the settings and reused by every warning.
        warning_tooltip_display_time_ms = *Module1.general_value(settings, GeneralValue.warning_tooltip_ms);
        current_directory = new AbsolutePathHandle(Module1.new_absolute_path(directory));
        // Filled only by on_ok; until then get_new_file_path depends on the flag byte at +0.
        new_file_path = new OwnedBoostHandle((boost.BoostNativeObject*)Module1.@new(60));
        new_file_types = new FileTypesNativeHandle(Module1.load_new_file_types());
        DialogHelper helper = new DialogHelper(this);
        helper.autoscale();
        Text = Module1.wstring_to_cli(ui_strings.text("New file"));
        ClientSize = new System.Drawing.Size(360, 320);
        helper.init_sizable_dialog(settings);
        TableLayoutPanel top = new TableLayoutHost();
        top.Dock = DockStyle.Fill;
        top.ColumnCount = 1;
        top.RowStyles.Add(new RowStyle());
        top.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
        top.Controls.Add(helper.create_label(ui_strings.text("File type:")));
        new_file_types_list_view = new ViewsListView();
        new_file_types_list_view.View = View.Details;
        new_file_types_list_view.HeaderStyle = ColumnHeaderStyle.None;
        new_file_types_list_view.Columns.Add("", 300);
        new_file_types_list_view.MultiSelect = false;
        new_file_types_list_view.FullRowSelect = true;
        new_file_types_list_view.HideSelection = false;
        new_file_types_list_view.Dock = DockStyle.Fill;
        // Each row gets the display string of the file type at the same index.
        for (uint i = 0; i < Module1.file_types_count(new_file_types.op_MemberSelection()); i++)
            new_file_types_list_view.Items.Add(Module1.wstring_to_cli((std.NativeWideString*)Module1.file_type_at(new_file_types.op_MemberSelection(), i)));
        new_file_types_list_view.SelectedIndexChanged += new EventHandler(on_selected_file_type_changed);
        top.Controls.Add(new_file_types_list_view);
        top.Controls.Add(helper.create_label(ui_strings.text("Name:")));
        new_file_name_text_box = new TextBox();
        new_file_name_text_box.Dock = DockStyle.Fill;
        top.Controls.Add(new_file_name_text_box);
        ok = helper.create_ok_button(ui_strings.text("OK"), new EventHandler(on_ok));
        helper.combine_panels(top, helper.create_bottom_panel(ok, helper.create_cancel_button(ui_strings.text("Cancel"))));
        // Taken after layout, so the dialog cannot shrink below its starting size.
        MinimumSize = Size;
        // Selecting the first row fires SelectedIndexChanged, which fills in the name. With no
        // types at all, the name box stays empty.
        if (0 < new_file_types_list_view.Items.Count)
            new_file_types_list_view.Items[0].Selected = true;
    }

    /// <summary>The file made, once the dialog has ended with OK.</summary>
    public unsafe string get_new_file_path()
    {
        boost.BoostNativeObject* path = new_file_path.op_MemberSelection();
        // A zero flag byte gives null, meaning no file was made; otherwise the AbsolutePath at +4
        // is converted.
        return 0 == *(byte*)path ? null : Module1.absolute_path_to_cli((AbsolutePath*)((byte*)path + 4));
    }

    /// <summary>
    /// Makes the file of the chosen type under the typed name in the folder; an empty name, or a
    /// file that cannot be made, is told in a warning tooltip and the dialog stays.
    /// </summary>
    private unsafe void on_ok(object sender, EventArgs e)
    {
        // Trim makes a name of only spaces count as empty.
        string name = new_file_name_text_box.Text.Trim();
        // A type must also be selected, because its index picks the native file type.
        if (0 == name.Length || 0 == new_file_types_list_view.SelectedIndices.Count)
        {
            ToolTipHelper.show_warning_tooltip(ui_strings.text("Type the new file's name"), new_file_name_text_box, warning_tooltip_display_time_ms);
            return;
        }
        string path = System.IO.Path.Combine(Module1.absolute_path_to_cli(current_directory.op_MemberSelection()), name);
        // Only IOException, UnauthorizedAccessException and ArgumentException are caught and
        // shown, using their message as the warning text. Any other exception leaves on_ok.
        try
        {
            Module1.create_new_file(Module1.file_type_at(new_file_types.op_MemberSelection(), (uint)new_file_types_list_view.SelectedIndices[0]), path);
        }
        catch (Exception error) when (error is System.IO.IOException || error is UnauthorizedAccessException || error is ArgumentException)
        {
            ToolTipHelper.show_warning_tooltip(ui_strings.text(error.Message), new_file_name_text_box, warning_tooltip_display_time_ms);
            return;
        }
        // The path is written only after create_new_file returns, and the flag byte is set after
        // the path. get_new_file_path therefore never sees a set flag without a path.
        Module1.absolute_path_from_cli((AbsolutePath*)((byte*)new_file_path.op_MemberSelection() + 4), path);
        *(byte*)new_file_path.op_MemberSelection() = 1;
        // Setting DialogResult closes the modal dialog.
        DialogResult = DialogResult.OK;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            try
            {
                // The base form is disposed first; the finally block still disposes the members if
                // that throws.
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
    /// Disposes members in order starting at index. Each call runs in a finally, so a member that
    /// throws does not stop the ones after it. If several throw, the exception from the last one is
    /// the one that escapes.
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
