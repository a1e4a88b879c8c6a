using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void warning_box(string arg0, string arg1)
    {
        throw new NotImplementedException();
    }
}
