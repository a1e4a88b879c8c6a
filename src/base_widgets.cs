/*
 * Lists one folder's files in a ListView backed by a native directory manager, with small
 * disposable handles that each own one native object and free it with its own destroy call before
 * the delete. BaseFileListView keeps its folder, its own copy of the view parameters and a shared
 * pointer to the settings' view; the manager loads folders and calls back on_directory_loaded and
 * on_directory_changed. browse_to retargets the manager, but the list's own path changes only once
 * that load succeeds, and a failed latest load rolls the manager back. Watching stops whenever the
 * list loses the focus and resumes, when enabled, on focus gain; change notices are gathered by a
 * 300 ms timer into one reload. Close tears the manager down and marks the list destroyed, so late
 * callbacks do nothing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.VisualC;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

/// <summary>
/// Owns one native AbsolutePath. The pointers its operators return stay valid only until Dispose; a
/// second Dispose does nothing.
/// </summary>
class AbsolutePathHandle : IDisposable
{
  private unsafe AbsolutePath* m_ptr;

  private unsafe void ReleaseHandle()
  {
    AbsolutePath* ptr = this.m_ptr;
    if (ptr == null)
      return;
    // Module1.DestroyAbsolutePath runs before the raw delete, and the pointer must not be used after this block.
    Module1.DestroyAbsolutePath(ptr);
    Module1.delete(ptr);
    // Nulling the pointer makes a later Dispose return at once.
    this.m_ptr = null;
  }

  protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
      this.ReleaseHandle();
  }

  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize(this);
  }

  public unsafe AbsolutePathHandle(AbsolutePath* ptr)
  {
    this.m_ptr = ptr;
  }

  [SpecialName]
  public unsafe AbsolutePath* op_MemberSelection()
  {
    return this.m_ptr;
  }

  [SpecialName]
  public unsafe AbsolutePath* op_PointerDereference()
  {
    return this.m_ptr;
  }
}

/// <summary>
/// Owns one native AutoScrollHelper; Dispose frees its handles with FreeAutoScrollHandles, then
/// deletes it, and only once.
/// </summary>
class AutoScrollHelperHandle : IDisposable
{
  private unsafe AutoScrollHelper* m_ptr;

  private unsafe void ReleaseHandle()
  {
    AutoScrollHelper* ptr = this.m_ptr;
    if (ptr == null)
      return;
    Module1.FreeAutoScrollHandles(ptr);
    Module1.delete(ptr);
    // Nulling the pointer makes a later Dispose return at once.
    this.m_ptr = null;
  }

  protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
      this.ReleaseHandle();
  }

  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize(this);
  }

  public unsafe AutoScrollHelperHandle(AutoScrollHelper* ptr)
  {
    this.m_ptr = ptr;
  }

  [SpecialName]
  public unsafe AutoScrollHelper* op_MemberSelection()
  {
    return this.m_ptr;
  }
}

/// <summary>
/// Owns one native PresentationParameters; Dispose runs DestroyViewParameters on it, then deletes
/// it, and only once.
/// </summary>
class PresentationParametersHandle : IDisposable
{
  private unsafe PresentationParameters* m_ptr;

  private unsafe void ReleaseHandle()
  {
    PresentationParameters* ptr = this.m_ptr;
    if (ptr == null)
      return;
    Module1.DestroyViewParameters(ptr);
    Module1.delete(ptr);
    this.m_ptr = null;
  }

  protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
      this.ReleaseHandle();
  }

  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize(this);
  }

  public unsafe PresentationParametersHandle(PresentationParameters* ptr)
  {
    this.m_ptr = ptr;
  }

  [SpecialName]
  public unsafe PresentationParameters* op_PointerDereference()
  {
    return this.m_ptr;
  }

  [SpecialName]
  public unsafe PresentationParameters* op_MemberSelection()
  {
    return this.m_ptr;
  }
}

/// <summary>
/// Owns one native boost.SharedPresentationParameters. It is released with Module1.ReleaseSharedView before the delete.
/// </summary>
class SharedPresentationParametersHandle : IDisposable
{
  /// <summary>
  /// May be null, in which case Dispose does nothing.
  /// </summary>
  private unsafe boost.SharedPresentationParameters* m_ptr;

  private unsafe void ReleaseHandle()
  {
    boost.SharedPresentationParameters* ptr = this.m_ptr;
    if (ptr == null)
      return;
    Module1.ReleaseSharedView(ptr);
    Module1.delete(ptr);
    this.m_ptr = null;
  }

  protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
      this.ReleaseHandle();
  }

  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize(this);
  }

  public unsafe SharedPresentationParametersHandle(boost.SharedPresentationParameters* ptr)
  {
    this.m_ptr = ptr;
  }

  [SpecialName]
  public unsafe boost.SharedPresentationParameters* op_PointerDereference()
  {
    return this.m_ptr;
  }
}

partial class BaseFileListView : FileContextMenuListView
{
  /// <summary>
  /// Created in init_drag_and_drop, which the constructor calls.
  /// </summary>
  private FileDropHelper fileDropHelper;
  /// <summary>
  /// Whether the user wants the folder watched; it is applied on focus gain and on set_monitoring,
  /// and overridden to off on focus loss.
  /// </summary>
  private bool monitoring;
  private bool monitoring_subdirectories;
  private bool @fixed;
  /// <summary>
  /// True from BeforeLabelEdit on; while true, command keys are left to the edit box and a focus
  /// gain does not resume watching.
  /// </summary>
  private bool item_rename_in_progress;
  private string renamed_file;
  /// <summary>
  /// Owned by the list: created in the constructor, deleted and nulled by Close.
  /// </summary>
  private unsafe DirectoryManager* directory_manager;
  private unsafe CustomSettings* custom_settings;
  /// <summary>
  /// The folder the list shows. During browse_to it differs from the manager's directory until the
  /// new folder's load succeeds.
  /// </summary>
  private readonly AbsolutePathHandle path;
  /// <summary>
  /// Set by Close; every callback from the manager and the change timer checks it first and does
  /// nothing once it is set.
  /// </summary>
  private bool object_destroyed;
  private readonly AutoScrollHelperHandle auto_scroll_helper;
  /// <summary>
  /// The list's own copy of the view, changed by set_view_parameters and set_icons_size.
  /// </summary>
  private readonly PresentationParametersHandle presentation_parameters;
  /// <summary>
  /// The shared pointer to the settings' view the list follows; get_view reads through it.
  /// </summary>
  private readonly SharedPresentationParametersHandle presentation_parameters_ref;
  private IBaseFileListViewHost host;
  private UIStrings ui_strings;
  private ControllableContextMenuStrip controllable_background_menu;

  public event ListBrowseEventHandler browse;

  [SpecialName]
  protected void raise_browse(string value0)
  {
    // Copying the delegate first makes the null test and the call see the same set of handlers.
    ListBrowseEventHandler browseEventHandler = this.browse;
    if (browseEventHandler == null)
      return;
    browseEventHandler(value0);
  }

  public unsafe void paste_shortcuts(std.ShortcutFileList* files)
  {
    // Pastes into the list's own folder.
    this.paste_shortcuts(this.path.op_PointerDereference(), files);
  }

  public void waiting_failed(Exception e)
  {
    if (this.object_destroyed)
      return;
    this.host.waiting_failed(e);
  }

  public void waiting_succeeded()
  {
    if (this.object_destroyed)
      return;
    // The host's update refreshes the tab's title from the list's folder.
    this.host.update();
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public bool get_monitoring()
  {
    return this.monitoring;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public bool get_monitoring_subdirectories()
  {
    return this.monitoring_subdirectories;
  }

  /// <summary>
  /// The host refreshes before Module1.SetDirectoryMonitoring applies the new state to the directory manager.
  /// </summary>
  public unsafe void set_monitoring([MarshalAs(UnmanagedType.U1)] bool enable)
  {
    this.monitoring = enable;
    this.host.update();
    // This applies enable whatever the focus; a later focus loss still stops watching.
    Module1.SetDirectoryMonitoring(this.directory_manager, enable);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public bool is_fixed()
  {
    return this.@fixed;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool is_waiting()
  {
    // True while the manager has a worker running, such as a folder load.
    return Module1.HasRunningWorker(this.directory_manager);
  }

  public unsafe SelectedFilesOperations selected_files_operations()
  {
    IBaseFileListViewHost host = this.host;
    // The host serves both as the operation indicator and as the tooltip target; the list is both
    // the file source and the dialogs' parent window. The presenter pointer stays valid only while
    // the directory manager lives.
    return new SelectedFilesOperations(this, Module1.GetPresenter(this.directory_manager), this.ui_strings, host, host, this.custom_settings, this);
  }

  public unsafe void select_all_files()
  {
    Module1.SelectFilesOnly(Module1.GetPresenter(this.directory_manager));
  }

  public unsafe void select_all()
  {
    Module1.SelectAllListItems(Module1.GetPresenter(this.directory_manager));
  }

  [return: MarshalAs(UnmanagedType.U1)]
  protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
  {
    // While a rename runs, returning false leaves every key to the edit box, so the list's
    // shortcuts do not fire.
    return !this.item_rename_in_progress && base.ProcessCmdKey(ref msg, keyData);
  }

  private void double_click_handler(object sender, EventArgs e)
  {
    this.open_selected_items();
  }

  private void key_down_handler(object sender, KeyEventArgs e)
  {
    // The tests below are independent, so one key can match several: Ctrl+Return goes through
    // process_key_with_control, which ignores it, and then opens the selected items.
    if (e.Control && !e.Alt && !e.Shift)
      this.process_key_with_control(e);
    if (e.Modifiers == Keys.None && e.KeyCode == Keys.Back)
      this.browse_to_parent();
    if (e.Modifiers == Keys.None && e.KeyCode == Keys.F2)
      this.rename_focused_item();
    if (!e.Alt && e.Shift && !e.Control && e.KeyCode == Keys.Insert)
      this.selected_files_operations().paste_files_simple();
    // Return opens with no modifier, with Ctrl or with Shift, in any mix of the two, but never
    // with Alt.
    if (e.KeyCode == Keys.Return && !e.Alt && (e.Modifiers == Keys.None || e.Control || e.Shift))
      this.open_selected_items();
    // The host sees every key last, including those handled above.
    this.host.raise_key_down(e);
  }

  private unsafe void drop_feedback_helper(object o, DropFeedbackEventArgs e)
  {
    // Drag coordinates are on the screen; the scrollers want them in the list's client
    // coordinates.
    Point pnt = this.PointToClient(new Point(e.e.X, e.e.Y));
    Module1.UpdateScrollers(this.auto_scroll_helper.op_MemberSelection(), pnt);
  }

  private unsafe void on_got_focus(object sender, EventArgs e)
  {
    // The list's edit box gives the focus back before its edit ends, which resumes watching then.
    if (this.object_destroyed || this.item_rename_in_progress)
      return;
    // Restores the user's choice, which may be off.
    Module1.SetDirectoryMonitoring(this.directory_manager, this.monitoring);
  }

  private unsafe void on_lost_focus(object sender, EventArgs e)
  {
    if (this.object_destroyed)
      return;
    // Watching stops whenever the focus leaves, whatever the user's choice.
    Module1.SetDirectoryMonitoring(this.directory_manager, false);
  }

  /// <summary>The menu a right click on the list's empty area opens; a right click on an item does not.</summary>
  public void set_background_menu(ControllableContextMenuStrip menu)
  {
    this.controllable_background_menu = menu;
    this.ContextMenuStrip = menu;
  }

  private void on_context_menu_opened_via_mouse()
  {
    // Does nothing when no background menu was set.
    this.controllable_background_menu?.block_opening_once();
  }

  public void ReleaseNativeResources()
  {
  }

  /// <summary>
  /// The control goes first, then the shared view, the own view, the scroll helper and the path;
  /// each in a finally, so a throw from one still lets the later ones be freed.
  /// </summary>
  protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      try
      {
        base.Dispose(true);
      }
      finally
      {
        try
        {
          ((IDisposable) this.presentation_parameters_ref).Dispose();
        }
        finally
        {
          try
          {
            ((IDisposable) this.presentation_parameters).Dispose();
          }
          finally
          {
            try
            {
              ((IDisposable) this.auto_scroll_helper).Dispose();
            }
            finally
            {
              ((IDisposable) this.path).Dispose();
            }
          }
        }
      }
    }
    else
      base.Dispose(false);
  }
}

partial class BaseFileListView
{
  /// <summary>
  /// icons_size_index indexes this table: 0 is 16 pixels, 3 is 48.
  /// </summary>
  private static readonly int[] icons_sizes = { 16, 24, 32, 48 };
  private int icons_size_index;
  /// <summary>
  /// A one-shot delay: each change notice restarts it, so the reload runs 300 ms after the last of
  /// a burst.
  /// </summary>
  private readonly Timer changes_timer;
  /// <summary>The file to select once the folder has loaded, or null.</summary>
  private string reveal_after_load;

  public unsafe BaseFileListView(IBaseFileListViewHost host, AbsolutePath* directory, UIStrings ui_strings, CustomSettings* custom_settings)
  {
    this.host = host;
    this.ui_strings = ui_strings;
    this.custom_settings = custom_settings;
    // The list builds its own path from directory; the caller keeps and frees its own.
    this.path = new AbsolutePathHandle(Module1.new_absolute_path(directory));
    this.auto_scroll_helper = new AutoScrollHelperHandle(Module1.new_auto_scroll_helper(this));
    // An 8-byte shared pointer, set by default_view to the settings' default view.
    boost.SharedPresentationParameters* view = (boost.SharedPresentationParameters*)Module1.@new(8);
    Module1.default_view(custom_settings, view);
    PresentationParameters* parameters = (PresentationParameters*)Module1.@new(64);
    // The list's own parameters are a copy of that shared view, made before either handle takes
    // ownership.
    Module1.copy_view(parameters, Module1.shared_view(view));
    this.presentation_parameters = new PresentationParametersHandle(parameters);
    this.presentation_parameters_ref = new SharedPresentationParametersHandle(view);
    // The manager is given the list itself as the target of its callbacks.
    this.directory_manager = Module1.new_directory_manager(this, directory, custom_settings);
    // The priority groups and the picture settings are read from custom_settings at these byte
    // offsets.
    Module1.SetPriorityGroups(this.directory_manager, (PriorityGroups*)((byte*)custom_settings + 84));
    Module1.SetPicturesInfo(this.directory_manager, (PicturesToIconInfo*)((byte*)custom_settings + 164));
    Module1.SetHighlightDuration(this.directory_manager, *Module1.general_value((GeneralSettings*)custom_settings, GeneralValue.files_highlighting_ms));
    this.changes_timer = new Timer();
    // For example, notices at 0, 100 and 250 ms give a single reload at 550 ms.
    this.changes_timer.Interval = 300;
    this.changes_timer.Tick += new EventHandler(this.on_changes_timer);
    // Builds the columns and the image list and hands the presenter the view before any load fills
    // the list.
    this.apply_view();
    this.DoubleClick += new EventHandler(this.double_click_handler);
    this.KeyDown += new KeyEventHandler(this.key_down_handler);
    this.GotFocus += new EventHandler(this.on_got_focus);
    this.LostFocus += new EventHandler(this.on_lost_focus);
    // A context menu opened by mouse blocks the background menu once.
    this.ContextMenuOpenedViaMouse += new EventHandler((o, e) => this.on_context_menu_opened_via_mouse());
    this.BeforeLabelEdit += new LabelEditEventHandler((o, e) => this.item_rename_in_progress = true);
    this.AfterLabelEdit += new LabelEditEventHandler(this.on_after_label_edit);
    this.init_drag_and_drop();
    // The contents can reach the list only once it has a window.
    if (this.IsHandleCreated)
      Module1.load_directory(this.directory_manager);
    else
      this.HandleCreated += new EventHandler(this.on_first_handle_created);
  }

  private unsafe void on_first_handle_created(object sender, EventArgs e)
  {
    // Removing the handler makes a recreated window not load the folder again.
    this.HandleCreated -= new EventHandler(this.on_first_handle_created);
    Module1.load_directory(this.directory_manager);
  }

  /// <summary>The list shows by this view (a shared pointer to one of the settings' views) from now on.</summary>
  public unsafe void set_view(boost.SharedPresentationParameters* view)
  {
    // The shared pointer now refers to view; the list's own parameters then become a copy of what
    // it points to.
    Module1.AssignElementHandle((boost.ElementHandle*)this.presentation_parameters_ref.op_PointerDereference(), (boost.ElementHandle*)view);
    this.set_view_parameters(Module1.shared_view(view));
  }

  /// <summary>The list's own parameters become a copy of these.</summary>
  public unsafe void set_view_parameters(PresentationParameters* parameters)
  {
    PresentationParameters* own = this.presentation_parameters.op_MemberSelection();
    // Destroying own before copying it onto itself would copy already destroyed data.
    if (own == parameters)
      return;
    // The old parameters are destroyed and the copy is built in the same memory.
    Module1.DestroyViewParameters(own);
    Module1.copy_view(own, parameters);
    this.apply_view();
  }

  public unsafe PresentationParameters* get_view_parameters()
  {
    return this.presentation_parameters.op_MemberSelection();
  }

  /// <summary>Constructs a detached list's parameters from the list: its folder and its view.</summary>
  public unsafe void get_detached_params(DetachedFileListListParams* parameters)
  {
    // The 204-byte layout: the folder at byte 0, a copy of the own view at 56, a copy of the
    // shared view pointer at 120, and bytes 128 to 203 set to zero.
    Module1.ConstructAbsolutePath((AbsolutePath*)parameters, this.path.op_MemberSelection());
    Module1.copy_view((PresentationParameters*)((byte*)parameters + 56), this.presentation_parameters.op_MemberSelection());
    Module1.ConstructElementHandle((boost.ElementHandle*)((byte*)parameters + 120), (boost.ElementHandle*)this.presentation_parameters_ref.op_PointerDereference());
    for (int i = 128; i < 204; i++)
      *((byte*)parameters + i) = 0;
  }

  /// <summary>The view in the settings the list follows.</summary>
  public unsafe PresentationParameters* get_view()
  {
    // Unlike get_view_parameters, which returns the list's own copy, this reads the settings' view
    // through the shared pointer.
    return Module1.shared_view(this.presentation_parameters_ref.op_PointerDereference());
  }

  /// <summary>Columns, icon size and the contents' order as the list's parameters say.</summary>
  private unsafe void apply_view()
  {
    PresentationParameters* view = this.presentation_parameters.op_MemberSelection();
    // BeginUpdate and EndUpdate keep the list from redrawing between removing and adding the
    // columns.
    this.BeginUpdate();
    this.Columns.Clear();
    // The name column comes first in every view, 240 pixels wide, whatever the view's column ids.
    this.Columns.Add(Module1.column_titles[Module1.column_name], 240);
    foreach (int column in Module1.view_column_ids(view))
    {
      bool number = column == Module1.column_size || column == Module1.column_on_disk;
      // Size and on-disk columns are 90 pixels and right-aligned, attributes 70, every other
      // column 120; all but the numbers align left.
      this.Columns.Add(Module1.column_titles[column], number ? 90 : column == Module1.column_attributes ? 70 : 120, number ? HorizontalAlignment.Right : HorizontalAlignment.Left);
    }
    this.EndUpdate();
    // A size not in the table falls back to index 0: a view with 32 gets index 2, one with 20 gets
    // 0, and set_icons_size then writes 16 back into the view.
    int index = Array.IndexOf(icons_sizes, *Module1.view_icons_size(view));
    this.set_icons_size(index < 0 ? 0 : index);
    // The presenter shows the list by the list's own parameters.
    Module1.set_presenter_view(this.directory_manager, view);
  }

  /// <summary>The folder the list shows.</summary>
  public unsafe string get_path()
  {
    return Module1.absolute_path_to_cli(this.path.op_MemberSelection());
  }

  /// <summary>
  /// Shows another folder: the list reloads, and once the folder is read it is the list's and the
  /// browse event tells the host. Watching, when on, follows the list to the new folder.
  /// </summary>
  public unsafe void browse_to(string directory)
  {
    // A temporary path, freed even when set_directory throws; the manager's directory is read back
    // later through GetDirectory.
    AbsolutePath* new_path = Module1.new_absolute_path(directory);
    try
    {
      Module1.set_directory(this.directory_manager, new_path);
    }
    finally
    {
      Module1.DestroyAbsolutePath(new_path);
      Module1.delete(new_path);
    }
    // Watching stops on the old folder before the new one is loaded or watched.
    Module1.SetDirectoryMonitoring(this.directory_manager, false);
    // Watching, when it starts, reads the folder.
    if (this.monitoring && this.ContainsFocus)
      Module1.SetDirectoryMonitoring(this.directory_manager, true);
    else
      Module1.load_directory(this.directory_manager);
  }

  /// <summary>
  /// The loaded contents arrive here, on the list's thread. A folder that cannot be read leaves
  /// the list on its own folder.
  /// </summary>
  public unsafe void on_directory_loaded(IntPtr contents, int load, Exception error)
  {
    // The list was closed; the contents are not taken.
    if (this.object_destroyed)
      return;
    // The load was of another folder than the list's: browse_to's.
    bool other_folder = this.get_path() != Module1.absolute_path_to_cli(Module1.GetDirectory(this.directory_manager));
    if (error != null)
    {
      // Only the latest load rolls back: the manager returns to the list's own folder. A failure
      // of an older load is only reported.
      if (Module1.is_latest_load(this.directory_manager, load) && other_folder)
      {
        Module1.set_directory(this.directory_manager, this.path.op_MemberSelection());
        // Watching, which could not start on the folder that failed, goes back to the list's own.
        Module1.SetDirectoryMonitoring(this.directory_manager, this.monitoring && this.ContainsFocus);
      }
      // Every failure reaches the host, rolled back or not.
      this.waiting_failed(error);
      return;
    }
    // A reload of the list's own folder, as watching makes, keeps its files selected and focused.
    System.Collections.Generic.HashSet<string> selected = new System.Collections.Generic.HashSet<string>();
    foreach (ListViewItem item in this.SelectedItems)
      selected.Add(item.Text);
    string focused = this.FocusedItem?.Text;
    // When take_contents returns false, nothing below runs and the host is not told of any
    // success.
    if (Module1.take_contents(this.directory_manager, (std.FileInfoVector*)contents, load))
    {
      if (other_folder)
      {
        // The list's path is destroyed and rebuilt in place as a copy of the manager's new
        // directory, then the host hears of the new folder.
        Module1.DestroyAbsolutePath(this.path.op_MemberSelection());
        Module1.ConstructAbsolutePath(this.path.op_MemberSelection(), Module1.GetDirectory(this.directory_manager));
        this.raise_browse(this.get_path());
      }
      else
        foreach (ListViewItem item in this.Items)
        {
          // Items whose text was selected before the reload are selected again; the focused one,
          // if any, regains focus.
          item.Selected = selected.Contains(item.Text);
          item.Focused = item.Text == focused;
        }
      if (this.reveal_after_load != null)
      {
        AbsolutePath* file = Module1.new_absolute_path(this.reveal_after_load);
        // Cleared before RevealFile, so a throw there does not reveal it again on a later load.
        this.reveal_after_load = null;
        Module1.RevealFile(this.directory_manager, file);
        Module1.DestroyAbsolutePath(file);
        Module1.delete(file);
      }
      this.waiting_succeeded();
    }
  }

  /// <summary>A change in the watched folder; changes are gathered and the list reloads once.</summary>
  public void on_directory_changed(string name)
  {
    if (this.object_destroyed)
      return;
    try
    {
      // The notice may come from another thread, so the work is posted to the list's thread, where
      // the timer is restarted.
      this.BeginInvoke((MethodInvoker)(() => { this.on_file_changed(name); this.changes_timer.Stop(); this.changes_timer.Start(); }));
    }
    catch (InvalidOperationException)
    {
    }
  }

  private unsafe void on_changes_timer(object sender, EventArgs e)
  {
    // Stopping first makes the timer fire once per burst of notices.
    this.changes_timer.Stop();
    if (!this.object_destroyed)
      Module1.load_directory(this.directory_manager);
  }

  public unsafe void Close()
  {
    // Close runs once; a later call returns at once.
    if (this.object_destroyed)
      return;
    // Set before the teardown, so callbacks arriving during or after it return early.
    this.object_destroyed = true;
    this.changes_timer.Stop();
    this.changes_timer.Dispose();
    Module1.delete_directory_manager(this.directory_manager);
    // Nulled so nothing below reaches the deleted manager.
    this.directory_manager = null;
    this.Dispose();
  }

  /// <summary>The parent folder opens with the folder left behind selected.</summary>
  public unsafe void browse_to_parent()
  {
    string child = this.get_path();
    System.IO.DirectoryInfo parent = System.IO.Directory.GetParent(child);
    // A root folder has no parent, so Backspace there does nothing.
    if (parent == null)
      return;
    // For example, from C:\a\b the list browses to C:\a and, once loaded, reveals C:\a\b.
    this.reveal_after_load = child;
    this.browse_to(parent.FullName);
  }

  /// <summary>A folder among the selected items is browsed to; files are run.</summary>
  public unsafe void open_selected_items()
  {
    ListViewItem item = this.FocusedItem;
    // The focused item counts only when it is also selected; otherwise the first selected item is
    // used, and with no selection nothing opens.
    if (item == null || !item.Selected)
    {
      if (this.SelectedItems.Count == 0)
        return;
      item = this.SelectedItems[0];
    }
    // Each item's Tag holds its entry index in the manager as a boxed uint.
    uint index = (uint)item.Tag;
    if (Module1.entry_is_directory(this.directory_manager, index))
      this.browse_to(Module1.entry_path(this.directory_manager, index));
    else
      this.selected_files_operations().Run();
  }

  private void process_key_with_control(KeyEventArgs e)
  {
    if (e.KeyCode == Keys.A)
    {
      this.select_all();
      e.Handled = true;
    }
    else if (e.KeyCode == Keys.C || e.KeyCode == Keys.X)
    {
      // Ctrl+X passes true to copy_to_clipboard, Ctrl+C false.
      this.copy_to_clipboard(e.KeyCode == Keys.X);
      e.Handled = true;
    }
  }

  public void refresh_tab()
  {
    unsafe
    {
      Module1.load_directory(this.directory_manager);
    }
  }

  private unsafe void set_icons_size(int index)
  {
    // The size is written into the list's own view, so it is kept with the view's other
    // parameters.
    this.icons_size_index = index;
    int size = icons_sizes[index];
    *Module1.view_icons_size(this.presentation_parameters.op_MemberSelection()) = size;
    // A new image list replaces the old one, so any pictures added to the old one are lost;
    // change_icons_size re-presents the list to add them again.
    ImageList images = new ImageList();
    images.ColorDepth = ColorDepth.Depth32Bit;
    images.ImageSize = new Size(size, size);
    // Shell icons are a host this machine lacks: every item gets a blank placeholder.
    images.Images.Add(new Bitmap(size, size));
    ImageList old = this.SmallImageList;
    this.SmallImageList = images;
    this.LargeImageList = images;
    // The old list is disposed only after the list no longer uses it.
    old?.Dispose();
  }

  /// <summary>
  /// Drops the pictures shown as icons, keeping the blank placeholder at 0, before the list is
  /// filled again.
  /// </summary>
  public void reset_icons()
  {
    // Removes from the end, down to the one image at index 0.
    while (this.SmallImageList.Images.Count > 1)
      this.SmallImageList.Images.RemoveAt(this.SmallImageList.Images.Count - 1);
  }

  /// <summary>The picture, drawn at most at size and centred, becomes an icon; its index is returned.</summary>
  public int add_icon(Image picture, int size)
  {
    int box = this.SmallImageList.ImageSize.Width;
    // The picture fits inside both size and the icon box. With a 32-pixel box, size 48 and a 100
    // by 50 picture: largest is 32, scale is 0.32, and it is drawn 32 by 16 at (0, 8).
    int largest = Math.Min(size, box);
    double scale = Math.Min((double)largest / picture.Width, (double)largest / picture.Height);
    // Max keeps a very thin picture at least 1 pixel wide and high.
    int width = Math.Max(1, (int)(picture.Width * scale)), height = Math.Max(1, (int)(picture.Height * scale));
    Bitmap icon = new Bitmap(box, box);
    using (Graphics g = Graphics.FromImage(icon))
      g.DrawImage(picture, (box - width) / 2, (box - height) / 2, width, height);
    this.SmallImageList.Images.Add(icon);
    // Images are appended, so the new icon's index is the last one.
    return this.SmallImageList.Images.Count - 1;
  }

  /// <summary>
  /// The icons of the new size replace the old ones, so the list is shown again: pictures shown as
  /// icons are drawn anew at the new size.
  /// </summary>
  private unsafe void change_icons_size(int index)
  {
    this.set_icons_size(index);
    // The presenter shows the list again, which adds the pictures to the new image list.
    Module1.present(Module1.GetPresenter(this.directory_manager));
  }

  public void increase_icons_size()
  {
    // Stops at the last size, 48.
    if (this.icons_size_index + 1 < icons_sizes.Length)
      this.change_icons_size(this.icons_size_index + 1);
  }

  public void decrease_icons_size()
  {
    // Stops at the first size, 16.
    if (this.icons_size_index > 0)
      this.change_icons_size(this.icons_size_index - 1);
  }

  public int get_icons_size()
  {
    return icons_sizes[this.icons_size_index];
  }

  public unsafe void set_monitoring_subdirectories([MarshalAs(UnmanagedType.U1)] bool enable)
  {
    this.monitoring_subdirectories = enable;
    // The watcher is reconfigured only when the 32-bit word at byte 8 of the manager is non-zero;
    // otherwise only the flag is stored.
    if (*(int*)((byte*)this.directory_manager + 8) != 0)
      Module1.ConfigureWatcher(this.directory_manager, enable);
  }
}
