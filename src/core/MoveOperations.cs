using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>Destroys a format item: its two strings and the locale of its format state.</summary>
    internal static unsafe void DestroyNative(boost.io.detail.MoveOperations* a)
    {
        DestroyWideString((std.NativeWideString*)((byte*)a + 4));
        DestroyWideString((std.NativeWideString*)((byte*)a + 32));
        ReleaseLocaleHolder((boost.io.detail.FormatState*)((byte*)a + 60));
    }

    internal static unsafe void MoveAssignNative(boost.io.detail.MoveOperations* a, boost.io.detail.MoveOperations* b)
    {
        CopyFormatItem(a, b);
    }
}
