using System.Windows.Forms;

internal class PicturesIconsDialog : Form
{
    private DataGridView grid;
    private UIStrings ui_strings;
    private unsafe PicturesToIconInfo* pictures_to_icon_info;
    private uint warning_tooltip_display_time_ms;

    /// <summary>
    /// Escape closes the dialog only outside cell editing, leaving Escape during editing to cancel
    /// the edit instead.
    /// </summary>
    private unsafe void grid_escape_handler(object __unnamed000, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape && false == grid.IsCurrentCellInEditMode)
            DialogResult = DialogResult.Cancel;
    }
}
