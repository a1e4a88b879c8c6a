using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void DestroyNative(boost.io.detail.MoveOperations* a)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void MoveAssignNative(boost.io.detail.MoveOperations* a, boost.io.detail.MoveOperations* b)
    {
        throw new NotImplementedException();
    }
}
