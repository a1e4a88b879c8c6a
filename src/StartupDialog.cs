/*
 * Edits startup, the list of folders opened at start, in a paths grid. OK validates the grid
 * first, then rebuilds startup from its rows.
 */
using System.Windows.Forms;

internal class StartupDialog : Form
{
    private unsafe Startup* startup;
    private DataGridView grid;
    private UIStrings ui_strings;
    private uint warning_tooltip_display_time_ms;

    /// <summary>Edits startup, the folders opened at start.</summary>
    public unsafe StartupDialog(Startup* startup, GeneralSettings* settings, UIStrings ui_strings)
    {
        this.startup = startup;
        this.ui_strings = ui_strings;
        warning_tooltip_display_time_ms = *Module1.general_value(settings, GeneralValue.warning_tooltip_ms);
        var paths = new System.Collections.Generic.List<string>();
        // Startup's elements are 56-byte paths; each one is read with GetItemAt and converted for
        // the grid.
        for (uint i = 0; i < Module1.vector_count(startup, 56); i++)
            paths.Add(Module1.absolute_path_to_cli(Module1.GetItemAt((std.ShortcutFileList*)startup, i)));
        grid = PathsGrid.create(this, ui_strings, settings, "Startup folders", paths, on_OK, grid_escape_handler);
    }

    private unsafe void on_OK(object sender, System.EventArgs e)
    {
        if (!PathsGrid.validate(grid, ui_strings, warning_tooltip_display_time_ms))
            return;
        // The old paths are cleared only after validation passes, so a rejected grid leaves
        // startup unchanged.
        Module1.vector_clear(startup, 56, Module1.destroy_absolute_path);
        foreach (string text in PathsGrid.paths(grid))
        {
            // A temporary path is built for each row, given to SetStartupPath, then destroyed and
            // freed here.
            AbsolutePath* path = Module1.new_absolute_path(text);
            Module1.SetStartupPath(startup, path);
            Module1.DestroyAbsolutePath(path);
            Module1.delete(path);
        }
        DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Escape closes the dialog only when no cell is being edited.
    /// </summary>
    private unsafe void grid_escape_handler(object __unnamed000, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape && false == grid.IsCurrentCellInEditMode)
            DialogResult = DialogResult.Cancel;
    }
}
