using System;
using System.Collections.Generic;

/// <summary>
/// The texts of the user interface, as native wide strings for the dialog helpers. Each text is made
/// once and owned here until Dispose.
/// </summary>
internal partial class UIStrings : IDisposable
{
    private readonly Dictionary<string, IntPtr> texts = new Dictionary<string, IntPtr>();

    public unsafe std.NativeWideString* text(string value)
    {
        IntPtr native;
        if (!texts.TryGetValue(value, out native))
        {
            native = (IntPtr)Module1.new_wstring(value);
            texts.Add(value, native);
        }
        return (std.NativeWideString*)native;
    }

    public unsafe void Dispose()
    {
        foreach (IntPtr native in texts.Values)
        {
            Module1.DestroyWideString((std.NativeWideString*)native);
            Module1.delete((void*)native);
        }
        texts.Clear();
    }
}
