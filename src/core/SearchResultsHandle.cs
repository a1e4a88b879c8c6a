using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void nfs(std.NativeResultList* m_ptr, uint arg1)
    {
        throw new NotImplementedException();
    }
}
