using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void ngc(std.NativeViewList* m_ptr)
    {
        throw new NotImplementedException();
    }
}
