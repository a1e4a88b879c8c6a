using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe NativePageSlot* PageVectorAt(std.NativePageVector* arg0, uint next_index)
    {
        throw new NotImplementedException();
    }
}
