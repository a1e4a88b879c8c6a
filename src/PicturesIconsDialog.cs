/*
 * Edits the picture masks and their icon sizes in a two-column grid. Rows come from picture_masks,
 * with each size shown as text. on_cell_validating checks a cell as the user leaves it. on_OK
 * checks every row again and only then calls set_picture_masks, so an invalid grid changes
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal partial class PicturesIconsDialog : Form
{
    private DataGridView grid;
    private UIStrings ui_strings;
    private unsafe PicturesToIconInfo* pictures_to_icon_info;
    private uint warning_tooltip_display_time_ms;

    /// <summary>
    /// Escape cancels the dialog only when no cell is being edited. During an edit the key is left
    /// to the grid, which ends the edit.
    /// </summary>
    private unsafe void grid_escape_handler(object __unnamed000, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape && false == grid.IsCurrentCellInEditMode)
            DialogResult = DialogResult.Cancel;
    }
}

/// <summary>
/// The masks of the picture files that show as their own icons, each with the size the picture is
/// drawn at, in a grid. A mask cell must not be empty and a size must be a number from 8 to 256.
/// </summary>
internal partial class PicturesIconsDialog
{
    public unsafe PicturesIconsDialog(UIStrings ui_strings, PicturesToIconInfo* pictures_to_icon_info, GeneralSettings* settings)
    {
        this.ui_strings = ui_strings;
        this.pictures_to_icon_info = pictures_to_icon_info;
        this.warning_tooltip_display_time_ms = *Module1.general_value(settings, GeneralValue.warning_tooltip_ms);
        DialogHelper helper = new DialogHelper(this);
        helper.autoscale();
        helper.init_sizable_dialog(settings);
        this.Text = Module1.wstring_to_cli(ui_strings.text("Pictures as icons"));
        this.ClientSize = new System.Drawing.Size(420, 300);
        grid = new DataGridView();
        grid.Dock = DockStyle.Fill;
        grid.ColumnCount = 2;
        grid.Columns[0].HeaderText = Module1.wstring_to_cli(ui_strings.text("Picture files"));
        grid.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        grid.Columns[1].HeaderText = Module1.wstring_to_cli(ui_strings.text("Icon size"));
        foreach (KeyValuePair<string, uint> mask in Module1.picture_masks(pictures_to_icon_info))
            grid.Rows.Add(mask.Key, mask.Value.ToString());
        grid.CellValidating += new DataGridViewCellValidatingEventHandler(on_cell_validating);
        grid.KeyDown += new KeyEventHandler(grid_escape_handler);
        Panel top = new PanelHost();
        top.Dock = DockStyle.Fill;
        top.Controls.Add(grid);
        helper.combine_panels(top, helper.create_bottom_panel(helper.create_ok_button(ui_strings.text("OK"), new EventHandler(on_OK)), helper.create_cancel_button(ui_strings.text("Cancel"))));
    }

    /// <summary>
    /// Column 0 needs any non-blank text. Any other column needs an unsigned number from 8 to 256
    /// inclusive: "8" and "256" pass, while "7", "300", "-5" and null fail.
    /// </summary>
    private static bool is_valid(int column, string text)
    {
        uint size;
        if (column == 0)
            return !string.IsNullOrWhiteSpace(text);
        return uint.TryParse(text, out size) && size >= 8 && size <= 256;
    }

    private unsafe void warn()
    {
        // The message follows the column of the current cell, which on_OK sets before it calls
        // warn.
        ToolTipHelper.show_warning_tooltip_for_grid(ui_strings.text(grid.CurrentCell.ColumnIndex == 0 ? "Enter a file mask such as *.jpg" : "Enter a size from 8 to 256"), grid, warning_tooltip_display_time_ms);
    }

    private void on_cell_validating(object sender, DataGridViewCellValidatingEventArgs e)
    {
        // An empty template row at the bottom may be left, so the user can leave the grid without
        // filling it.
        if (grid.Rows[e.RowIndex].IsNewRow && string.IsNullOrEmpty(e.FormattedValue as string))
            return;
        if (!is_valid(e.ColumnIndex, e.FormattedValue as string))
        {
            // Cancel keeps focus in the bad cell until its text is valid.
            e.Cancel = true;
            warn();
        }
    }

    /// <summary>Every row must be whole and valid; then the masks replace the old ones.</summary>
    private unsafe void on_OK(object sender, EventArgs e)
    {
        List<KeyValuePair<string, uint>> masks = new List<KeyValuePair<string, uint>>();
        foreach (DataGridViewRow row in grid.Rows)
        {
            if (row.IsNewRow)
                continue;
            // Both cells of the row are checked; the first invalid one becomes current so the
            // warning points at it.
            for (int column = 0; column < 2; column++)
                if (!is_valid(column, row.Cells[column].Value as string))
                {
                    grid.CurrentCell = row.Cells[column];
                    warn();
                    return;
                }
            // The mask is trimmed. uint.Parse succeeds here because is_valid accepted the same
            // text.
            masks.Add(new KeyValuePair<string, uint>(((string)row.Cells[0].Value).Trim(), uint.Parse((string)row.Cells[1].Value)));
        }
        // Reached only when every row passed.
        Module1.set_picture_masks(pictures_to_icon_info, masks);
        DialogResult = DialogResult.OK;
    }
}

