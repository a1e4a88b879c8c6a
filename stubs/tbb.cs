// Stand-in for Intel TBB, which the native core uses to run work in parallel.
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    // FIXME Module1.10.cs:313 ret:num:int
    internal static unsafe int __TBB_LockByte(byte* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void scalable_free(void* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void* scalable_malloc(uint byteCount)
    {
        throw new NotImplementedException();
    }
}
