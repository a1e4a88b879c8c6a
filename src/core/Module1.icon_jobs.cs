using System;
using System.Runtime.InteropServices;
using System.Threading;

internal partial class Module1
{

    /// <summary>
    /// One edge's scroller (see files.cs) with the pointer at p, in client coordinates: near its
    /// edge for 300 ms, the control scrolls a line, and again every 100 ms while the pointer stays;
    /// away from the edge, the time restarts.
    /// </summary>
    internal static unsafe void UpdateEdgeScroller(AutoScrollHelper.Scroller* scroller, System.Drawing.Point p)
    {
        System.Windows.Forms.Control control = (System.Windows.Forms.Control)((GCHandle)new IntPtr(*(int*)scroller)).Target;
        System.Drawing.Size size = control.ClientSize;
        int edge = *(int*)((byte*)scroller + 12);
        int distance = edge == 0 ? p.Y : edge == 1 ? size.Height - 1 - p.Y : edge == 2 ? p.X : size.Width - 1 - p.X;
        bool near = p.X >= 0 && p.Y >= 0 && p.X < size.Width && p.Y < size.Height && distance < scroll_zone;
        GCHandle time = (GCHandle)new IntPtr(*(int*)((byte*)scroller + 60));
        if (!near)
        {
            *((byte*)scroller + 56) = 0;
            time.Target = DateTime.Now;
        }
        else if ((DateTime.Now - (DateTime)time.Target).TotalMilliseconds >= (*((byte*)scroller + 56) != 0 ? 100 : 300))
            NotifyScrollAndStamp(scroller);
    }

    /// <summary>
    /// A bind list's bound value, a gcroot, lets go of its handle; so do FreeAssignableBoundGcRootA, FreeAssignableBoundGcRootB, FreeBoundGcRootC, FreeBoundGcRootB and FreeBoundGcRootD.
    /// AssignAssignableBoundGcRootB and AssignAssignableBoundGcRootA assign such lists.
    /// </summary>
    internal static unsafe void FreeBoundGcRootA(boost._bi.BoundGcRootA* part) => FreeHandleValue((boost._bi.GcRootHandle*)part);

    internal static unsafe void FreeAssignableBoundGcRootA(boost._bi.AssignableBoundGcRootA* part) => FreeHandleValue((boost._bi.GcRootHandle*)part);

    internal static unsafe void FreeAssignableBoundGcRootB(boost._bi.AssignableBoundGcRootB* part) => FreeHandleValue((boost._bi.GcRootHandle*)part);

    internal static unsafe void AssignAssignableBoundGcRootB(boost._bi.AssignableBoundGcRootB* target, boost._bi.AssignableBoundGcRootB* source)
    {
        gcroot_assign(target, source);
    }

    internal static unsafe void AssignAssignableBoundGcRootA(boost._bi.AssignableBoundGcRootA* target, boost._bi.AssignableBoundGcRootA* source)
    {
        gcroot_assign(target, source);
    }

    internal static unsafe void DestroyFunctionBufferGcRootBinder(boost._bi.FunctionBufferGcRootBinder* holder)
    {
        ReleaseNestedSlotC(holder);
    }

    /// <summary>The three boxed times' handles, at 8, 4 and 0, are freed.</summary>
    internal static unsafe void FreeFileTimeHandles(FileParameters.Time* time)
    {
        for (int offset = 8; offset >= 0; offset -= 4)
            FreeHandleValue((boost._bi.GcRootHandle*)((nint)time + offset));
    }

    /// <summary>The set of columns has the nodes of set&lt;unsigned&gt;.</summary>
    internal static unsafe void IncrementColumnSetIterator(std.ColumnSet.const_iterator* iterator)
    {
        AdjustConstIterator((std.ConstIteratorBase.const_iterator*)iterator);
    }

    /// <summary>Copy construction: the times get handles of their own to the same boxes.</summary>
    internal static unsafe void CopyConstructDelayedIconJob(DelayedIconJobs.DelayedIconJob* _Ptr, DelayedIconJobs.DelayedIconJob* val)
    {
        initial_file_info_copy((InitialFileInfo*)_Ptr, (InitialFileInfo*)val);
        CloneHandle((boost._bi.anj*)((nint)_Ptr + 112), (boost._bi.anj*)((nint)val + 112));
        CloneHandle((boost._bi.anj*)((nint)_Ptr + 116), (boost._bi.anj*)((nint)val + 116));
    }

    internal static unsafe void DestroyDelayedIconJob(DelayedIconJobs.DelayedIconJob* current)
    {
        FreeHandleValue((boost._bi.GcRootHandle*)((nint)current + 116));
        FreeHandleValue((boost._bi.GcRootHandle*)((nint)current + 112));
        initial_file_info_destroy((InitialFileInfo*)current);
    }

    internal static unsafe void AssignInitialFileInfo(InitialFileInfo* target, InitialFileInfo* source)
    {
        AssignWideString((std.NativeWideString*)target, (std.NativeWideString*)source);
        Buffer.MemoryCopy((byte*)source + 28, (byte*)target + 28, 84, 84);
    }

    /// <summary>unique_lock::lock: waits until the mutex's lock word goes from 0 to 1, then owns it.</summary>
    internal static unsafe void LockMutexGuard(boost.MutexGuard* guard)
    {
        int* mutex = (int*)*(int*)guard;
        SpinWait wait = default(SpinWait);
        while (Interlocked.CompareExchange(ref *mutex, 1, 0) != 0)
            wait.SpinOnce();
        *(sbyte*)((nint)guard + 4) = 1;
    }

    internal static unsafe void FreeBoundGcRootC(boost._bi.BoundGcRootC* part) => FreeHandleValue((boost._bi.GcRootHandle*)part);

    internal static unsafe void FreeBoundGcRootB(boost._bi.BoundGcRootB* part) => FreeHandleValue((boost._bi.GcRootHandle*)part);

    internal static unsafe void FreeBoundGcRootD(boost._bi.BoundGcRootD* part) => FreeHandleValue((boost._bi.GcRootHandle*)part);

    /// <summary>Unlocks the mutex at the address.</summary>
    internal static unsafe void UnlockMutex(int mutex)
    {
        Interlocked.Exchange(ref *(int*)mutex, 0);
    }

    /// <summary>boost::date_time's negative infinity: the least 64-bit value.</summary>
    internal static long NegInfinityValue()
    {
        return long.MinValue;
    }

    /// <summary>Positive infinity: the greatest 64-bit value (one below it is not-a-date-time).</summary>
    internal static long PosInfinityValue()
    {
        return long.MaxValue;
    }
}
