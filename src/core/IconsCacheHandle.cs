using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// ListIconsCache's destructor: the cached bitmaps (a vector at +0) are cleared as ClearIconImages
    /// does and their block freed; the GCHandle of the image collection at +24 is let go (the images
    /// stay their list's).
    /// </summary>
    internal static unsafe void DestroyListIconsCache(ListIconsCache* m_ptr)
    {
        FreeCachedBitmaps((std.CachedBitmapVector*)m_ptr);
        delete(*(int*)((byte*)m_ptr + 12));
        *(int*)((byte*)m_ptr + 12) = *(int*)((byte*)m_ptr + 16) = *(int*)((byte*)m_ptr + 20) = 0;
        if (*(int*)((byte*)m_ptr + 24) != 0)
            ((GCHandle)new IntPtr(*(int*)((byte*)m_ptr + 24))).Free();
        *(int*)((byte*)m_ptr + 24) = 0;
    }
}
