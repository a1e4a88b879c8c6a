using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// The file lists' work on files: the highlight of changed files, copying and moving files, the
/// clipboard's file lists and the scrolling of a list while files are dragged over it.
/// The presenter holds its HighlightedFilesTimer (108 bytes) at +876: +32 the files changed since
/// the timer's last tick, +64 the files highlighted, +96 the ticks left before the highlight ends,
/// +100 a GCHandle of the 400 ms Timer (0 until the first change), +104 the highlight duration in
/// ticks. An AutoScrollHelper (264 bytes): +0 a GCHandle of the control, then four Scrollers of 64
/// bytes at +8 (up), +72 (down), +136 (left), +200 (right). A Scroller: +0 a GCHandle of the
/// control, +4 the scroll message, +8 its request, +12 the edge (0 top, 1 bottom, 2 left, 3
/// right), +56 whether it has scrolled since the point came near its edge, +60 a GCHandle of the
/// boxed DateTime of its last scroll.
/// </summary>
internal partial class Module1
{
    private const int highlight_tick_ms = 400;
    private const int scroll_zone = 16;

    /// <summary>The highlight: the custom colour of the general settings when they say to use it.</summary>
    private static unsafe Color highlight_color_of(DirectoryPresenter* presenter)
    {
        GeneralSettings* settings = (GeneralSettings*)*(int*)((byte*)presenter - 192 + 72);
        if (*general_flag(settings, GeneralFlag.use_custom_color))
            return Color.FromArgb((int)*general_value(settings, GeneralValue.custom_color));
        return SystemColors.Info;
    }

    internal static unsafe HighlightedFilesTimer* highlight_timer(DirectoryPresenter* presenter) => (HighlightedFilesTimer*)((byte*)presenter + 876);

    /// <summary>
    /// Highlights a file that changed in the folder, for the presenter's highlight duration (+28);
    /// a change below a subfolder highlights the subfolder.
    /// </summary>
    internal static unsafe void highlight_file(DirectoryPresenter* presenter, string name)
    {
        uint duration = *(uint*)((byte*)presenter + 28);
        if (duration < highlight_tick_ms || string.IsNullOrEmpty(name))
            return;
        HighlightedFilesTimer* timer = highlight_timer(presenter);
        if (*(int*)((byte*)timer + 100) == 0)
        {
            file_set_init((std.FileSet*)((byte*)timer + 32));
            file_set_init((std.FileSet*)((byte*)timer + 64));
            Timer ticks = new Timer();
            ticks.Interval = highlight_tick_ms;
            ticks.Tick += (sender, e) => on_highlight_tick(presenter);
            *(int*)((byte*)timer + 100) = (int)(IntPtr)GCHandle.Alloc(ticks);
        }
        SetHighlightDuration(timer, duration);
        std.NativeWideString* file = new_wstring(name.Split(Path.DirectorySeparatorChar)[0]);
        try
        {
            AddHighlightedFile(timer, (FileName*)file);
        }
        finally
        {
            DestroyWideString(file);
            delete(file);
        }
    }

    /// <summary>
    /// Each tick shows the files changed since the last one; the highlight ends when no file has
    /// changed for the highlight duration, and the timer stops.
    /// </summary>
    private static unsafe void on_highlight_tick(DirectoryPresenter* presenter)
    {
        HighlightedFilesTimer* timer = highlight_timer(presenter);
        std.FileSet* changed = (std.FileSet*)((byte*)timer + 32);
        if (*(int*)((byte*)changed + 28) != 0)
        {
            *(uint*)((byte*)timer + 96) = GetHighlightTickCount(timer);
            file_set_clear(changed);
        }
        else if (--*(uint*)((byte*)timer + 96) == 0)
            file_set_clear((std.FileSet*)((byte*)timer + 64));
        paint_highlighted_files(presenter);
        UpdateHighlightTimerState(timer);
    }

