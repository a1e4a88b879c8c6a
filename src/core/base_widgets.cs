using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void mwo(AutoScrollHelper* ptr)
    {
        throw new NotImplementedException();
    }

}
