using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe System.Drawing.Image make_bitmap_from_resourcex(std.NativeWideString* image_file)
    {
        throw new NotImplementedException();
    }
}
