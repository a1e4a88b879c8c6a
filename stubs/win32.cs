// Stand-ins for the Win32 calls (kernel32, user32, gdi32) that the native core imports.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

internal partial class Module1
{
    private const int ERROR_FILE_NOT_FOUND = 2, ERROR_PATH_NOT_FOUND = 3, ERROR_ACCESS_DENIED = 5, ERROR_INVALID_HANDLE = 6,
        ERROR_GEN_FAILURE = 31, ERROR_INVALID_PARAMETER = 87, ERROR_INSUFFICIENT_BUFFER = 122, ERROR_INVALID_ADDRESS = 487,
        ERROR_FILE_INVALID = 1006, ERROR_NO_UNICODE_TRANSLATION = 1113;

    [ThreadStatic] private static int last_error;

    /// <summary>
    /// The objects behind the handles the stand-ins give out (open files, file mappings, and whatever
    /// else is closed through CloseHandle, DeleteObject, FreeLibrary or SHChangeNotification_Unlock):
    /// small multiples of 4, never 0 or -1, as Windows hands them out.
    /// </summary>
    private static readonly Dictionary<uint, object> handles = new Dictionary<uint, object>();
    private static uint last_handle;

    /// <summary>The native copies that MapViewOfFile handed out, until UnmapViewOfFile.</summary>
    private static readonly HashSet<IntPtr> mapped_views = new HashSet<IntPtr>();

    /// <summary>The object selected into each device context, by context.</summary>
    private static readonly Dictionary<int, uint> selected_objects = new Dictionary<int, uint>();

    /// <summary>A file mapping: the bytes of the file (or of the size asked for) when it was made.</summary>
    private sealed class FileMapping
    {
        internal byte[] bytes;
    }

    internal static uint add_handle(object value)
    {
        lock (handles)
        {
            do
                last_handle += 4;
            while (last_handle == 0 || handles.ContainsKey(last_handle));
            handles[last_handle] = value;
            return last_handle;
        }
    }

    private static T handle_object<T>(uint handle) where T : class
    {
        object value;
        lock (handles)
            handles.TryGetValue(handle, out value);
        if (!(value is T))
            last_error = ERROR_INVALID_HANDLE;
        return value as T;
    }

    /// <summary>Removes a handle and disposes its object; 0 (FALSE) for a handle not given out.</summary>
    private static int close_handle(uint handle)
    {
        object value;
        lock (handles)
        {
            if (!handles.TryGetValue(handle, out value))
            {
                last_error = ERROR_INVALID_HANDLE;
                return 0;
            }
            handles.Remove(handle);
        }
        (value as IDisposable)?.Dispose();
        return 1;
    }

    /// <summary>Records the Win32 code of a failed file operation (an HRESULT of facility 7 carries it) and returns FALSE.</summary>
    private static int fail(Exception e)
    {
        last_error = ((uint)e.HResult & 0xFFFF0000u) == 0x80070000u ? e.HResult & 0xFFFF : ERROR_GEN_FAILURE;
        return 0;
    }

    internal static unsafe int CloseHandle(void* value) => close_handle((uint)value);

    internal static unsafe int CloseHandle(uint handle) => close_handle(handle);

    /// <summary>
    /// The mapping reads the file now: size 0 maps the whole file, and an empty file cannot be mapped
    /// (ERROR_FILE_INVALID), as on Windows. Views are copies, so the mapping serves reading.
    /// </summary>
    internal static unsafe void* CreateFileMappingW(void* file, void* attributes, uint protect, uint maximum_size_high, uint maximum_size_low, char* name)
    {
        FileStream stream = handle_object<FileStream>((uint)file);
        if (stream == null)
            return null;
        try
        {
            long size = (long)maximum_size_high << 32 | maximum_size_low;
            if (size == 0)
                size = stream.Length;
            if (size == 0)
            {
                last_error = ERROR_FILE_INVALID;
                return null;
            }
            byte[] bytes = new byte[size];
            stream.Position = 0;
            for (int offset = 0, read; offset < bytes.Length && (read = stream.Read(bytes, offset, bytes.Length - offset)) > 0; offset += read)
            {
            }
            return (void*)add_handle(new FileMapping { bytes = bytes });
        }
        catch (Exception e)
        {
            fail(e);
            return null;
        }
    }

