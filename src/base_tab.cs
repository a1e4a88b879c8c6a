/*
 * Ties a tab page to one file list. NativeListHandle owns a natively allocated prefix-image vector
 * and frees its items and then its storage when disposed. BaseFileTabPage builds a
 * BaseFileListView for a folder, relays the list's browse event as its own, passes the calls the
 * list makes on its host (failures, tooltips, operation blinks) on to its TabManager, and keeps
 * its title on the list's folder. Disposing the page disposes its controls first, then its image
 * list, then the prefix-image vector.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualC;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

partial class NativeListHandle : IDisposable
{
  private unsafe std.PrefixImageVector* m_ptr;

  /// <summary>
  /// Only an explicit Dispose frees the vector; called with false, this releases nothing.
  /// </summary>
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

  public unsafe NativeListHandle(std.PrefixImageVector* ptr)
  {
    this.m_ptr = ptr;
  }

  [SpecialName]
  public unsafe std.PrefixImageVector* op_PointerDereference()
  {
    return this.m_ptr;
  }

  [SpecialName]
  public unsafe std.PrefixImageVector* op_MemberSelection()
  {
    return this.m_ptr;
  }
}

partial class BaseFileTabPage : TreeTabPage, IBaseFileListViewHost
{
  private BaseFileListView list;
  private readonly NativeListHandle prefix_images;
  private UIStrings ui_strings;
  private readonly ImageList images;
  private TabManager tab_manager;

  public event TabBrowseEventHandler browse;

  [SpecialName]
  protected void raise_browse(string value0)
  {
    // Copying the delegate first makes the null test and the call see the same set of handlers.
    TabBrowseEventHandler browse = this.browse;
    if (browse == null)
      return;
    browse(value0);
  }

  public void remove_list()
  {
    // After this the page has no list: update leaves the title as it is and get_list returns null.
    this.Controls.Remove(this.list);
    this.list.Close();
    this.list = null;
  }

  public virtual void waiting_failed(Exception e)
  {
    this.tab_manager.tab_waiting_failed(this, e);
  }

  public virtual void indicate_operation()
  {
    base.blink();
  }

  public virtual unsafe void show_warning_tooltip(std.NativeWideString* title, std.NativeWideString* text)
  {
    this.tab_manager.show_warning_tooltip(title, text);
  }

  public virtual unsafe void show_info_tooltip(std.NativeWideString* title, std.NativeWideString* text)
  {
    this.tab_manager.show_info_tooltip(title, text);
  }

  public void ReleaseNativeResources()
  {
  }

  /// <summary>
  /// Each release sits in a finally, so a throw from an earlier one still lets the later ones run.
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
          this.images.Dispose();
        }
        finally
        {
          ((IDisposable) this.prefix_images).Dispose();
        }
      }
    }
    else
      base.Dispose(false);
  }
}

/// <summary>
/// A tab showing one folder in a file list; the tab's title follows the list's folder.
/// </summary>
partial class BaseFileTabPage
{
  public unsafe BaseFileTabPage(TabManager tab_manager, UIStrings ui_strings, CustomSettings* custom_settings, string directory)
  {
    this.tab_manager = tab_manager;
    this.ui_strings = ui_strings;
    this.images = new ImageList();
    this.prefix_images = new NativeListHandle((std.PrefixImageVector*)Module1.@new(24));
    // A temporary: the list builds its own path from it, so it is destroyed and freed here, even
    // when the list's constructor throws.
    AbsolutePath* path = Module1.new_absolute_path(directory);
    try
    {
      this.list = new BaseFileListView(this, path, ui_strings, custom_settings);
    }
    finally
    {
      Module1.DestroyAbsolutePath(path);
      Module1.delete(path);
    }
    this.list.browse += new ListBrowseEventHandler(this.on_list_browse);
    this.Controls.Add(this.list);
    // Selecting the tab hands the keyboard focus to the list, and the list's focus handler then
    // resumes its folder watching.
    this.GotSelection += new EventHandler(this.on_got_selection);
    this.update();
  }

  private void on_list_browse(string path)
  {
    this.raise_browse(path);
  }

  private void on_got_selection(object sender, EventArgs e)
  {
    this.list.Focus();
  }

  /// <summary>The title shows the list's folder.</summary>
  public void update()
  {
    if (this.list != null)
      this.set_title_path(this.list.get_path());
  }
}

partial class NativeListHandle
{
  /// <summary>Releases each 8-byte item, then the vector.</summary>
  private unsafe void ReleaseHandle()
  {
    std.PrefixImageVector* list = this.m_ptr;
    if (list == null)
      return;
    // The vector is read as 32-bit words: words 3 and 4 bound the range of items, and when word 3
    // is zero there is no item storage to destroy or free.
    int* fields = (int*)list;
    if (fields[3] != 0)
    {
      Module1.DestroyHandleRange(list, (KkItem*)fields[3], (KkItem*)fields[4]);
      Module1.delete((void*)fields[3]);
    }
    Module1.delete(list);
    // Nulling the pointer makes a second release return at once.
    this.m_ptr = null;
  }
}

partial class BaseFileTabPage
{
  public BaseFileListView get_list()
  {
    return this.list;
  }
}
