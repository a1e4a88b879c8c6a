using System.Windows.Forms;

internal class StartupDialog : Form
{
    private unsafe Startup* startup;
    private DataGridView grid;
    private UIStrings ui_strings;
    private uint warning_tooltip_display_time_ms;

    /// <summary>
    /// Escape cancels the dialog only when no cell is being edited, so Escape while editing just
    /// aborts the edit.
    /// </summary>
    private unsafe void grid_escape_handler(object __unnamed000, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape && false == grid.IsCurrentCellInEditMode)
            DialogResult = DialogResult.Cancel;
    }
}
