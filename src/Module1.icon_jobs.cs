/*
 * Bridges native-layout structures to managed objects held through GCHandles. Each such structure
 * keeps a 32-bit handle value at a fixed offset, and that value is turned back into a GCHandle to
 * read, replace or free the managed target. Free helpers zero the slot after freeing, and clone
 * helpers allocate a fresh handle, so each slot owns its own handle. Other routines maintain
 * delayed icon jobs (120-byte records with boxed start and completion times), optional-value
 * flags, auto-scroll edge scrollers, date arithmetic and the members of a directory manager, which
 * are stopped and deleted in a set order at shutdown.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal partial class Module1
{
    /// <summary>
    /// Stores a new stream in the GCHandle whose value sits at the start of the slot, closing the
    /// stream it held before. The previous stream is closed only when it is a different object and
    /// not null, so passing the stream already stored leaves it open and simply re-stores it.
    /// </summary>
    internal static unsafe void ReplaceStream(FileStreamHandle* slot, FileStream stream)
    {
        nint handlePtr = new IntPtr(*(int*)slot);
        GCHandle handle = (GCHandle)handlePtr;
        object target = handle.Target;
        if (target != stream)
        {
            nint currentPtr = new IntPtr(*(int*)slot);
            GCHandle currentHandle = (GCHandle)currentPtr;
            if (currentHandle.Target != null)
            {
                nint closePtr = new IntPtr(*(int*)slot);
                GCHandle closeHandle = (GCHandle)closePtr;
                Stream oldStream = (Stream)closeHandle.Target;
                oldStream.Close();
            }
        }
        nint newPtr = new IntPtr(*(int*)slot);
        GCHandle newHandle = (GCHandle)newPtr;
        newHandle.Target = stream;
    }

    /// <summary>
    /// Reads the handle value from the slot and casts its target back to FileStream; the handle is
    /// neither freed nor changed.
    /// </summary>
    internal static unsafe FileStream GetStream(FileStreamHandle* slot)
    {
        nint handlePtr = new IntPtr(*(int*)slot);
        GCHandle handle = (GCHandle)handlePtr;
        return (FileStream)handle.Target;
    }

    /// <summary>
    /// Frees the handle and writes 0 into the slot, so the slot no longer holds the value of a
    /// freed handle.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeStreamHandle(anf* slot)
    {
        nint handlePtr = new IntPtr(*(int*)slot);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)slot = 0;
    }

    /// <summary>
    /// Writes the leading int of the column record as a number; the same int is the key compared by
    /// IsColumnLessThan.
    /// </summary>
    internal static unsafe void WriteColumn(std.OutStream* os, ColumnsManager.Column* x)
    {
        StreamInsertNumber(os, *(int*)x);
    }

    /// <summary>
    /// Fires one scroll step for a scroller record. The record holds the control's handle at offset
    /// 0, a message at offset 4 and its wParam at offset 8. The message is sent synchronously to
    /// the control's window, then the byte at offset 56 is set to 1 and the current time is boxed
    /// into the handle at offset 60, so the record remembers that it fired and when.
    /// </summary>
    internal static unsafe void NotifyScrollAndStamp(AutoScrollHelper.Scroller* scroller)
    {
        nint controlPtr = new IntPtr(*(int*)scroller);
        GCHandle controlHandle = (GCHandle)controlPtr;
        Control control = (Control)controlHandle.Target;
        // Reading Control.Handle creates the window handle if the control has none yet.
        IntPtr windowHandle = control.Handle;
        uint wParam = (uint)(*(int*)((nint)scroller + 8));
        uint message = (uint)(*(int*)((nint)scroller + 4));
        HWND__* hWND__ = (HWND__*)windowHandle.ToPointer();
        SendMessageW(hWND__, message, wParam, 0);
        *(sbyte*)((nint)scroller + 56) = 1;

        ValueType now = DateTime.Now;
        nint timePtr = new IntPtr(*(int*)((nint)scroller + 60));
        GCHandle timeHandle = (GCHandle)timePtr;
        timeHandle.Target = now;
    }

    /// <summary>
    /// The handle sits 4 bytes into the holder, so the first 4 bytes are left as they are and only
    /// the handle slot is freed and zeroed.
    /// </summary>
    internal static unsafe void FreeOffsetHandle(boost._bi.GcRootBinderF* holder)
    {
        boost._bi.GcRootHandle* slot = (boost._bi.GcRootHandle*)((nint)holder + 4);
        nint handlePtr = new IntPtr(*(int*)slot);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)slot = 0;
    }

    internal static unsafe void FreeHandleValue(boost._bi.GcRootHandle* slot)
    {
        nint handlePtr = new IntPtr(*(int*)slot);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)slot = 0;
    }

    /// <summary>
    /// Allocates a second handle pointing to the same managed object and stores it in target, so
    /// source and target can each be freed on their own without freeing the other's handle. The
    /// object itself is shared, not duplicated.
    /// </summary>
    [SpecialName]
    internal static unsafe boost._bi.anj* CloneHandle(boost._bi.anj* target, boost._bi.anj* source)
    {
        nint sourcePtr = new IntPtr(*(int*)source);
        IntPtr clonePtr;
        GCHandle sourceHandle = (GCHandle)sourcePtr;
        clonePtr = (IntPtr)GCHandle.Alloc(sourceHandle.Target);
        *(int*)target = (int)clonePtr.ToPointer();
        return target;
    }

    /// <summary>
    /// Runs the four edge scrollers embedded in the helper at offsets 8, 72, 136 and 200, 64 bytes
    /// apart. The first pair is updated only when the control is more than 15 pixels high and the
    /// second pair only when it is more than 15 pixels wide; a control 15 pixels high or less gets
    /// no updates from the first pair.
    /// </summary>
    internal static unsafe void UpdateScrollers(AutoScrollHelper* helper, Point p)
    {
        nint controlPtr = new IntPtr(*(int*)helper);
        GCHandle controlHandle = (GCHandle)controlPtr;
        if (((Control)controlHandle.Target).Height > 15)
        {
            UpdateEdgeScroller((AutoScrollHelper.Scroller*)((nint)helper + 8), p);
            UpdateEdgeScroller((AutoScrollHelper.Scroller*)((nint)helper + 72), p);
        }
        nint widthPtr = new IntPtr(*(int*)helper);
        GCHandle widthHandle = (GCHandle)widthPtr;
        if (((Control)widthHandle.Target).Width > 15)
        {
            UpdateEdgeScroller((AutoScrollHelper.Scroller*)((nint)helper + 136), p);
            UpdateEdgeScroller((AutoScrollHelper.Scroller*)((nint)helper + 200), p);
        }
    }

    /// <summary>
    /// Boxes the value into the existing handle rather than allocating a new one, and returns the
    /// wrapper so calls can be chained.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe GcHandleWrapper* AssignHandleValue(GcHandleWrapper* wrapper, ValueType t)
    {
        nint handlePtr = new IntPtr(*(int*)wrapper);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = t;
        return wrapper;
    }

    [DebuggerStepThrough]
    internal static unsafe void ReleaseSlot(ang* slot)
    {
        nint handlePtr = new IntPtr(*(int*)slot);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)slot = 0;
    }

    /// <summary>
    /// The alignment is stored as an int at offset 60 of the column info and cast straight to
    /// HorizontalAlignment without checking its range.
    /// </summary>
    internal static unsafe HorizontalAlignment GetAlignment(BaseColumnInfo* info)
    {
        return (HorizontalAlignment)(*(int*)((nint)info + 60));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsResizable(BaseColumnInfo* info)
    {
        // Any nonzero byte at offset 64 counts as true.
        return *(byte*)((nint)info + 64) != 0;
    }

    /// <summary>
    /// Like ReleaseNestedSlotB and ReleaseNestedSlotC, frees only the handle stored 4 bytes into
    /// the holder and zeroes it.
    /// </summary>
    internal static unsafe void ReleaseNestedSlotA(boost._bi.NestedGcRootA* holder)
    {
        boost._bi.NestedGcRootValueA* slot = (boost._bi.NestedGcRootValueA*)((nint)holder + 4);
        nint handlePtr = new IntPtr(*(int*)slot);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)slot = 0;
    }

    internal static unsafe void ReleaseNestedSlotB(boost._bi.NestedGcRootB* holder)
    {
        boost._bi.NestedGcRootValueB* slot = (boost._bi.NestedGcRootValueB*)((nint)holder + 4);
        nint handlePtr = new IntPtr(*(int*)slot);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)slot = 0;
    }

    internal static unsafe void FreeDirectHandle(boost._bi.NestedGcRootValueA* slot)
    {
        nint handlePtr = new IntPtr(*(int*)slot);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)slot = 0;
    }

    internal static unsafe void FreeIndirectHandle(boost._bi.NestedGcRootValueB* slot)
    {
        nint handlePtr = new IntPtr(*(int*)slot);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)slot = 0;
    }

    /// <summary>
    /// Same pattern as CloneHandle: the target gets its own newly allocated handle to the source's
    /// object.
    /// </summary>
    [SpecialName]
    internal static unsafe boost._bi.NestedGcRootValueA* CloneNestedGcRootValueA(boost._bi.NestedGcRootValueA* target, boost._bi.NestedGcRootValueA* source)
    {
        nint sourcePtr = new IntPtr(*(int*)source);
        IntPtr clonePtr;
        GCHandle sourceHandle = (GCHandle)sourcePtr;
        clonePtr = (IntPtr)GCHandle.Alloc(sourceHandle.Target);
        *(int*)target = (int)clonePtr.ToPointer();
        return target;
    }

    internal static unsafe void ReleaseCopyableGcRoot(boost._bi.CopyableGcRoot* slot)
    {
        nint handlePtr = new IntPtr(*(int*)slot);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)slot = 0;
    }

    internal static unsafe void ReleaseAnzHandle(boost._bi.anz* slot)
    {
        nint handlePtr = new IntPtr(*(int*)slot);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)slot = 0;
    }

    /// <summary>
    /// Gives target its own handle to the source's object, so freeing one copy with
    /// ReleaseCopyableGcRoot leaves the other usable.
    /// </summary>
    [SpecialName]
    internal static unsafe boost._bi.CopyableGcRoot* CloneCopyableGcRoot(boost._bi.CopyableGcRoot* target, boost._bi.CopyableGcRoot* source)
    {
        nint sourcePtr = new IntPtr(*(int*)source);
        IntPtr clonePtr;
        GCHandle sourceHandle = (GCHandle)sourcePtr;
        clonePtr = (IntPtr)GCHandle.Alloc(sourceHandle.Target);
        *(int*)target = (int)clonePtr.ToPointer();
        return target;
    }

    internal static unsafe void ReleaseNestedSlotC(boost._bi.FunctionBufferGcRootBinder* holder)
    {
        boost._bi.NestedGcRootValueA* slot = (boost._bi.NestedGcRootValueA*)((nint)holder + 4);
        nint handlePtr = new IntPtr(*(int*)slot);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)slot = 0;
    }

    /// <summary>
    /// The bound part starts 4 bytes into the binder, and only that part is freed; the first 4
    /// bytes are not touched.
    /// </summary>
    internal static unsafe void DestroyGcRootBinderA(boost._bi.GcRootBinderA* holder)
    {
        boost._bi.GcRootBindListA* part = (boost._bi.GcRootBindListA*)((nint)holder + 4);
        FreeBoundGcRootA((boost._bi.BoundGcRootA*)part);
    }

    internal static unsafe void DestroyGcRootBindListA(boost._bi.GcRootBindListA* part)
    {
        FreeBoundGcRootA((boost._bi.BoundGcRootA*)part);
    }

    internal static unsafe void DestroyAssignableGcRootBinderA(boost._bi.AssignableGcRootBinderA* holder)
    {
        boost._bi.AssignableGcRootBindListA* part = (boost._bi.AssignableGcRootBindListA*)((nint)holder + 4);
        FreeAssignableBoundGcRootA((boost._bi.AssignableBoundGcRootA*)part);
    }

    internal static unsafe void DestroyAssignableGcRootBinderB(boost._bi.AssignableGcRootBinderB* holder)
    {
        boost._bi.AssignableGcRootBindListB* part = (boost._bi.AssignableGcRootBindListB*)((nint)holder + 4);
        FreeAssignableBoundGcRootB((boost._bi.AssignableBoundGcRootB*)part);
    }

    internal static unsafe void DestroyAssignableGcRootBindListA(boost._bi.AssignableGcRootBindListA* part)
    {
        FreeAssignableBoundGcRootA((boost._bi.AssignableBoundGcRootA*)part);
    }

    internal static unsafe void DestroyAssignableGcRootBindListB(boost._bi.AssignableGcRootBindListB* part)
    {
        FreeAssignableBoundGcRootB((boost._bi.AssignableBoundGcRootB*)part);
    }

    /// <summary>
    /// Copies the leading int as plain data, then assigns the bound part at offset 4 through
    /// AssignAssignableBoundGcRootB instead of copying its bytes, so handles inside the target are
    /// updated rather than overwritten with the source's handle values.
    /// </summary>
    [SpecialName]
    internal static unsafe boost._bi.AssignableGcRootBinderB* CopyAssignableGcRootBinderB(boost._bi.AssignableGcRootBinderB* target, boost._bi.AssignableGcRootBinderB* source)
    {
        *(int*)target = *(int*)source;
        boost._bi.AssignableGcRootBindListB* part = (boost._bi.AssignableGcRootBindListB*)((nint)target + 4);
        AssignAssignableBoundGcRootB((boost._bi.AssignableBoundGcRootB*)part, (boost._bi.AssignableBoundGcRootB*)((nint)source + 4));
        return target;
    }

    /// <summary>
    /// Mirror of CopyAssignableGcRootBinderB for the A layout: raw copy of the first int,
    /// member-wise assignment of the part at offset 4.
    /// </summary>
    [SpecialName]
    internal static unsafe boost._bi.AssignableGcRootBinderA* CopyAssignableGcRootBinderA(boost._bi.AssignableGcRootBinderA* target, boost._bi.AssignableGcRootBinderA* source)
    {
        *(int*)target = *(int*)source;
        boost._bi.AssignableGcRootBindListA* part = (boost._bi.AssignableGcRootBindListA*)((nint)target + 4);
        AssignAssignableBoundGcRootA((boost._bi.AssignableBoundGcRootA*)part, (boost._bi.AssignableBoundGcRootA*)((nint)source + 4));
        return target;
    }

    internal static unsafe void ReleaseAoqHandle(boost._bi.aoq* slot)
    {
        nint handlePtr = new IntPtr(*(int*)slot);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)slot = 0;
    }

    internal static unsafe void ReleaseAorHandle(boost._bi.aor* slot)
    {
        nint handlePtr = new IntPtr(*(int*)slot);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)slot = 0;
    }

    /// <summary>
    /// The bound buffer and the shared presentation parameters share the same address, so the
    /// buffer is released by reinterpreting it directly.
    /// </summary>
    internal static unsafe void DestroyBoundSharedView(boost._bi.BoundSharedView* buffer)
    {
        ReleaseSharedView((boost.SharedPresentationParameters*)buffer);
    }

    internal static unsafe void ReleasePresentationParams(boost._bi.BoundPresentationParameters* parameters)
    {
        DestroyViewParameters((PresentationParameters*)parameters);
    }

    internal static unsafe void ReleaseAouHandle(boost._bi.aou* slot)
    {
        nint handlePtr = new IntPtr(*(int*)slot);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)slot = 0;
    }

    internal static unsafe void DestroyBoundSharedViewAlt(boost._bi.BoundSharedViewAlt* buffer)
    {
        ReleaseSharedView((boost.SharedPresentationParameters*)buffer);
    }

    [DebuggerStepThrough]
    internal static unsafe void ReleaseAnqHandle(anq* slot)
    {
        nint handlePtr = new IntPtr(*(int*)slot);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)slot = 0;
    }

    /// <summary>
    /// Allocates a new normal handle for the list view and stores its value in the slot; it must be
    /// freed with ReleaseFileListViewHandle, or the list view stays reachable.
    /// </summary>
    internal static unsafe FileListViewHandle* AllocateFileListView(FileListViewHandle* slot, BaseFileListView t)
    {
        IntPtr handlePtr = (IntPtr)GCHandle.Alloc(t);
        *(int*)slot = (int)handlePtr.ToPointer();
        return slot;
    }

    [DebuggerStepThrough]
    internal static unsafe void ReleaseFileListViewHandle(FileListViewHandle* slot)
    {
        nint handlePtr = new IntPtr(*(int*)slot);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)slot = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe void ReleaseAoeHandle(aoe* slot)
    {
        nint handlePtr = new IntPtr(*(int*)slot);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)slot = 0;
    }

    /// <summary>
    /// The function buffer stores the bound object inline at its start, so it is destroyed in place
    /// without any offset.
    /// </summary>
    internal static unsafe void ClearFunctionBuffer2(boost.detail.function.function_buffer* function_obj_ptr)
    {
        DestroyFunctionBufferGcRootBinder((boost._bi.FunctionBufferGcRootBinder*)function_obj_ptr);
    }

    /// <summary>
    /// Destroys the bound part first. When bit 0 of flags is set the holder memory is also deleted;
    /// with flags 0 only the members are destroyed. The holder pointer is returned in both cases.
    /// </summary>
    internal static unsafe void* ReleaseAssignableGcRootBinderA(boost._bi.AssignableGcRootBinderA* holder, uint flags)
    {
        boost._bi.AssignableGcRootBindListA* part = (boost._bi.AssignableGcRootBindListA*)((nint)holder + 4);
        FreeAssignableBoundGcRootA((boost._bi.AssignableBoundGcRootA*)part);
        if ((flags & 1u) != 0u)
        {
            delete(holder);
        }
        return holder;
    }

    internal static unsafe void* ReleaseAssignableGcRootBinderB(boost._bi.AssignableGcRootBinderB* holder, uint flags)
    {
        boost._bi.AssignableGcRootBindListB* part = (boost._bi.AssignableGcRootBindListB*)((nint)holder + 4);
        FreeAssignableBoundGcRootB((boost._bi.AssignableBoundGcRootB*)part);
        if ((flags & 1u) != 0u)
        {
            delete(holder);
        }
        return holder;
    }

    /// <summary>
    /// The byte at offset 0 is the engaged flag and the value starts at offset 4. The time handles
    /// are freed only when the flag is set, and the flag is then cleared, so a second call does
    /// nothing.
    /// </summary>
    internal static unsafe void ClearTimeValue(boost.OptionalFileTime* optional)
    {
        if (*(byte*)optional != 0)
        {
            FreeFileTimeHandles((FileParameters.Time*)((nint)optional + 4));
            *(sbyte*)optional = 0;
        }
    }

    /// <summary>
    /// This optional holds nothing that needs releasing, so resetting only clears the engaged flag.
    /// </summary>
    internal static unsafe void ResetFlag(boost.aph* optional)
    {
        if (*(byte*)optional != 0)
        {
            *(sbyte*)optional = 0;
        }
    }

    /// <summary>
    /// These IsOptional helpers all read the engaged flag stored in the first byte; any nonzero
    /// value means a value is present.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsOptionalSet(boost.optional_detail.apk* optional)
    {
        return *(byte*)optional != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsOptionalEngaged(boost.optional_detail.apl* optional)
    {
        return *(byte*)optional != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsOptionalBound(boost.optional_detail.apm* optional)
    {
        return *(byte*)optional != 0;
    }

    /// <summary>
    /// The column value is stored 12 bytes into a tree node, after the node's own fields.
    /// </summary>
    internal static unsafe ColumnsManager.Column* NodeValueAddress(std.ColumnSetTree._Node* _Pnode)
    {
        return (ColumnsManager.Column*)((nint)_Pnode + 12);
    }

    /// <summary>
    /// Orders columns by their leading int only; the comparer argument is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsColumnLessThan(std.ColumnComparer* comparer, ColumnsManager.Column* _Left, ColumnsManager.Column* _Right)
    {
        return *(int*)_Left < *(int*)_Right;
    }

    internal static unsafe ColumnsManager.Column* AsColumnPointer(std.ColumnSetValue* _Val)
    {
        return (ColumnsManager.Column*)_Val;
    }

    /// <summary>
    /// Advances the iterator in place and returns the same pointer.
    /// </summary>
    internal static unsafe std.ColumnSet.const_iterator* IncrementConstIterator(std.ColumnSet.const_iterator* iterator)
    {
        IncrementColumnSetIterator(iterator);
        return iterator;
    }

    /// <summary>
    /// Always returns null whatever type is asked for; ReturnNullTypeInfoAlt does the same.
    /// </summary>
    internal static unsafe void* ReturnNullTypeInfo(boost.detail.aps* holder, type_info* type)
    {
        return null;
    }

    internal static unsafe void* ReturnNullTypeInfoAlt(boost.detail.apt* holder, type_info* type)
    {
        return null;
    }

    /// <summary>
    /// An InitialFileInfo begins with its FileName, so comparing the two records compares their
    /// file names.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareFileNames(CompareInitialFileInfo* comparer, InitialFileInfo* lhs, InitialFileInfo* rhs)
    {
        return FileNameLess((FileName*)lhs, (FileName*)rhs);
    }

    /// <summary>
    /// Boxes the current local time into the handle at offset 112 of the job; SetCompletionTime
    /// uses the handle at offset 116. The job must already own both handles.
    /// </summary>
    internal static unsafe void SetStartTime(DelayedIconJobs.DelayedIconJob* job)
    {
        ValueType now = DateTime.Now;
        nint timePtr = new IntPtr(*(int*)((nint)job + 112));
        GCHandle timeHandle = (GCHandle)timePtr;
        timeHandle.Target = now;
    }

    internal static unsafe void SetCompletionTime(DelayedIconJobs.DelayedIconJob* job)
    {
        ValueType now = DateTime.Now;
        nint timePtr = new IntPtr(*(int*)((nint)job + 116));
        GCHandle timeHandle = (GCHandle)timePtr;
        timeHandle.Target = now;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSameFileName(DelayedIconJobs.DelayedIconJob* job, InitialFileInfo* rhs)
    {
        // A job begins with its InitialFileInfo, whose own start is a FileName, so the job is
        // compared by file name without any offset.
        return FileNameEquals((FileName*)job, (FileName*)rhs);
    }

    internal static unsafe InitialFileInfo* AsInitialFileInfo(DelayedIconJobs.DelayedIconJob* job)
    {
        return (InitialFileInfo*)job;
    }

    /// <summary>
    /// Engaged flag at offset 0, job stored at offset 8. The job is destroyed before the flag is
    /// cleared; when the flag is already 0 nothing happens.
    /// </summary>
    internal static unsafe void ResetDelayedJob(boost.OptionalDelayedIconJob* optional)
    {
        if (*(byte*)optional != 0)
        {
            DestroyDelayedIconJob((DelayedIconJobs.DelayedIconJob*)((nint)optional + 8));
            *(sbyte*)optional = 0;
        }
    }

    /// <summary>
    /// Puts val into the optional. When it already holds a job, the existing one is assigned from
    /// val through MoveDelayedJob. Otherwise a copy is constructed in the storage at offset 8 and
    /// the flag is set to 1 only after that succeeds; if construction throws, the finally block
    /// releases the storage and the exception leaves the flag at 0.
    /// </summary>
    internal static unsafe boost.OptionalDelayedIconJob* EmplaceDelayedJob(boost.OptionalDelayedIconJob* optional, DelayedIconJobs.DelayedIconJob* val)
    {
        void* storage;
        DelayedIconJobs.DelayedIconJob* job;
        byte engaged = *(byte*)optional;
        if (engaged != 0)
        {
            MoveDelayedJob((DelayedIconJobs.DelayedIconJob*)((nint)optional + 8), val);
        }
        else
        {
            storage = (void*)((nint)optional + 8);
            job = (DelayedIconJobs.DelayedIconJob*)storage;
            bool constructed = false;
            try
            {
                if (storage != null)
                {
                    CopyConstructDelayedIconJob((DelayedIconJobs.DelayedIconJob*)storage, val);
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete(job, storage);
                }
            }
            *(sbyte*)optional = 1;
        }
        return optional;
    }

    /// <summary>
    /// Destroys each job from _First up to but excluding _Last, stepping 120 bytes per job. An
    /// empty range does nothing, and _Last must be a whole number of 120-byte steps from _First or
    /// the loop never meets it.
    /// </summary>
    internal static unsafe void DestroyJobRange(std.DelayedIconJobVector* allocator, DelayedIconJobs.DelayedIconJob* _First, DelayedIconJobs.DelayedIconJob* _Last)
    {
        DelayedIconJobs.DelayedIconJob* current = _First;
        if (_First != _Last)
        {
            do
            {
                DestroyDelayedIconJob(current);
                current = (DelayedIconJobs.DelayedIconJob*)((nint)current + 120);
            }
            while (current != _Last);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsJobOptionalSet(boost.optional_detail.apz* optional)
    {
        return *(byte*)optional != 0;
    }

    /// <summary>
    /// Assigns member by member rather than copying bytes. The file info is assigned first, then
    /// the start time (offset 112) and completion time (offset 116) are read out of the source's
    /// handles and boxed into the target's own handles. The target keeps its handles and the source
    /// is left unchanged.
    /// </summary>
    internal static unsafe DelayedIconJobs.DelayedIconJob* MoveDelayedJob(DelayedIconJobs.DelayedIconJob* target, DelayedIconJobs.DelayedIconJob* source)
    {
        AssignInitialFileInfo((InitialFileInfo*)target, (InitialFileInfo*)source);
        nint sourceStartPtr = new IntPtr(*(int*)((nint)source + 112));
        GCHandle sourceStartHandle = (GCHandle)sourceStartPtr;
        ValueType startTime = (ValueType)sourceStartHandle.Target;
        nint targetStartPtr = new IntPtr(*(int*)((nint)target + 112));
        GCHandle targetStartHandle = (GCHandle)targetStartPtr;
        targetStartHandle.Target = startTime;
        nint sourceEndPtr = new IntPtr(*(int*)((nint)source + 116));
        GCHandle sourceEndHandle = (GCHandle)sourceEndPtr;
        ValueType endTime = (ValueType)sourceEndHandle.Target;
        nint targetEndPtr = new IntPtr(*(int*)((nint)target + 116));
        GCHandle targetEndHandle = (GCHandle)targetEndPtr;
        targetEndHandle.Target = endTime;
        return target;
    }

    /// <summary>
    /// Deletes the buffer; the element count is not used.
    /// </summary>
    internal static unsafe void DeallocateJobBuffer(std.DelayedIconJobAllocator* allocator, DelayedIconJobs.DelayedIconJob* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Assigns each job of [_First, _Last) to the same position relative to _Dest, going from front
    /// to back, and returns the end of the destination range. For example, three jobs span 360
    /// bytes, so the result is _Dest + 360. Going front to back keeps an overlapping range correct
    /// only when _Dest lies before _First.
    /// </summary>
    internal static unsafe DelayedIconJobs.DelayedIconJob* MoveJobsForward(DelayedIconJobs.DelayedIconJob* _First, DelayedIconJobs.DelayedIconJob* _Last, DelayedIconJobs.DelayedIconJob* _Dest)
    {
        DelayedIconJobs.DelayedIconJob* result = (DelayedIconJobs.DelayedIconJob*)(((nint)_Last - (nint)_First) / 120 * 120 + (nint)_Dest);
        DelayedIconJobs.DelayedIconJob* current = _First;
        if (_First != _Last)
        {
            nint offset = (nint)_Dest - (nint)_First;
            do
            {
                MoveDelayedJob((DelayedIconJobs.DelayedIconJob*)(offset + (nint)current), current);
                current = (DelayedIconJobs.DelayedIconJob*)((nint)current + 120);
            }
            while (current != _Last);
        }
        return result;
    }

    /// <summary>
    /// Backward counterpart: _Dest marks the end of the destination, jobs are assigned from the
    /// last one down, and the result is the start of the destination. For three jobs the result is
    /// _Dest - 360. Going from the back is what keeps an overlapping range correct when the
    /// destination lies after the source.
    /// </summary>
    internal static unsafe DelayedIconJobs.DelayedIconJob* MoveJobsBackward(DelayedIconJobs.DelayedIconJob* _First, DelayedIconJobs.DelayedIconJob* _Last, DelayedIconJobs.DelayedIconJob* _Dest)
    {
        DelayedIconJobs.DelayedIconJob* result = (DelayedIconJobs.DelayedIconJob*)((nint)_Dest - ((nint)_Last - (nint)_First) / 120 * 120);
        DelayedIconJobs.DelayedIconJob* current = _Last;
        if (_First != _Last)
        {
            nint offset = (nint)_Dest - (nint)_Last;
            do
            {
                // The pointer is stepped back before use because _Last points one job past the end
                // of the range.
                current = (DelayedIconJobs.DelayedIconJob*)((nint)current - 120);
                MoveDelayedJob((DelayedIconJobs.DelayedIconJob*)(offset + (nint)current), current);
            }
            while (current != _First);
        }
        return result;
    }

    /// <summary>
    /// Copies three boxed values held in handles at offsets 0, 4 and 8 into the target's matching
    /// handles; the target's handles themselves are kept.
    /// </summary>
    internal static unsafe FileParameters.Time* AssignFileTime(FileParameters.Time* target, FileParameters.Time* source)
    {
        nint sourceFirstPtr = new IntPtr(*(int*)source);
        GCHandle sourceFirstHandle = (GCHandle)sourceFirstPtr;
        ValueType firstValue = (ValueType)sourceFirstHandle.Target;
        nint targetFirstPtr = new IntPtr(*(int*)target);
        GCHandle targetFirstHandle = (GCHandle)targetFirstPtr;
        targetFirstHandle.Target = firstValue;
        nint sourceSecondPtr = new IntPtr(*(int*)((nint)source + 4));
        GCHandle sourceSecondHandle = (GCHandle)sourceSecondPtr;
        ValueType secondValue = (ValueType)sourceSecondHandle.Target;
        nint targetSecondPtr = new IntPtr(*(int*)((nint)target + 4));
        GCHandle targetSecondHandle = (GCHandle)targetSecondPtr;
        targetSecondHandle.Target = secondValue;
        nint sourceThirdPtr = new IntPtr(*(int*)((nint)source + 8));
        GCHandle sourceThirdHandle = (GCHandle)sourceThirdPtr;
        ValueType thirdValue = (ValueType)sourceThirdHandle.Target;
        nint targetThirdPtr = new IntPtr(*(int*)((nint)target + 8));
        GCHandle targetThirdHandle = (GCHandle)targetThirdPtr;
        targetThirdHandle.Target = thirdValue;
        return target;
    }

    /// <summary>
    /// Copy-constructs _Val into the memory at _Ptr; a null _Ptr skips construction but still
    /// counts as success. If the copy throws, the finally block releases the storage before the
    /// exception propagates.
    /// </summary>
    internal static unsafe void ConstructDelayedJob(std.DelayedIconJobAllocator* allocator, DelayedIconJobs.DelayedIconJob* _Ptr, DelayedIconJobs.DelayedIconJob* _Val)
    {
        DelayedIconJobs.DelayedIconJob* job;
        void* storage = _Ptr;
        job = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                CopyConstructDelayedIconJob(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(job, storage);
            }
        }
    }

    /// <summary>
    /// The mutex is unlocked only when the byte at offset 4 is set, so a guard that never took the
    /// lock does not unlock it.
    /// </summary>
    internal static unsafe void ReleaseWinHandle(boost.MutexGuard* guard)
    {
        if (*(byte*)((nint)guard + 4) != 0)
        {
            UnlockMutex(*(int*)guard);
        }
    }

    /// <summary>
    /// The C runtime returns a pointer to its own tm buffer, which a later call may overwrite;
    /// ToUniversalTime behaves the same way.
    /// </summary>
    internal static unsafe tm* ToLocalTime(long* _Time)
    {
        return _localtime64(_Time);
    }

    internal static unsafe tm* ToUniversalTime(long* _Time)
    {
        return _gmtime64(_Time);
    }

    /// <summary>
    /// Sorts a tick count into its special cases. The value one below positive infinity means
    /// not-a-date-time, the two infinity values map to themselves, and every other value is an
    /// ordinary time.
    /// </summary>
    internal static boost.date_time.special_values ClassifySpecialValue(long v)
    {
        if (v == PosInfinityValue() - 1L)
        {
            return boost.date_time.special_values.not_a_date_time;
        }
        if (v == NegInfinityValue())
        {
            return boost.date_time.special_values.neg_infin;
        }
        if (v == PosInfinityValue())
        {
            return boost.date_time.special_values.pos_infin;
        }
        return boost.date_time.special_values.not_special;
    }

    /// <summary>
    /// Combines the parts into one count at 1,000,000 units per second, with fs added as is. If all
    /// parts are non-negative, (1, 2, 3, 500) gives ((60+2)*60+3)*1000000+500 = 3723000500. If any
    /// part is negative, every part is taken as its absolute value and the total is negated, so
    /// (-1, 2, 3, 0) gives -3723000000 rather than mixing signs.
    /// </summary>
    internal static long ToMicroseconds(int hours, int minutes, int seconds, long fs)
    {
        if (hours >= 0 && minutes >= 0 && seconds >= 0 && fs >= 0L)
        {
            return ((hours * 60L + minutes) * 60L + seconds) * 1000000L + fs;
        }
        int absHours = hours < 0 ? -hours : hours;
        int absMinutes = minutes < 0 ? -minutes : minutes;
        int absSeconds = seconds < 0 ? -seconds : seconds;
        long absFs = fs < 0L ? -fs : fs;
        return -absFs - ((absHours * 60L + absMinutes) * 60L + absSeconds) * 1000000L;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsPosInfinity(long v)
    {
        return v == PosInfinityValue();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNegInfinity(long v)
    {
        return v == NegInfinityValue();
    }

    /// <summary>
    /// Applies the standard Gregorian-to-Julian-day-number formula to year (offset 0), month
    /// (offset 2) and day (offset 4). January and February give monthShift 1 and are counted as
    /// months 10 and 11 of the previous year, so leap days fall at the end of the counted year.
    /// March maps to 0 and adds (0*153+2)/5 = 0 days, while April maps to 1 and adds (153+2)/5 = 31
    /// days.
    /// </summary>
    internal static unsafe uint ToJulianDayNumber(boost.date_time.YearMonthDay* ymd)
    {
        ushort month = *(ushort*)((nint)ymd + 2);
        ushort monthShift = (ushort)((14 - month) / 12);
        ushort shiftedYear = (ushort)((*(ushort*)ymd) - monthShift + 4800u);
        return *(ushort*)((nint)ymd + 4) + ((uint)(((ushort)(month + monthShift * 12 - 3) * 153 + 2) / 5 + shiftedYear / 400 - shiftedYear / 100) + shiftedYear * 365u + ((uint)shiftedYear >> 2)) - 32045u;
    }

    /// <summary>
    /// Stores the mutex pointer and clears the locked flag before locking, so ReleaseWinHandle
    /// unlocks only if the flag has been set after this point.
    /// </summary>
    internal static unsafe boost.MutexGuard* InitMutexGuard(boost.MutexGuard* guard, boost.mutex* m_)
    {
        *(int*)guard = (int)m_;
        *(sbyte*)((nint)guard + 4) = 0;
        LockMutexGuard(guard);
        return guard;
    }

    internal static unsafe void DestroyGcRootBinderC(boost._bi.GcRootBinderC* holder)
    {
        boost._bi.GcRootBindListC* part = (boost._bi.GcRootBindListC*)((nint)holder + 8);
        FreeBoundGcRootC((boost._bi.BoundGcRootC*)part);
    }

    internal static unsafe void DestroyGcRootBindListC(boost._bi.GcRootBindListC* part)
    {
        FreeBoundGcRootC((boost._bi.BoundGcRootC*)part);
    }

    internal static unsafe void DestroyGcRootBinderB(boost._bi.GcRootBinderB* holder)
    {
        boost._bi.GcRootBindListB* part = (boost._bi.GcRootBindListB*)((nint)holder + 4);
        FreeBoundGcRootB((boost._bi.BoundGcRootB*)part);
    }

    internal static unsafe void DestroyGcRootBindListB(boost._bi.GcRootBindListB* part)
    {
        FreeBoundGcRootB((boost._bi.BoundGcRootB*)part);
    }

    internal static unsafe void DestroyPicturesInfoBinderA(boost._bi.PicturesInfoBinderA* holder)
    {
        boost._bi.BoundPicturesInfo* part = (boost._bi.BoundPicturesInfo*)((nint)holder + 4);
        DestroyPicturesToIconInfo((PicturesToIconInfo*)part);
    }

    internal static unsafe void DestroyPicturesInfoBinderB(boost._bi.PicturesInfoBinderB* holder)
    {
        boost._bi.BoundPicturesInfo* part = (boost._bi.BoundPicturesInfo*)((nint)holder + 4);
        DestroyPicturesToIconInfo((PicturesToIconInfo*)part);
    }

    internal static unsafe void DestroyPicturesInfoBinderC(boost._bi.PicturesInfoBinderC* holder)
    {
        boost._bi.BoundPicturesInfo* part = (boost._bi.BoundPicturesInfo*)((nint)holder + 4);
        DestroyPicturesToIconInfo((PicturesToIconInfo*)part);
    }

    internal static unsafe void DestroyBoundPicturesInfo(boost._bi.BoundPicturesInfo* part)
    {
        DestroyPicturesToIconInfo((PicturesToIconInfo*)part);
    }

    /// <summary>
    /// The absolute path sits 8 bytes into the holder: 4 bytes to the bind storage, then 4 more
    /// within it.
    /// </summary>
    internal static unsafe void DestroyArjPath(boost._bi.BindHolder* holder)
    {
        boost._bi.BindTarget* path;
        boost._bi.BindStorage* storage = (boost._bi.BindStorage*)((nint)holder + 4);
        path = (boost._bi.BindTarget*)((nint)storage + 4);
        DestroyAbsolutePath((AbsolutePath*)path);
    }

    internal static unsafe void DestroyGcRootBinderD(boost._bi.GcRootBinderD* holder)
    {
        boost._bi.GcRootBindListD* part = (boost._bi.GcRootBindListD*)((nint)holder + 8);
        FreeBoundGcRootD((boost._bi.BoundGcRootD*)part);
    }

    internal static unsafe void DestroyArlPath(boost._bi.BindStorage* storage)
    {
        boost._bi.BindTarget* path = (boost._bi.BindTarget*)((nint)storage + 4);
        DestroyAbsolutePath((AbsolutePath*)path);
    }

    internal static unsafe void DestroyGcRootBindListD(boost._bi.GcRootBindListD* part)
    {
        FreeBoundGcRootD((boost._bi.BoundGcRootD*)part);
    }

    /// <summary>
    /// The file info loader is referenced through a pointer stored at offset 4 of the manager and
    /// is dereferenced without a null check.
    /// </summary>
    internal static unsafe void SetPicturesInfo(DirectoryManager* manager, PicturesToIconInfo* pictures_info)
    {
        SetLoaderPicturesInfo((FileInfoLoader*)(*(int*)((nint)manager + 4)), pictures_info);
    }

    /// <summary>
    /// The presenter is embedded at offset 192 of the manager, so its address is computed rather
    /// than loaded.
    /// </summary>
    internal static unsafe void SetPriorityGroups(DirectoryManager* manager, PriorityGroups* priorities)
    {
        SetPresenterPriorityGroups((DirectoryPresenter*)((nint)manager + 192), priorities);
    }

    internal static unsafe void SetHighlightDuration(DirectoryManager* manager, uint files_highlighting_duration_ms)
    {
        SetPresenterHighlightDuration((DirectoryPresenter*)((nint)manager + 192), files_highlighting_duration_ms);
    }

    internal static unsafe void DestroyPresentationBinder(boost._bi.PresentationBinder* holder)
    {
        boost._bi.BoundPresentationParameters* parameters;
        boost._bi.PresentationBindList* part = (boost._bi.PresentationBindList*)((nint)holder + 4);
        parameters = (boost._bi.BoundPresentationParameters*)((nint)part + 4);
        DestroyViewParameters((PresentationParameters*)parameters);
    }

    internal static unsafe void DestroyPresentationBindList(boost._bi.PresentationBindList* part)
    {
        boost._bi.BoundPresentationParameters* parameters = (boost._bi.BoundPresentationParameters*)((nint)part + 4);
        DestroyViewParameters((PresentationParameters*)parameters);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasRunningWorker(DirectoryManager* manager)
    {
        // The worker thread is embedded at offset 1176 of the manager.
        return IsWorkerThreadAlive((WorkerThread*)((nint)manager + 1176));
    }

    internal static unsafe DirectoryPresenter* GetPresenter(DirectoryManager* manager)
    {
        return (DirectoryPresenter*)((nint)manager + 192);
    }

    internal static unsafe DirectoryPresenter* GetPresenterReference(DirectoryManager* manager)
    {
        return (DirectoryPresenter*)((nint)manager + 192);
    }

    /// <summary>
    /// Tears down three members in a fixed order: the shell watcher (offset 12), then the directory
    /// watcher (offset 8), then the file info loader (offset 4). Each one is stopped before it is
    /// deleted, and its slot is zeroed whether or not it existed, so a second call skips all three.
    /// COM is uninitialized last, after the members are gone.
    /// </summary>
    internal static unsafe void ShutdownDirectoryManager(DirectoryManager* manager)
    {
        uint shellWatcherAddress = (uint)(*(int*)((nint)manager + 12));
        if (0u != shellWatcherAddress)
        {
            ShellDirectoryWatcher* shellWatcher = (ShellDirectoryWatcher*)shellWatcherAddress;
            StopShellDirectoryWatcher(shellWatcher);
            delete(shellWatcher);
        }
        *(int*)((nint)manager + 12) = 0;
        uint watcherAddress = (uint)(*(int*)((nint)manager + 8));
        if (0u != watcherAddress)
        {
            DirectoryWatcher* watcher = (DirectoryWatcher*)watcherAddress;
            StopDirectoryWatcher(watcher);
            delete(watcher);
        }
        *(int*)((nint)manager + 8) = 0;
        uint loaderAddress = (uint)(*(int*)((nint)manager + 4));
        if (0u != loaderAddress)
        {
            FileInfoLoader* loader = (FileInfoLoader*)loaderAddress;
            StopFileInfoLoader(loader);
            delete(loader);
        }
        *(int*)((nint)manager + 4) = 0;
        CoUninitialize();
    }

    /// <summary>
    /// Reads the watcher through the pointer at offset 8, which ShutdownDirectoryManager sets to 0.
    /// </summary>
    internal static unsafe void ConfigureWatcher(DirectoryManager* manager, [MarshalAs(UnmanagedType.U1)] bool include_subdirectories)
    {
        SetIncludeSubdirectories((DirectoryWatcher*)(*(int*)((nint)manager + 8)), include_subdirectories);
    }

    internal static unsafe void RevealFile(DirectoryManager* manager, AbsolutePath* file)
    {
        SelectAndRevealFile((DirectoryPresenter*)((nint)manager + 192), file);
    }

    /// <summary>
    /// Sizes on disk are always filled in, but folder sizes only when the flag byte at offset 1 of
    /// the manager is nonzero. Both calls go to the loader stored at offset 4.
    /// </summary>
    internal static unsafe void RefreshContents(DirectoryManager* manager, std.FileInfoVector* contents)
    {
        FillSizesOnDisk((FileInfoLoader*)(*(int*)((nint)manager + 4)), contents);
        if (*(byte*)((nint)manager + 1) != 0)
        {
            FillFolderSizes((FileInfoLoader*)(*(int*)((nint)manager + 4)), contents);
        }
    }
}
