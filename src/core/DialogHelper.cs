using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// The picture embedded in the program as the resource named image_file; missing art gives a
    /// blank 16x16 bitmap in its place.
    /// </summary>
    internal static unsafe System.Drawing.Image make_bitmap_from_resourcex(std.NativeWideString* image_file)
    {
        System.IO.Stream stream = typeof(Module1).Assembly.GetManifestResourceStream(wstring_to_cli(image_file));
        if (stream == null)
            return new System.Drawing.Bitmap(16, 16);
        // A bitmap read from a stream needs the stream while it lives, so a copy is kept.
        using (stream)
        using (System.Drawing.Bitmap picture = new System.Drawing.Bitmap(stream))
            return new System.Drawing.Bitmap(picture);
    }
}
