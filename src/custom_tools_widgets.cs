/*
 * Dialogs that edit settings in place through native pointers, with the controls they share. A
 * dialog reads its values at construction and writes them back only from OK, after any checks
 * pass, so Cancel leaves the settings untouched. PathsGrid builds the one-column path grid of the
 * favorites dialog, with per-cell checks, and GridDragHelper lets its rows be reordered by drag
 * and drop. FileGroupsDialog shows the top and bottom priority groups and their masks as a tree;
 * GeneralSettingsDialog edits flags, durations, hotkey, colour and start state. The small host
 * classes only turn on double buffering.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualC;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

partial class FavoritesDialog : Form
{
  private unsafe Favorites* favorites;
  private DataGridView grid;
  private UIStrings ui_strings;
  /// <summary>
  /// Read once here; a later change of the setting does not reach this dialog.
  /// </summary>
  private uint warning_tooltip_display_time_ms;

  /// <summary>Edits favorites, a list of folder or server paths.</summary>
  public unsafe FavoritesDialog(Favorites* favorites, GeneralSettings* settings, UIStrings ui_strings)
  {
    this.favorites = favorites;
    this.ui_strings = ui_strings;
    this.warning_tooltip_display_time_ms = *Module1.general_value(settings, GeneralValue.warning_tooltip_ms);
    List<string> paths = new List<string>();
    // Favorites is a vector of 60-byte server paths, copied here into strings for the grid.
    for (uint i = 0; i < Module1.vector_count(favorites, 60); i++)
      paths.Add(Module1.server_path_to_cli((AbsoluteServerPath*) Module1.vector_at(favorites, 60, i)));
    this.grid = PathsGrid.create(this, ui_strings, settings, "Favorites", paths, this.on_OK, this.grid_escape_handler);
  }

  private unsafe void on_OK(object sender, EventArgs e)
  {
    // An invalid row keeps the dialog open and leaves the favorites untouched.
    if (!PathsGrid.validate(this.grid, this.ui_strings, this.warning_tooltip_display_time_ms))
      return;
    // Only after every row passed: the old paths are destroyed, then one slot is appended per row
    // and a server path built in it.
    Module1.vector_clear(this.favorites, 60, Module1.destroy_server_path);
    foreach (string path in PathsGrid.paths(this.grid))
      Module1.server_path_from_cli((AbsoluteServerPath*) Module1.vector_append_slot(this.favorites, 60), path);
    this.DialogResult = DialogResult.OK;
  }

  private void grid_escape_handler(
    object sender,
    KeyEventArgs e)
  {
    // Escape while a cell is being edited only ends that edit; otherwise it closes the dialog with
    // Cancel.
    if (e.KeyCode != Keys.Escape || this.grid.IsCurrentCellInEditMode)
      return;
    this.DialogResult = DialogResult.Cancel;
  }
}

/// <summary>
/// The favorites and startup dialogs: one column of paths whose rows are dragged to a new place. A
/// cell that is not a full path is warned about and kept from being left or accepted.
/// </summary>
static class PathsGrid
{
  public static unsafe DataGridView create(Form dialog, UIStrings ui_strings, GeneralSettings* settings, string title, List<string> paths, EventHandler on_ok, KeyEventHandler escape_handler)
  {
    DialogHelper helper = new DialogHelper(dialog);
    dialog.Text = Module1.wstring_to_cli(ui_strings.text(title));
    dialog.ClientSize = new Size(480, 300);
    // The client size is set before init_sizable_dialog runs.
    helper.init_sizable_dialog(settings);
    DataGridView grid = new DataGridView();
    grid.Dock = DockStyle.Fill;
    grid.ColumnCount = 1;
    grid.Columns[0].HeaderText = Module1.wstring_to_cli(ui_strings.text("Path"));
    grid.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
    foreach (string path in paths)
      grid.Rows.Add(path);
    uint warning_ms = *Module1.general_value(settings, GeneralValue.warning_tooltip_ms);
    grid.CellValidating += (sender, e) =>
    {
      string text = e.FormattedValue as string;
      // The empty new-row placeholder may stay empty. "C:\data" and "\\server\share" pass; "data"
      // or a blank real row is refused.
      if (!is_full_path(text) && !(grid.Rows[e.RowIndex].IsNewRow && string.IsNullOrEmpty(text)))
      {
        // Cancelling keeps the cell current and in edit until it holds a full path.
        e.Cancel = true;
        warn(grid, ui_strings, warning_ms);
      }
    };
    grid.KeyDown += escape_handler;
    // Not stored: the helper lives on through the grid's event handlers that point to it.
    new GridDragHelper(grid);
    Panel top = new PanelHost();
    top.Dock = DockStyle.Fill;
    top.Controls.Add(grid);
    helper.combine_panels(top, helper.create_bottom_panel(helper.create_ok_button(ui_strings.text("OK"), on_ok), helper.create_cancel_button(ui_strings.text("Cancel"))));
    return grid;
  }

  /// <summary>
  /// Blank text fails; a leading double backslash or any rooted path passes, so "\data" passes too.
  /// </summary>
  private static bool is_full_path(string text) => !string.IsNullOrWhiteSpace(text) && (text.StartsWith("\\\\") || System.IO.Path.IsPathRooted(text));

  private static unsafe void warn(DataGridView grid, UIStrings ui_strings, uint warning_ms) => ToolTipHelper.show_warning_tooltip_for_grid(ui_strings.text("Enter the full path of a folder"), grid, warning_ms);

  /// <summary>False, with the bad cell made current and warned about, when a row is not a full path.</summary>
  public static bool validate(DataGridView grid, UIStrings ui_strings, uint warning_ms)
  {
    // EndEdit fails when the current cell's own check refuses its text, which has already warned.
    if (!grid.EndEdit())
      return false;
    foreach (DataGridViewRow row in grid.Rows)
    {
      // The first bad row stops the check.
      if (!row.IsNewRow && !is_full_path(row.Cells[0].Value as string))
      {
        // Made current before warning, since the warning is placed at the current cell.
        grid.CurrentCell = row.Cells[0];
        warn(grid, ui_strings, warning_ms);
        return false;
      }
    }
    return true;
  }

  public static List<string> paths(DataGridView grid)
  {
    List<string> paths = new List<string>();
    foreach (DataGridViewRow row in grid.Rows)
      if (!row.IsNewRow)
        paths.Add((string) row.Cells[0].Value);
    return paths;
  }
}

partial class GridDragHelper
{
  private DataGridView grid;

  /// <summary>Lets the rows of grid be dragged to a new place.</summary>
  public GridDragHelper(DataGridView grid)
  {
    this.grid = grid;
    grid.AllowDrop = true;
    grid.CellMouseMove += this.mouse_move_handler;
    grid.DragEnter += this.drag_enter_handler;
    grid.DragOver += this.drag_over_handler;
    grid.DragDrop += this.drag_drop_handler;
  }

  /// <summary>The dragged row is taken out and put back at the row it was dropped on.</summary>
  private void drag_drop_handler(object sender, DragEventArgs e)
  {
    if (!this.is_valid_drag_for_target(e))
      return;
    int target = this.target_row(e);
    // Removing and reinserting at the target index moves the row past the target when it was above
    // it: in A B C D, dragging A onto C gives B C A D, and dragging D onto B gives A D B C.
    DataGridViewRow row = this.grid.Rows[((GridDragDrop.GridDragHelperData) e.Data.GetData(typeof (GridDragDrop.GridDragHelperData))).row_index];
    this.grid.Rows.Remove(row);
    this.grid.Rows.Insert(target, row);
    // The moved row's cell becomes current, so it stays selected.
    this.grid.CurrentCell = row.Cells[0];
  }

  private int target_row(DragEventArgs e)
  {
    Point point = this.grid.PointToClient(new Point(e.X, e.Y));
    // RowIndex is -1 when the point is over no row.
    return this.grid.HitTest(point.X, point.Y).RowIndex;
  }

  private void drag_enter_handler(object sender, DragEventArgs e)
  {
    // Enter and over use the same test, so the cursor shows Move only over a valid target row.
    DragDropEffects dragDropEffects = !this.is_valid_drag_for_target(e) ? DragDropEffects.None : DragDropEffects.Move;
    e.Effect = dragDropEffects;
  }

  private void drag_over_handler(object sender, DragEventArgs e)
  {
    DragDropEffects dragDropEffects = !this.is_valid_drag_for_target(e) ? DragDropEffects.None : DragDropEffects.Move;
    e.Effect = dragDropEffects;
  }

  private void mouse_move_handler(object sender, DataGridViewCellMouseEventArgs e)
  {
    // A drag starts on a mouse move with the left button down over a real row, not over headers or
    // the new-row placeholder.
    if (e.Button != MouseButtons.Left || e.RowIndex < 0 || (e.RowIndex >= this.grid.RowCount || this.grid.Rows[e.RowIndex].IsNewRow))
      return;
    // Only the row's index travels in the drag data; drag_drop_handler finds the row again by it.
    this.grid.DoDragDrop(new GridDragDrop.GridDragHelperData(e.RowIndex), DragDropEffects.Move);
  }
}

/// <summary>
/// Binds one favorites-menu item to a native callback, so a click event can reach the native menu
/// with the item's path.
/// </summary>
class FavoritesMenuHandler : IDisposable
{
  private unsafe FavoritesMenu* handler_instance;
  private j.NativeCallback native_callback;
  /// <summary>
  /// An owned copy; the callback must not keep the pointer past Dispose.
  /// </summary>
  private readonly PathHandle parameter;

  /// <summary>Calls native_callback on handler_instance with a copy of parameter, which it owns.</summary>
  public unsafe FavoritesMenuHandler(FavoritesMenu* handler_instance, j.NativeCallback native_callback, AbsoluteServerPath* parameter)
  {
    this.handler_instance = handler_instance;
    this.native_callback = native_callback;
    this.parameter = new PathHandle(Module1.new_server_path_copy(parameter));
  }

  public unsafe void invoke(object sender, EventArgs e)
  {
    this.native_callback(this.handler_instance, this.parameter.op_PointerDereference());
  }

  public void ReleaseNativeResources()
  {
  }

  protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
      ((IDisposable) this.parameter).Dispose();
  }

  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize(this);
  }
}

partial class FileGroupsDialog : Form
{
  private GroupsTreeView groups_tree;
  private Button up;
  private Button down;
  private Button rename;
  private Button new_group;
  private Button delete_group;
  private TreeNode top_groups;
  private TreeNode other_files;
  private TreeNode bottom_groups;
  private UIStrings ui_strings;
  private unsafe PriorityGroups* priority_groups;

  private void on_after_label_edit(object sender, NodeLabelEditEventArgs e)
  {
    // Label editing is turned off after each edit, so only New and Rename can start one.
    this.groups_tree.LabelEdit = false;
  }

  private void on_select(object sender, TreeViewEventArgs e)
  {
    // New works everywhere but on the other-files root.
    this.new_group.Enabled = e.Node != this.other_files;
    if (e.Node.Parent == null)
    {
      // On a root, only New can apply: roots are fixed and cannot be moved, renamed or deleted.
      this.up.Enabled = false;
      this.down.Enabled = false;
      this.rename.Enabled = false;
      this.delete_group.Enabled = false;
    }
    else
    {
      this.rename.Enabled = true;
      this.delete_group.Enabled = true;
      // Up and Down each need a sibling on that side.
      this.up.Enabled = e.Node.PrevNode != null;
      this.down.Enabled = e.Node.NextNode != null;
    }
  }

  private void on_up(object sender, EventArgs e)
  {
    TreeNode selectedNode = this.groups_tree.SelectedNode;
    if (selectedNode == null || selectedNode.PrevNode == null || selectedNode.Parent == null)
      return;
    // For siblings A B C with C selected: the index is 1; removing C leaves A B; inserting at 1
    // gives A C B.
    int index = selectedNode.PrevNode.Index;
    TreeNode parent = selectedNode.Parent;
    selectedNode.Remove();
    parent.Nodes.Insert(index, selectedNode);
    // Reselected, since removing the node took the selection away.
    this.groups_tree.SelectedNode = selectedNode;
  }

  private void on_down(object sender, EventArgs e)
  {
    TreeNode selectedNode = this.groups_tree.SelectedNode;
    if (selectedNode == null || selectedNode.NextNode == null || selectedNode.Parent == null)
      return;
    // For siblings A B C with A selected: the index is 1; removing A leaves B C; inserting at 1
    // gives B A C.
    int index = selectedNode.NextNode.Index;
    TreeNode parent = selectedNode.Parent;
    selectedNode.Remove();
    parent.Nodes.Insert(index, selectedNode);
    this.groups_tree.SelectedNode = selectedNode;
  }

  private void on_new(object sender, EventArgs e)
  {
    TreeNode selectedNode = this.groups_tree.SelectedNode;
    if (selectedNode == null)
      return;
    TreeNode child = new TreeNode("...");
    // Under a root the new node is a group, and under a group it is one of the group's masks. When a
    // mask is selected, the new mask becomes its sibling, so masks stay exactly one level below groups.
    if (selectedNode.Parent != null && selectedNode.Parent.Parent != null)
      selectedNode.Parent.Nodes.Add(child);
    else
      selectedNode.Nodes.Add(child);
    // The new node is selected and its label edit begins, replacing the placeholder text.
    this.groups_tree.SelectedNode = child;
    this.groups_tree.LabelEdit = true;
    this.groups_tree.SelectedNode.BeginEdit();
  }

  private void on_rename(object sender, EventArgs e)
  {
    if (this.groups_tree.SelectedNode == null)
      return;
    this.groups_tree.LabelEdit = true;
    this.groups_tree.SelectedNode.BeginEdit();
  }

  private void on_delete(object sender, EventArgs e)
  {
    if (this.groups_tree.SelectedNode == null)
      return;
    // Removes the node with all its children: a group takes its masks along.
    this.groups_tree.SelectedNode.Remove();
  }
}

class GroupsTreeView : TreeView
{
  public GroupsTreeView()
  {
    // Double buffering here and in the three hosts below cuts flicker on redraw.
    this.DoubleBuffered = true;
  }
}

class TableLayoutHost : TableLayoutPanel
{
  public TableLayoutHost()
  {
    this.DoubleBuffered = true;
  }
}

class PanelHost : Panel
{
  public PanelHost()
  {
    this.DoubleBuffered = true;
  }
}

class FlowPanelHost : FlowLayoutPanel
{
  public FlowPanelHost()
  {
    this.DoubleBuffered = true;
  }
}

class FileParametersDialog : Form
{
  private string parameters;
  private TextBox params_box;

  private void on_OK(object sender, EventArgs e)
  {
    // Read only on OK; after a Cancel get_parameters returns null.
    this.parameters = this.params_box.Text;
    this.DialogResult = DialogResult.OK;
  }

  /// <summary>Asks for the parameters to run the file with: a text box above OK and Cancel.</summary>
  public unsafe FileParametersDialog(UIStrings ui_strings, GeneralSettings* settings, string file_name)
  {
    DialogHelper helper = new DialogHelper(this);
    helper.autoscale();
    this.Text = Module1.wstring_to_cli(ui_strings.text("Run with parameters"));
    this.ClientSize = new Size(400, 100);
    helper.init_sizable_dialog(settings);
    TableLayoutPanel top = new TableLayoutHost();
    top.Dock = DockStyle.Fill;
    top.ColumnCount = 1;
    // The format text is translated, the file name put in, and the result passed through
    // ui_strings.text again.
    top.Controls.Add(helper.create_label(ui_strings.text(String.Format(Module1.wstring_to_cli(ui_strings.text("Parameters for {0}:")), file_name))));
    this.params_box = new TextBox();
    this.params_box.Dock = DockStyle.Fill;
    top.Controls.Add(this.params_box);
    Button ok = helper.create_ok_button(ui_strings.text("OK"), new EventHandler(this.on_OK));
    helper.combine_panels(top, helper.create_bottom_panel(ok, helper.create_cancel_button(ui_strings.text("Cancel"))));
    // The opening size is the smallest, so the dialog can only grow.
    this.MinimumSize = this.Size;
  }

  public string get_parameters() => this.parameters;
}

class GeneralSettingsDialog : Form
{
  private ColorPicker colorPicker;
  private CheckBox useCustomColor;
  private CheckBox useHotkey;
  private CheckBox useNotifyIcon;
  private CheckBox useToolbar;
  private CheckBox hideWhenMinimized;
  private MaskedTextBox hotkey;
  private ComboBox startWindowState;
  private CheckBox use_fading;
  private MaskedTextBox fade_duration_ms;
  private MaskedTextBox files_highlighting_ms;
  private MaskedTextBox warning_tooltip_ms;
  private MaskedTextBox information_tooltip_ms;
  private unsafe GeneralSettings* settings;
  private string duration_suffix;
  private UIStrings ui_strings;
  private DialogHelper helper;

  /// <summary>Edits settings; OK writes the controls back to it.</summary>
  public unsafe GeneralSettingsDialog(GeneralSettings* settings, UIStrings ui_strings)
  {
    this.settings = settings;
    this.ui_strings = ui_strings;
    // Appended to each duration mask and cut off again by duration_text.
    this.duration_suffix = " ms";
    this.helper = new DialogHelper(this);
    this.Text = Module1.wstring_to_cli(ui_strings.text("General settings"));
    this.ClientSize = new Size(440, 330);
    this.helper.init_sizable_dialog(settings);
    TableLayoutPanel table = new TableLayoutHost();
    table.ColumnCount = 2;
    table.AutoSize = true;
    table.Dock = DockStyle.Top;
    this.useCustomColor = this.add_check(table, "Use a custom colour", GeneralFlag.use_custom_color);
    // The picker starts on the stored ARGB value, under its colour name when it has one.
    this.colorPicker = new ColorPicker(GeneralSettingsDialog.named_color(*Module1.general_value(settings, GeneralValue.custom_color)));
    table.Controls.Add(this.colorPicker);
    this.useHotkey = this.add_check(table, "Hotkey: Ctrl+Alt+", GeneralFlag.use_hotkey);
    // One letter, turned to upper case by the mask.
    this.hotkey = new MaskedTextBox(">L");
    // The hotkey is stored as a character code.
    this.hotkey.Text = ((char) *Module1.general_value(settings, GeneralValue.hotkey)).ToString();
    table.Controls.Add(this.hotkey);
    this.useNotifyIcon = this.add_check(table, "Show an icon in the notification area", GeneralFlag.use_notify_icon);
    // Spans both columns, so the row has no second cell.
    table.SetColumnSpan(this.useNotifyIcon, 2);
    this.useToolbar = this.add_check(table, "Show the toolbar", GeneralFlag.use_toolbar);
    table.SetColumnSpan(this.useToolbar, 2);
    this.hideWhenMinimized = this.add_check(table, "Hide when minimized", GeneralFlag.hide_when_minimized);
    table.SetColumnSpan(this.hideWhenMinimized, 2);
    table.Controls.Add(this.helper.create_label(ui_strings.text("Start window state")));
    this.startWindowState = new ComboBox();
    this.startWindowState.DropDownStyle = ComboBoxStyle.DropDownList;
    this.startWindowState.Items.AddRange(new object[] { "Normal", "Maximized", "Minimized" });
    // The stored code is mapped to its index in window_states; an unknown code shows the first
    // state.
    this.startWindowState.SelectedIndex = Math.Max(0, Array.IndexOf(GeneralSettingsDialog.window_states, *Module1.general_value(settings, GeneralValue.start_window_state)));
    table.Controls.Add(this.startWindowState);
    this.use_fading = this.add_check(table, "Fade dialogs in and out", GeneralFlag.use_fading);
    // No label: the box takes the cell next to the fading check.
    this.fade_duration_ms = this.add_duration(table, null, GeneralValue.fade_duration_ms);
    this.files_highlighting_ms = this.add_duration(table, "Highlight changed files for", GeneralValue.files_highlighting_ms);
    this.warning_tooltip_ms = this.add_duration(table, "Show warnings for", GeneralValue.warning_tooltip_ms);
    this.information_tooltip_ms = this.add_duration(table, "Show information for", GeneralValue.information_tooltip_ms);
    this.helper.combine_panels(table, this.helper.create_bottom_panel(this.helper.create_ok_button(ui_strings.text("OK"), this.on_OK), this.helper.create_cancel_button(ui_strings.text("Cancel"))));
  }

  /// <summary>The colour by the name ColorPicker lists, when one has this value.</summary>
  private static Color named_color(uint argb)
  {
    foreach (KnownColor known in Enum.GetValues(typeof (KnownColor)))
    {
      Color color = Color.FromKnownColor(known);
      // The first non-system named colour with the same ARGB wins, e.g. 0xFFFF0000 gives Red; with
      // none, an unnamed colour is built from the value.
      if (!color.IsSystemColor && (uint) color.ToArgb() == argb)
        return color;
    }
    return Color.FromArgb((int) argb);
  }

  /// <summary>The show-window codes of the start window states, in the order of the combo box.</summary>
  private static readonly uint[] window_states = new uint[] { 1U, 3U, 7U };

  private unsafe CheckBox add_check(TableLayoutPanel table, string text, GeneralFlag flag)
  {
    CheckBox check = new CheckBox();
    check.AutoSize = true;
    check.Text = Module1.wstring_to_cli(this.ui_strings.text(text));
    // general_flag returns a pointer to the stored flag; on_OK writes it through the same call.
    check.Checked = *Module1.general_flag(this.settings, flag);
    table.Controls.Add(check);
    return check;
  }

  /// <summary>A box of up to five digits followed by the suffix, after a label unless text is null.</summary>
  private unsafe MaskedTextBox add_duration(TableLayoutPanel table, string text, GeneralValue value)
  {
    if (text != null)
      table.Controls.Add(this.helper.create_label(this.ui_strings.text(text)));
    // Five optional digits, then the literal suffix.
    MaskedTextBox box = new MaskedTextBox("99999" + this.duration_suffix);
    box.Text = (*Module1.general_value(this.settings, value)).ToString();
    table.Controls.Add(box);
    return box;
  }

  /// <summary>A box without a number keeps the dialog open with a warning under it.</summary>
  private unsafe void on_OK(object sender, EventArgs e)
  {
    MaskedTextBox[] boxes = new MaskedTextBox[] { this.fade_duration_ms, this.files_highlighting_ms, this.warning_tooltip_ms, this.information_tooltip_ms };
    GeneralValue[] values = new GeneralValue[] { GeneralValue.fade_duration_ms, GeneralValue.files_highlighting_ms, GeneralValue.warning_tooltip_ms, GeneralValue.information_tooltip_ms };
    uint[] durations = new uint[boxes.Length];
    for (int i = 0; i < boxes.Length; i++)
    {
      // An empty or non-number box focuses that box, warns, and returns before any setting is
      // written.
      if (!uint.TryParse(this.duration_text(boxes[i]), out durations[i]))
      {
        boxes[i].Focus();
        ToolTipHelper.show_warning_tooltip(this.ui_strings.text("Enter a duration in milliseconds"), boxes[i], *Module1.general_value(this.settings, GeneralValue.warning_tooltip_ms));
        return;
      }
    }
    // Durations are written only after all four parsed.
    for (int i = 0; i < boxes.Length; i++)
      *Module1.general_value(this.settings, values[i]) = durations[i];
    CheckBox[] checks = new CheckBox[] { this.useCustomColor, this.useHotkey, this.useNotifyIcon, this.useToolbar, this.hideWhenMinimized, this.use_fading };
    // Check i writes flag (GeneralFlag) i, so this array's order is the order of the flag values.
    for (int i = 0; i < checks.Length; i++)
      *Module1.general_flag(this.settings, (GeneralFlag) i) = checks[i].Checked;
    *Module1.general_value(this.settings, GeneralValue.custom_color) = (uint) this.colorPicker.get_selected_color().ToArgb();
    // The hotkey changes only when the box holds exactly one character.
    if (this.hotkey.Text.Trim().Length == 1)
      *Module1.general_value(this.settings, GeneralValue.hotkey) = this.hotkey.Text.Trim()[0];
    *Module1.general_value(this.settings, GeneralValue.start_window_state) = GeneralSettingsDialog.window_states[this.startWindowState.SelectedIndex];
    this.DialogResult = DialogResult.OK;
  }

  private string duration_text(MaskedTextBox box)
  {
    // Cuts the suffix's length off the end of the box's text.
    int length = box.Text.Length - this.duration_suffix.Length;
    return box.Text.Substring(0, length);
  }
}

class ColorPicker : ComboBox
{
  public ColorPicker(Color defaultColor)
  {
    foreach (System.Reflection.PropertyInfo property in typeof (Color).GetProperties(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
    {
      // Items are the names of Color's public static properties, all but Transparent.
      if (!object.Equals(property.Name, "Transparent"))
        this.Items.Add(property.Name);
    }
    this.Width = 140;
    this.try_set_back_color(defaultColor);
    this.update_text();
    this.SelectedIndexChanged += new EventHandler(this.on_selected_index_changed);
    this.TextUpdate += new EventHandler(this.on_text_updated);
  }

  /// <summary>
  /// The chosen colour is kept as the combo box's background colour, not as an item.
  /// </summary>
  public Color get_selected_color() => (this).BackColor;

  private void on_selected_index_changed(object sender, EventArgs e)
  {
    Color color = Color.FromName((this).Text);
    // A name FromName does not know gives ARGB 0 and leaves the colour as it was.
    if (color.ToArgb() != 0)
      this.try_set_back_color(color);
    // The text is then reset to the name of the colour in effect.
    this.update_text();
  }

  private void on_text_updated(object sender, EventArgs e) => this.update_text();

  private void try_set_back_color(Color newColor)
  {
    try
    {
      (this).BackColor = newColor;
    }
    catch (ArgumentException)
    {
    }
  }

  private void update_text()
  {
    Color color = (this).BackColor;
    (this).Text = color.Name;
  }
}

partial class GridDragHelper
{
  /// <summary>Only a row of this grid, over another of its rows that is not the new-row placeholder.</summary>
  private bool is_valid_drag_for_target(DragEventArgs e)
  {
    GridDragDrop.GridDragHelperData data = e.Data.GetData(typeof (GridDragDrop.GridDragHelperData)) as GridDragDrop.GridDragHelperData;
    int target = this.target_row(e);
    // A valid target is a real row other than the dragged one, and the data must come from this
    // helper's drag.
    return data != null && target >= 0 && target < this.grid.RowCount && !this.grid.Rows[target].IsNewRow && target != data.row_index;
  }
}

/// <summary>
/// The file groups in a tree: the top groups, the other files, the bottom groups; each group holds
/// its file masks. OK writes the tree back into priority_groups (52-byte groups: the name at 0, the
/// masks at 28).
/// </summary>
partial class FileGroupsDialog
{
  public unsafe FileGroupsDialog(UIStrings ui_strings, PriorityGroups* priority_groups, GeneralSettings* settings)
  {
    this.ui_strings = ui_strings;
    this.priority_groups = priority_groups;
    DialogHelper helper = new DialogHelper(this);
    helper.autoscale();
    helper.init_sizable_dialog(settings);
    this.Text = Module1.wstring_to_cli(ui_strings.text("File groups"));
    this.ClientSize = new Size(420, 360);
    this.groups_tree = new GroupsTreeView();
    this.groups_tree.Dock = DockStyle.Fill;
    this.groups_tree.HideSelection = false;
    this.top_groups = this.groups_tree.Nodes.Add(Module1.wstring_to_cli(ui_strings.text("Top groups")));
    this.other_files = this.groups_tree.Nodes.Add(Module1.wstring_to_cli(ui_strings.text("Other files")));
    this.bottom_groups = this.groups_tree.Nodes.Add(Module1.wstring_to_cli(ui_strings.text("Bottom groups")));
    // Top groups are read from byte 32 of priority_groups and bottom groups from byte 56; the
    // other-files root has no groups.
    this.fill(this.top_groups, (byte*)priority_groups + 32);
    this.fill(this.bottom_groups, (byte*)priority_groups + 56);
    // Expanded so every mask shows from the start.
    this.groups_tree.ExpandAll();
    this.groups_tree.AfterSelect += new TreeViewEventHandler(this.on_select);
    this.groups_tree.AfterLabelEdit += new NodeLabelEditEventHandler(this.on_after_label_edit);
    this.up = helper.create_button(ui_strings.text("Up"), this.on_up);
    this.down = helper.create_button(ui_strings.text("Down"), this.on_down);
    this.rename = helper.create_button(ui_strings.text("Rename"), this.on_rename);
    this.new_group = helper.create_button(ui_strings.text("New"), this.on_new);
    this.delete_group = helper.create_button(ui_strings.text("Delete"), this.on_delete);
    TableLayoutPanel table = helper.create_side_buttons_panel(this.groups_tree, new Button[] { this.new_group, this.rename, this.delete_group, this.up, this.down });
    helper.combine_panels(table, helper.create_bottom_panel(helper.create_ok_button(ui_strings.text("OK"), new EventHandler(this.on_OK)), helper.create_cancel_button(ui_strings.text("Cancel"))));
    // The top-groups root starts selected, so on_select enables only New.
    this.groups_tree.SelectedNode = this.top_groups;
  }

  private unsafe void fill(TreeNode root, byte* groups)
  {
    // Each group is 52 bytes: a name string at byte 0 and a vector of 28-byte mask strings at byte
    // 28.
    for (uint i = 0; i < Module1.vector_count(groups, 52); i++)
    {
      byte* group = Module1.vector_at(groups, 52, i);
      TreeNode node = root.Nodes.Add(Module1.wstring_to_cli((std.NativeWideString*)group));
      for (uint m = 0; m < Module1.vector_count(group + 28, 28); m++)
        node.Nodes.Add(Module1.wstring_to_cli((std.NativeWideString*)Module1.vector_at(group + 28, 28, m)));
    }
  }

  private unsafe void on_OK(object sender, EventArgs e)
  {
    // Both vectors are replaced only on OK; Cancel leaves them as they were.
    this.store(this.top_groups, (byte*)this.priority_groups + 32);
    this.store(this.bottom_groups, (byte*)this.priority_groups + 56);
    this.DialogResult = DialogResult.OK;
  }

  /// <summary>The root's groups and their masks replace the group vector's.</summary>
  private unsafe void store(TreeNode root, byte* groups)
  {
    byte* empty = stackalloc byte[24];
    // The vector is first reassigned from the 24-byte stack buffer, then refilled below with one
    // group per child node.
    Module1.AssignGroupVector((std.PriorityGroupVector*)groups, (std.PriorityGroupVector*)empty);
    foreach (TreeNode node in root.Nodes)
    {
      // Each appended slot gets its name from the node text and an initialised mask list filled
      // from the node's children, in tree order.
      byte* group = Module1.vector_append_slot(groups, 52);
      Module1.cli_to_wstring((std.NativeWideString*)group, node.Text);
      Module1.file_list_init((std.FileList*)(group + 28));
      foreach (TreeNode mask in node.Nodes)
        Module1.file_list_append((std.FileList*)(group + 28), mask.Text);
    }
  }
}

