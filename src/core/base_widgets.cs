using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>Lets go of the control and of each scroller's control and time (see files.cs).</summary>
    internal static unsafe void FreeAutoScrollHandles(AutoScrollHelper* ptr)
    {
        ((GCHandle)new IntPtr(*(int*)ptr)).Free();
        for (int scroller = 8; scroller < 264; scroller += 64)
        {
            ((GCHandle)new IntPtr(*(int*)((byte*)ptr + scroller))).Free();
            ((GCHandle)new IntPtr(*(int*)((byte*)ptr + scroller + 60))).Free();
        }
    }

}
