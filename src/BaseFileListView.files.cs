using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// The list's work on files: the changed files' highlight, the selected files for the clipboard,
/// and files dragged out of the list or dropped on it.
/// </summary>
partial class BaseFileListView
{
  private unsafe void on_file_changed(string name)
  {
    if (!this.object_destroyed)
      Module1.highlight_file(Module1.GetPresenter(this.directory_manager), name);
  }

  /// <summary>The paths of the selected items.</summary>
  public unsafe string[] get_selected_paths()
  {
    return this.SelectedItems.Cast<ListViewItem>().Select(item => Module1.entry_path(this.directory_manager, (uint)item.Tag)).ToArray();
  }

  /// <summary>The focused item's path when it is selected, else the first selected item's, or null.</summary>
  public unsafe string get_focused_path()
  {
    ListViewItem item = this.FocusedItem;
    if (item == null || !item.Selected)
      item = this.SelectedItems.Count == 0 ? null : this.SelectedItems[0];
    return item == null ? null : Module1.entry_path(this.directory_manager, (uint)item.Tag);
  }

  /// <summary>Reads the folder again and selects the file once it is listed.</summary>
  public void refresh_and_reveal(string file)
  {
    this.reveal_after_load = file;
    this.refresh_tab();
  }

  /// <summary>Selects the file once the folder shown has loaded.</summary>
  public void reveal_when_loaded(string file)
  {
    this.reveal_after_load = file;
  }

  /// <summary>Puts the selected files on the clipboard, to be copied or moved where they are pasted.</summary>
  public void copy_to_clipboard(bool move)
  {
    string[] files = this.get_selected_paths();
    if (files.Length != 0)
      Clipboard.SetDataObject(Module1.file_drop_data(files, move), true);
  }

  /// <summary>
  /// Makes a shortcut in the directory to each file, named after it with the link's extension, and
  /// shows the directory again.
  /// </summary>
  public unsafe void paste_shortcuts(AbsolutePath* directory, std.ShortcutFileList* files)
  {
    string folder = Module1.absolute_path_to_cli(directory);
    int count = (*(int*)((byte*)files + 16) - *(int*)((byte*)files + 12)) / 56;
    try
    {
      for (uint i = 0; i < count; i++)
      {
        string target = Module1.absolute_path_to_cli(Module1.GetItemAt(files, i));
        ShellLink link = new ShellLink();
        link.SetPath(target);
        link.Save(System.IO.Path.Combine(folder, System.IO.Path.GetFileName(target) + ".lnk"));
      }
    }
    catch (System.ComponentModel.Win32Exception e)
    {
      this.show_error(e);
    }
    this.refresh_tab();
  }

  /// <summary>Label editing is switched on only here, so a file is renamed only through this command.</summary>
  private unsafe void rename_focused_item()
  {
    if (this.FocusedItem == null)
      return;
    this.renamed_file = Module1.entry_path(this.directory_manager, (uint)this.FocusedItem.Tag);
    this.LabelEdit = true;
    this.FocusedItem.BeginEdit();
  }

  /// <summary>
  /// The edited name renames the file or folder whose edit box was opened, whatever the list has
  /// loaded since, and the list shows it again with the file selected. Escape or the same name
  /// changes nothing; an empty name, one with a '/' or one already there is refused with a warning
  /// and the item keeps its name.
  /// </summary>
  private unsafe void on_after_label_edit(object sender, LabelEditEventArgs e)
  {
    this.item_rename_in_progress = false;
    this.LabelEdit = false;
    Module1.SetDirectoryMonitoring(this.directory_manager, this.monitoring && this.ContainsFocus);
    string source = this.renamed_file;
    if (e.Label == null || e.Label == System.IO.Path.GetFileName(source))
      return;
    string target = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(source), e.Label);
    if (e.Label.Length == 0 || e.Label.Contains('/') || System.IO.File.Exists(target) || System.IO.Directory.Exists(target))
    {
      e.CancelEdit = true;
      this.host.show_warning_tooltip(this.ui_strings.text("The name cannot be used"), this.ui_strings.text("Type a name that is not empty, has no '/' and is not taken in the folder"));
      return;
    }
    try
    {
      if (System.IO.Directory.Exists(source))
        System.IO.Directory.Move(source, target);
      else
        System.IO.File.Move(source, target);
    }
    catch (Exception error) when (error is System.IO.IOException || error is UnauthorizedAccessException)
    {
      e.CancelEdit = true;
      this.show_error(error);
      return;
    }
    this.refresh_and_reveal(target);
  }

  public unsafe void show_error(Exception e)
  {
    this.host.show_warning_tooltip(this.ui_strings.text("The operation failed"), this.ui_strings.text(e.Message));
  }

  private void init_drag_and_drop()
  {
    this.fileDropHelper = new FileDropHelper(this, this.drop_directory);
    this.fileDropHelper.drop_feedback += new DropFeedbackEventHandler(this.drop_feedback_helper);
    this.fileDropHelper.dropped += new EventHandler((o, e) => this.refresh_tab());
    this.fileDropHelper.failed += new Action<Exception>(this.show_error);
    this.ItemDrag += new ItemDragEventHandler(this.on_item_drag);
    // A drag that went on to another tab leaves Mono's rows over the column header once the list
    // shows again: the header goes back on top.
    this.VisibleChanged += (o, e) =>
    {
      Control header = (Control)typeof(ListView).GetField("header_control", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(this);
      typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("SetZOrder", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, new object[] { header.Handle, IntPtr.Zero, true, false });
    };
  }

  /// <summary>A drop on a folder's item goes into that folder, anywhere else into the list's folder.</summary>
  private unsafe string drop_directory(Point screen_point)
  {
    Point point = this.PointToClient(screen_point);
    ListViewItem item = this.GetItemAt(point.X, point.Y);
    if (item != null && !item.Selected && Module1.entry_is_directory(this.directory_manager, (uint)item.Tag))
      return Module1.entry_path(this.directory_manager, (uint)item.Tag);
    return this.get_path();
  }

  /// <summary>The selected files are dragged; once they have moved, the list shows its folder again.</summary>
  private void on_item_drag(object sender, ItemDragEventArgs e)
  {
    string[] files = this.get_selected_paths();
    if (files.Length == 0)
      return;
    DragDropEffects effect = this.DoDragDrop(new DataObject(DataFormats.FileDrop, files), DragDropEffects.Copy | DragDropEffects.Move);
    // Mono's drag keeps the button's release from the list's rows, which would go on holding the
    // dragged row as pressed, past the refresh: they let go of it here.
    object rows = typeof(ListView).GetField("item_control", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(this);
    rows.GetType().GetMethod("ResetMouseState", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(rows, null);
    if (effect == DragDropEffects.Move && !this.object_destroyed)
      this.refresh_tab();
  }
}
