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
  private uint warning_tooltip_display_time_ms;

  private void grid_escape_handler(
    object sender,
    KeyEventArgs e)
  {
    // While a cell is being edited, Escape is left to cancel the edit instead of closing the
    // dialog.
    if (e.KeyCode != Keys.Escape || this.grid.IsCurrentCellInEditMode)
      return;
    this.DialogResult = DialogResult.Cancel;
  }
}

partial class GridDragHelper
{
  private DataGridView grid;

  private void drag_enter_handler(object sender, DragEventArgs e)
  {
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
    // Drag starts only from an existing data row. Headers (index below 0) and the new-row
    // placeholder are excluded.
    if (e.Button != MouseButtons.Left || e.RowIndex < 0 || (e.RowIndex >= this.grid.RowCount || this.grid.Rows[e.RowIndex].IsNewRow))
      return;
    this.grid.DoDragDrop((object) new ai.GridDragHelperData(e.RowIndex), DragDropEffects.Move);
  }
}

class FavoritesMenuHandler : IDisposable
{
  private unsafe FavoritesMenu* handler_instance;
  private j.NativeCallback native_callback;
  private readonly PathHandle parameter;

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

class FileGroupsDialog : Form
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

  /// <summary>
  /// Label editing is enabled only for one explicit rename or new action and is switched off again
  /// after each edit.
  /// </summary>
  private void on_after_label_edit(object sender, NodeLabelEditEventArgs e)
  {
    this.groups_tree.LabelEdit = false;
  }

  private void on_select(object sender, TreeViewEventArgs e)
  {
    // A new group can be added anywhere except under other_files.
    int num1 = (object) e.Node == (object) this.other_files ? 0 : 1;
    this.new_group.Enabled = num1 != 0;
    // Root nodes are fixed sections, so they cannot be moved, renamed or deleted.
    if (e.Node.Parent == null)
    {
      this.up.Enabled = false;
      this.down.Enabled = false;
      this.rename.Enabled = false;
      this.delete_group.Enabled = false;
    }
    else
    {
      this.rename.Enabled = true;
      this.delete_group.Enabled = true;
      int num2 = e.Node.PrevNode == null ? 0 : 1;
      this.up.Enabled = num2 != 0;
      int num3 = e.Node.NextNode == null ? 0 : 1;
      this.down.Enabled = num3 != 0;
    }
  }

  private void on_up(object sender, EventArgs e)
  {
    TreeNode selectedNode = this.groups_tree.SelectedNode;
    if (selectedNode == null || selectedNode.PrevNode == null || selectedNode.Parent == null)
      return;
    // The node is removed and then reinserted at its previous sibling's old index, which moves it
    // up by one. Selection is restored afterwards because Remove clears it.
    int index = selectedNode.PrevNode.Index;
    TreeNode parent = selectedNode.Parent;
    selectedNode.Remove();
    parent.Nodes.Insert(index, selectedNode);
    this.groups_tree.SelectedNode = selectedNode;
  }

  private void on_down(object sender, EventArgs e)
  {
    TreeNode selectedNode = this.groups_tree.SelectedNode;
    if (selectedNode == null || selectedNode.NextNode == null || selectedNode.Parent == null)
      return;
    // After the removal, the former next sibling shifts into this node's slot. Inserting at that
    // sibling's old index therefore places the node just after it.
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
    // When a group is selected, the new node becomes its sibling. When a root is selected, it
    // becomes a child, so groups stay exactly one level deep.
    if (selectedNode.Parent != null && selectedNode.Parent.Parent != null)
      selectedNode.Parent.Nodes.Add(child);
    else
      selectedNode.Nodes.Add(child);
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
    this.groups_tree.SelectedNode.Remove();
  }
}

class GroupsTreeView : TreeView
{
  public GroupsTreeView()
  {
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
    this.parameters = this.params_box.Text;
    this.DialogResult = DialogResult.OK;
  }

  /// <summary>Asks for the parameters to run the file with: a text box above OK and Cancel.</summary>
  public unsafe FileParametersDialog(UIStrings ui_strings, string file_name)
  {
    DialogHelper helper = new DialogHelper(this);
    helper.autoscale();
    this.Text = Module1.wstring_to_cli(ui_strings.text("Run with parameters"));
    this.FormBorderStyle = FormBorderStyle.Sizable;
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.ShowInTaskbar = false;
    this.StartPosition = FormStartPosition.CenterParent;
    this.ClientSize = new Size(400, 100);
    TableLayoutPanel top = new TableLayoutHost();
    top.Dock = DockStyle.Fill;
    top.ColumnCount = 1;
    top.Controls.Add(helper.create_label(ui_strings.text(String.Format(Module1.wstring_to_cli(ui_strings.text("Parameters for {0}:")), file_name))));
    this.params_box = new TextBox();
    this.params_box.Dock = DockStyle.Fill;
    top.Controls.Add(this.params_box);
    Button ok = helper.create_ok_button(ui_strings.text("OK"), new EventHandler(this.on_OK));
    helper.combine_panels(top, helper.create_bottom_panel(ok, helper.create_cancel_button(ui_strings.text("Cancel"))));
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

  private string duration_text(MaskedTextBox box)
  {
    // Strips the fixed suffix. For example, "250 ms" with the suffix " ms" gives "250". Text
    // shorter than the suffix would throw.
    int length = box.Text.Length - this.duration_suffix.Length;
    return box.Text.Substring(0, length);
  }
}

class ColorPicker : ComboBox
{
  public ColorPicker(Color defaultColor)
  {
    // Lists every named static Color except Transparent, presumably because BackColor rejects it.
    foreach (System.Reflection.PropertyInfo property in typeof (Color).GetProperties(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
    {
      if (!object.Equals((object) property.Name, (object) "Transparent"))
        this.Items.Add((object) property.Name);
    }
    this.Width = 140;
    this.try_set_back_color(defaultColor);
    this.update_text();
    this.SelectedIndexChanged += new EventHandler(this.on_selected_index_changed);
    this.TextUpdate += new EventHandler(this.on_text_updated);
  }

  public Color get_selected_color() => ((Control) this).BackColor;

  private void on_selected_index_changed(object sender, EventArgs e)
  {
    Color color = Color.FromName(((Control) this).Text);
    // Color.FromName returns an all-zero ARGB value for unknown names, so those are ignored and
    // the current color is kept.
    if (color.ToArgb() != 0)
      this.try_set_back_color(color);
    this.update_text();
  }

  private void on_text_updated(object sender, EventArgs e) => this.update_text();

  /// <summary>
  /// Some colors are not valid as BackColor and throw ArgumentException. In that case the previous
  /// color is kept.
  /// </summary>
  private void try_set_back_color(Color newColor)
  {
    try
    {
      ((Control) this).BackColor = newColor;
    }
    catch (ArgumentException)
    {
    }
  }

  /// <summary>
  /// Always resets the text to the actual color name, so typing cannot leave text that does not
  /// match BackColor.
  /// </summary>
  private void update_text()
  {
    Color color = ((Control) this).BackColor;
    ((Control) this).Text = color.Name;
  }
}

partial class GridDragHelper
{
  private bool is_valid_drag_for_target(DragEventArgs e)
  {
    throw new NotImplementedException();
  }
}