    /// <summary>
    /// Opens a file: the creation dispositions 1..5 (CREATE_NEW .. TRUNCATE_EXISTING) and the share
    /// bits are those of FileMode and FileShare. A failure returns INVALID_HANDLE_VALUE (-1).
    /// </summary>
    internal static unsafe void* CreateFileW(char* file_name, uint desired_access, uint share_mode, void* security_attributes, uint creation_disposition, uint flags_and_attributes, void* template_file)
    {
        FileAccess access = (desired_access & 0x40000000u) == 0 ? FileAccess.Read : (desired_access & 0x80000000u) == 0 ? FileAccess.Write : FileAccess.ReadWrite;
        try
        {
            return (void*)add_handle(new FileStream(new string(file_name), (FileMode)creation_disposition, access, (FileShare)(share_mode & 7)));
        }
        catch (Exception e)
        {
            fail(e);
            return (void*)(-1);
        }
    }

    /// <summary>A directory is not deleted (ERROR_ACCESS_DENIED); a missing file gives ERROR_FILE_NOT_FOUND, or ERROR_PATH_NOT_FOUND when its folder is missing too.</summary>
    internal static unsafe int DeleteFileW(char* file_name)
    {
        string path = new string(file_name);
        try
        {
            if (Directory.Exists(path))
                last_error = ERROR_ACCESS_DENIED;
            else if (!File.Exists(path))
                last_error = Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(path))) ? ERROR_FILE_NOT_FOUND : ERROR_PATH_NOT_FOUND;
            else
            {
                File.Delete(path);
                return 1;
            }
            return 0;
        }
        catch (Exception e)
        {
            return fail(e);
        }
    }

    internal static int DeleteObject(uint created_object) => close_handle(created_object);

    internal static int FreeLibrary(uint module) => close_handle(module);

    /// <summary>The low 32 bits of the size; the high ones go to *file_size_high. An unknown handle gives INVALID_FILE_SIZE.</summary>
    internal static unsafe uint GetFileSize(void* file, uint* file_size_high)
    {
        FileStream stream = handle_object<FileStream>((uint)file);
        if (stream == null)
            return uint.MaxValue;
        long size = stream.Length;
        if (file_size_high != null)
            *file_size_high = (uint)(size >> 32);
        return (uint)size;
    }

    internal static uint GetLastError() => (uint)last_error;

    /// <summary>A view is a copy of the mapping's bytes on the native heap; 0 bytes means up to the end.</summary>
    internal static unsafe void* MapViewOfFile(void* file_mapping, uint desired_access, uint file_offset_high, uint file_offset_low, uint number_of_bytes)
    {
        FileMapping mapping = handle_object<FileMapping>((uint)file_mapping);
        if (mapping == null)
            return null;
        long offset = (long)file_offset_high << 32 | file_offset_low;
        long count = number_of_bytes == 0 ? mapping.bytes.Length - offset : number_of_bytes;
        if (offset > mapping.bytes.Length || count < 0 || offset + count > mapping.bytes.Length)
        {
            last_error = ERROR_ACCESS_DENIED;
            return null;
        }
        byte* view = (byte*)@new((uint)count);
        Marshal.Copy(mapping.bytes, (int)offset, (IntPtr)view, (int)count);
        lock (mapped_views)
            mapped_views.Add((IntPtr)view);
        return view;
    }

    /// <summary>MessageBox.Show with the buttons, icon and default button of uType (the same numbers); returns IDOK, IDCANCEL, ...</summary>
    internal static unsafe int MessageBoxW(HWND__* hWnd, char* lpText, char* lpCaption, uint uType)
    {
        IWin32Window owner = hWnd == null ? null : Control.FromHandle((IntPtr)hWnd);
        return (int)System.Windows.Forms.MessageBox.Show(owner, new string(lpText), lpCaption == null ? "Error" : new string(lpCaption), (MessageBoxButtons)(uType & 0xF), (MessageBoxIcon)(uType & 0xF0), (MessageBoxDefaultButton)(uType & 0xF00));
    }

    /// <summary>
    /// Converts count bytes (-1: up to and with the terminator) of code page code_page (0 and 3, the
    /// process's and the thread's ANSI code page, are the system's default; 65001 is UTF-8) to UTF-16.
    /// With size 0 it returns the characters needed; with too small a buffer it fails with
    /// ERROR_INSUFFICIENT_BUFFER. Invalid bytes become U+FFFD, or fail with
    /// ERROR_NO_UNICODE_TRANSLATION under MB_ERR_INVALID_CHARS (8).
    /// </summary>
    internal static unsafe int MultiByteToWideChar(uint code_page, uint flags, sbyte* multi_byte, int count, char* wide, int size)
    {
        if (multi_byte == null || count == 0 || count < -1 || size < 0 || (wide == null && size != 0))
        {
            last_error = ERROR_INVALID_PARAMETER;
            return 0;
        }
        if (count == -1)
            for (count = 1; multi_byte[count - 1] != 0; count++)
            {
            }
        try
        {
            Encoding encoding = Encoding.GetEncoding(code_page == 0 || code_page == 3 ? Encoding.Default.CodePage : (int)code_page,
                EncoderFallback.ReplacementFallback, (flags & 8) != 0 ? DecoderFallback.ExceptionFallback : new DecoderReplacementFallback("\uFFFD"));
            int needed = encoding.GetCharCount((byte*)multi_byte, count);
            if (size == 0)
                return needed;
            if (needed > size)
            {
                last_error = ERROR_INSUFFICIENT_BUFFER;
                return 0;
            }
            return encoding.GetChars((byte*)multi_byte, count, wide, size);
        }
        catch (DecoderFallbackException)
        {
            last_error = ERROR_NO_UNICODE_TRANSLATION;
        }
        catch (Exception)
        {
            last_error = ERROR_INVALID_PARAMETER;
        }
        return 0;
    }

    internal static unsafe int MultiByteToWideChar(uint code_page, uint flags, sbyte* multi_byte, int count, int wide, int size)
    {
        return MultiByteToWideChar(code_page, flags, multi_byte, count, (char*)wide, size);
    }

    /// <summary>Selects an object into a device context and returns the one selected before (0 for none).</summary>
    internal static uint SelectObject(int device_context, uint selected_object)
    {
        lock (selected_objects)
        {
            selected_objects.TryGetValue(device_context, out uint previous);
            selected_objects[device_context] = selected_object;
            return previous;
        }
    }

    /// <summary>
    /// Runs the window procedure of the control behind hWND__ on the control's thread and returns its
    /// result. Mono's controls scroll through scroll bars of their own, which WM_HSCROLL (0x114) and
    /// WM_VSCROLL (0x115) do not reach, so these move the bar as Windows does.
    /// </summary>
    internal static unsafe int SendMessageW(HWND__* hWND__, uint message, uint wParam, int lParam)
    {
        Control control = Control.FromHandle((IntPtr)hWND__);
        if (control == null)
        {
            last_error = 1400; // ERROR_INVALID_WINDOW_HANDLE
            return 0;
        }
        Func<IntPtr> send = () =>
        {
            if (message == 0x114 || message == 0x115)
            {
                scroll(control, message == 0x115, wParam);
                return IntPtr.Zero;
            }
            object[] arguments = { Message.Create((IntPtr)hWND__, (int)message, (IntPtr)wParam, (IntPtr)lParam) };
            typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, arguments);
            return ((Message)arguments[0]).Result;
        };
        return (int)(control.InvokeRequired ? (IntPtr)control.Invoke(send) : send());
    }

    /// <summary>
    /// Moves the control's scroll bar by a line (SB_LINEUP, SB_LINEDOWN: 0, 1) or a page (2, 3), to
    /// the position in the high word of request (SB_THUMBPOSITION, SB_THUMBTRACK: 4, 5), or to the
    /// top or the bottom (6, 7).
    /// </summary>
    private static void scroll(Control control, bool vertical, uint request)
    {
        ScrollBar bar = null;
        for (Type type = control.GetType(); type != null && bar == null; type = type.BaseType)
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (typeof(ScrollBar).IsAssignableFrom(field.FieldType) && field.GetValue(control) is ScrollBar found && found is VScrollBar == vertical)
                    bar = found;
        if (bar == null)
            return;
        int last = bar.Maximum - bar.LargeChange + 1;
        int value = (request & 0xFFFF) switch
        {
            0 => bar.Value - bar.SmallChange,
            1 => bar.Value + bar.SmallChange,
            2 => bar.Value - bar.LargeChange,
            3 => bar.Value + bar.LargeChange,
            4 or 5 => (int)(request >> 16),
            6 => bar.Minimum,
            7 => last,
            _ => bar.Value,
        };
        bar.Value = Math.Max(bar.Minimum, Math.Min(value, last));
    }

    internal static unsafe int UnmapViewOfFile(void* view)
    {
        lock (mapped_views)
            if (!mapped_views.Remove((IntPtr)view))
            {
                last_error = ERROR_INVALID_ADDRESS;
                return 0;
            }
        delete(view);
        return 1;
    }
}
