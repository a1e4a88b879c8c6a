/*
 * Gives native structs their copy and destroy hooks and runs file operations on a list's
 * selection. The detached-list parameters and the smart pointer pass their copy and destroy
 * through to Module1 calls. SelectedFilesOperations holds the list, the settings and the host
 * interfaces, runs the list's focused file, optionally in a console and with parameters typed in a
 * dialog, and pastes clipboard files into the list's folder, then reloads it. Errors the
 * operations catch become a warning tooltip or the list's error display rather than exceptions.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualC;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

/// <summary>
/// 204 bytes, the size get_detached_params fills.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 204)]
[MiscellaneousBits(65)]
[UnsafeValueType]
[DebugInfoInPDB]
[NativeCppClass]
internal struct DetachedFileListListParams
{
  [SpecialName]
  public static unsafe void CopyAssign(DetachedFileListListParams* obj0, DetachedFileListListParams* thisRef)
  {
    Module1.AssignDetachedParams(obj0, thisRef);
  }

  [SpecialName]
  public static unsafe void Destroy(DetachedFileListListParams* thisRef)
  {
    Module1.DestroyDetachedParams(thisRef);
  }
}

namespace boost
{
  [StructLayout(LayoutKind.Sequential, Size = 8)]
  [MiscellaneousBits(64)]
  [DebugInfoInPDB]
  [NativeCppClass]
  internal struct SmartPointerStruct
  {
    [SpecialName]
    public static unsafe void Destroy(SmartPointerStruct* thisRef)
    {
      Module1.ReleaseSmartPointer(thisRef);
    }
  }
}

namespace std
{
  [DebugInfoInPDB]
  [MiscellaneousBits(64)]
  [NativeCppClass]
  internal struct SharedPointerStruct
  {
    [SpecialName]
    public static unsafe void CopyAssign(SharedPointerStruct* obj0, SharedPointerStruct* thisRef)
    {
    }
  }
}

partial class SelectedFilesOperations
{
  private BaseFileListView list;
  private UIStrings ui_strings;
  private IIndicateOperation indicate_operation;
  /// <summary>
  /// Borrowed from the list's directory manager; it stays valid only while the manager lives.
  /// </summary>
  private unsafe DirectoryPresenter* directory_presenter;
  private IShowToolTip show_tooltip;
  private unsafe CustomSettings* custom_settings;
  private IWin32Window parent_window;

  public unsafe SelectedFilesOperations(BaseFileListView list, DirectoryPresenter* directory_presenter, UIStrings ui_strings, IIndicateOperation indicate_operation, IShowToolTip show_tooltip, CustomSettings* custom_settings, IWin32Window parent_window)
  {
    this.list = list;
    this.ui_strings = ui_strings;
    this.indicate_operation = indicate_operation;
    this.directory_presenter = directory_presenter;
    this.show_tooltip = show_tooltip;
    this.custom_settings = custom_settings;
    this.parent_window = parent_window;
  }

  public void Run()
  {
    // The four public entry points differ only in the two flags: Run has neither,
    // run_in_console_with_parameters has both.
    this.run_focused_file(false, false);
  }

  public void run_with_parameters()
  {
    this.run_focused_file(false, true);
  }

  public void run_in_console()
  {
    this.run_focused_file(true, false);
  }

  public void run_in_console_with_parameters()
  {
    this.run_focused_file(true, true);
  }
}

partial class SelectedFilesOperations
{
  /// <summary>
  /// Runs the focused file in its folder, in a console when asked, with the parameters typed in
  /// FileParametersDialog when asked (cancelling it runs nothing).
  /// </summary>
  private unsafe void run_focused_file(bool console, bool parameters)
  {
    string file = this.list.get_focused_path();
    // With no focused file nothing runs.
    if (file == null)
      return;
    // Without a parameters dialog the file runs with no arguments.
    string arguments = "";
    if (parameters)
    {
      using (FileParametersDialog dialog = new FileParametersDialog(this.ui_strings, (GeneralSettings*)this.custom_settings, System.IO.Path.GetFileName(file)))
      {
        // Closing the dialog in any way but OK runs nothing.
        if (dialog.ShowDialog(this.parent_window) != DialogResult.OK)
          return;
        arguments = dialog.get_parameters();
      }
    }
    try
    {
      // The file runs with the list's folder as its working folder.
      Module1.launch(file, arguments, this.list.get_path(), console);
      // The blink comes only after a launch that did not throw.
      this.indicate_operation.indicate_operation();
    }
    catch (Exception e) when (e is System.ComponentModel.Win32Exception || e is System.IO.IOException)
    {
      this.show_tooltip.show_warning_tooltip(this.ui_strings.text("The file could not be run"), this.ui_strings.text(e.Message));
    }
  }

  /// <summary>
  /// Copies the files on the clipboard into the list's folder, or moves them when they were cut
  /// (the preferred drop effect says move); moved files leave the clipboard.
  /// </summary>
  public void paste_files_simple()
  {
    IDataObject data = Clipboard.GetDataObject();
    // Nothing happens unless the clipboard holds a file list.
    if (data == null || !data.GetDataPresent(DataFormats.FileDrop))
      return;
    // A preferred drop effect of 2, the move effect, turns the paste into a move.
    bool move = Module1.get_preferred_drop_effect(data) == 2;
    try
    {
      Module1.transfer_files((string[])data.GetData(DataFormats.FileDrop), this.list.get_path(), move);
      // The clipboard is cleared only after the move succeeded, since the moved files no longer
      // exist where it says.
      if (move)
        Clipboard.Clear();
      this.indicate_operation.indicate_operation();
    }
    catch (Exception e) when (e is System.IO.IOException || e is UnauthorizedAccessException)
    {
      // Errors reach the list's error display; the blink is skipped.
      this.list.show_error(e);
    }
    // The folder is reloaded whether or not the transfer succeeded.
    this.list.refresh_tab();
  }
}
