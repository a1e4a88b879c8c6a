using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe std.NativeWideString* njh(std.FileTypeRange* arg0, uint arg1)
    {
        throw new NotImplementedException();
    }
}
