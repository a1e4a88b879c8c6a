using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>TimerDelay's destructor: its timer (a GCHandle at +0, see EnableTimer) is disposed and let go.</summary>
    internal static unsafe void DestroyTimerDelay(TimerDelay* m_ptr)
    {
        if (*(int*)m_ptr == 0)
            return;
        GCHandle handle = (GCHandle)new IntPtr(*(int*)m_ptr);
        ((System.Windows.Forms.Timer)handle.Target).Dispose();
        handle.Free();
        *(int*)m_ptr = 0;
    }
}