    /// <summary>Gives the items of the highlighted files the highlight colour, the others none.</summary>
    internal static unsafe void paint_highlighted_files(DirectoryPresenter* presenter)
    {
        HighlightedFilesTimer* timer = highlight_timer(presenter);
        if (*(int*)((byte*)timer + 100) == 0)
            return;
        std.FileSet* highlighted = (std.FileSet*)((byte*)timer + 64);
        std.FileInfoVector* contents = GetContents(presenter);
        Color highlight_color = highlight_color_of(presenter);
        foreach (ListViewItem item in presenter_list(presenter).Items)
        {
            FileName* name = (FileName*)((byte*)contents_at(contents, (uint)item.Tag) + 40);
            bool highlight = file_set_contains(highlighted, name);
            if (highlight != (item.BackColor == highlight_color))
                item.BackColor = highlight ? highlight_color : Color.Empty;
        }
    }

    internal static unsafe void destroy_highlight_timer(DirectoryPresenter* presenter)
    {
        HighlightedFilesTimer* timer = highlight_timer(presenter);
        int handle = *(int*)((byte*)timer + 100);
        if (handle == 0)
            return;
        GCHandle gc_handle = (GCHandle)new IntPtr(handle);
        ((Timer)gc_handle.Target).Dispose();
        gc_handle.Free();
        *(int*)((byte*)timer + 100) = 0;
        file_set_free((std.FileSet*)((byte*)timer + 32));
        file_set_free((std.FileSet*)((byte*)timer + 64));
    }

    /// <summary>
    /// Copies or moves the files and folders into the directory, each under its own name; a file
    /// already there stops the transfer with an IOException. Files already in the directory are
    /// left alone.
    /// </summary>
    internal static void transfer_files(string[] files, string directory, bool move)
    {
        foreach (string file in files)
        {
            string source = Path.GetFullPath(file).TrimEnd(Path.DirectorySeparatorChar);
            string target = Path.Combine(directory, Path.GetFileName(source));
            if (string.Equals(source, Path.GetFullPath(target), StringComparison.Ordinal))
                continue;
            if (File.Exists(target) || Directory.Exists(target))
                throw new IOException(target + ": the file exists.");
            if (Directory.Exists(source))
            {
                if (move)
                    Directory.Move(source, target);
                else
                    copy_directory(source, target);
            }
            else if (move)
                File.Move(source, target);
            else
                File.Copy(source, target);
        }
    }

    private static void copy_directory(string source, string target)
    {
        if ((target + Path.DirectorySeparatorChar).StartsWith(source + Path.DirectorySeparatorChar, StringComparison.Ordinal))
            throw new IOException(target + ": a folder cannot be copied into itself.");
        Directory.CreateDirectory(target);
        foreach (string file in Directory.GetFiles(source))
            File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
        foreach (string directory in Directory.GetDirectories(source))
            copy_directory(directory, Path.Combine(target, Path.GetFileName(directory)));
    }

    /// <summary>
    /// The files as the shell passes them: a file drop list with its preferred drop effect (1 copy,
    /// 2 move), which get_preferred_drop_effect reads back.
    /// </summary>
    internal static DataObject file_drop_data(string[] files, bool move)
    {
        DataObject data = new DataObject(DataFormats.FileDrop, files);
        data.SetData("Preferred DropEffect", new MemoryStream(new byte[] { move ? (byte)2 : (byte)1, 0, 0, 0 }));
        return data;
    }

    internal static unsafe AutoScrollHelper* new_auto_scroll_helper(Control control)
    {
        AutoScrollHelper* helper = (AutoScrollHelper*)@new(264);
        *(int*)helper = (int)(IntPtr)GCHandle.Alloc(control);
        for (int edge = 0; edge < 4; edge++)
        {
            byte* scroller = (byte*)helper + 8 + edge * 64;
            *(int*)scroller = (int)(IntPtr)GCHandle.Alloc(control);
            // WM_VSCROLL with SB_LINEUP or SB_LINEDOWN, WM_HSCROLL with SB_LINELEFT or SB_LINERIGHT.
            *(int*)(scroller + 4) = edge < 2 ? 0x115 : 0x114;
            *(int*)(scroller + 8) = edge % 2;
            *(int*)(scroller + 12) = edge;
            *(int*)(scroller + 60) = (int)(IntPtr)GCHandle.Alloc(DateTime.MinValue);
        }
        return helper;
    }
}
