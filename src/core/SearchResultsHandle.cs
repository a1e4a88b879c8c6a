using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// The scalar deleting destructor of the progress control's list: a vector of 36-byte
    /// SearchProgressControlPathInfo, each a path (wide string) and where it was drawn. Bit 0 of
    /// the flags deletes the vector itself.
    /// </summary>
    internal static unsafe void DestroyProgressPathList(std.NativeResultList* m_ptr, uint flags)
    {
        destroy_vector(m_ptr, 36, &destroy_path_info);
        if ((flags & 1u) != 0)
            delete(m_ptr);
    }

    private static unsafe void destroy_path_info(void* info) => DestroyWideString((std.NativeWideString*)info);
}
