using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void AddError(TestErrors* errors, std.NativeWideString* error)
    {
        throw new NotImplementedException();
    }

    internal static unsafe std.ListNodeBase._Node* AllocateNodeArray(uint _Count, int arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe bool CompareAbsolutePath(int arg0, AbsolutePath* operand)
    {
        throw new NotImplementedException();
    }

    internal static unsafe bool CompareServerName(int arg0, ServerName* operand)
    {
        throw new NotImplementedException();
    }

    internal static unsafe boost.BoostPathBuilder* ConvertAdiValue(boost.BoostPathBuilder* builder, double* x)
    {
        throw new NotImplementedException();
    }

    internal static unsafe boost.DoubleConverter* ConvertHcValue(boost.DoubleConverter* converter, double* x)
    {
        throw new NotImplementedException();
    }

    internal static unsafe FileName* DereferenceArrayIterator(std.ArrayIterator* iterator)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void FreeEyStorage(std.ContainerBase* arg0)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.15.cs:413, Module1.15.cs:444 ret:bool
    internal static unsafe bool FvEquals(std.FileList* _Left, std.FileList* _Right)
    {
        throw new NotImplementedException();
    }

    internal static unsafe bool FvLess(std.FileList* arg0, std.FileList* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe AbsolutePath* GetAbsolutePath(void* storage)
    {
        throw new NotImplementedException();
    }

    internal static unsafe boost.detail.variant.AbsolutePathStorage* GetGcStorage(void* storage)
    {
        throw new NotImplementedException();
    }

    internal static unsafe uint GetMaxElementCount(std.ValueAllocator* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe ServerName* GetServerName(void* storage)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.15.cs:997 ret:ptr
    internal static unsafe void* PlacementAllocate(uint arg0, void* _Ptr2)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void PushBackPrefix(std.NodeList* arg0, std.NativeWideString* prefix)
    {
        throw new NotImplementedException();
    }

    internal static unsafe AbsolutePath* ReadAbsolutePath(boost.detail.variant.AbsolutePathStorage* operand)
    {
        throw new NotImplementedException();
    }

    internal static unsafe ServerName* ReadServerName(boost.detail.variant.ServerNameStorage* operand)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void RemoveErrorPrefix(int arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe AbsolutePath* ReturnNullAbsolutePath()
    {
        throw new NotImplementedException();
    }

    internal static unsafe ServerName* ReturnNullServerName()
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ValidateConversion(double s)
    {
        throw new NotImplementedException();
    }

    internal static unsafe AbsolutePath* VisitAbsolutePathFirst(int internal_which, boost.detail.variant.AbsolutePathGetter* visitor, void* storage, void* arg3, boost.PathVariant.has_fallback_type_ no_backup_flag, int arg5)
    {
        throw new NotImplementedException();
    }

    internal static unsafe AbsolutePath* VisitAbsolutePathSecond(int internal_which, boost.detail.variant.AbsolutePathGetter* visitor, void* storage, void* arg3, boost.PathVariant.has_fallback_type_ no_backup_flag, int arg5)
    {
        throw new NotImplementedException();
    }

    internal static unsafe AbsolutePath* VisitAbsolutePathVariant(int internal_which, int logical_which, boost.detail.variant.AbsolutePathGetter* visitor, void* storage)
    {
        throw new NotImplementedException();
    }

    internal static unsafe ServerName* VisitServerNameFirst(int internal_which, boost.detail.variant.ServerVisitor* visitor, void* storage, void* arg3, boost.PathVariant.has_fallback_type_ no_backup_flag, int arg5)
    {
        throw new NotImplementedException();
    }

    internal static unsafe ServerName* VisitServerNameFirstWithFallback(int internal_which, boost.detail.variant.ServerNameGetter* visitor, void* storage, void* arg3, boost.PathVariant.has_fallback_type_ no_backup_flag, int arg5)
    {
        throw new NotImplementedException();
    }

    internal static unsafe ServerName* VisitServerNameSecond(int internal_which, boost.detail.variant.ServerVisitor* visitor, void* storage, void* arg3, boost.PathVariant.has_fallback_type_ no_backup_flag, int arg5)
    {
        throw new NotImplementedException();
    }

    internal static unsafe ServerName* VisitServerNameSecondWithFallback(int internal_which, boost.detail.variant.ServerNameGetter* visitor, void* storage, void* arg3, boost.PathVariant.has_fallback_type_ no_backup_flag, int arg5)
    {
        throw new NotImplementedException();
    }

    internal static unsafe ServerName* VisitServerNameVariant(int internal_which, int logical_which, boost.detail.variant.ServerNameGetter* visitor, void* storage)
    {
        throw new NotImplementedException();
    }

    internal static unsafe boost.detail.variant.ServerNameStorage* GetServerNameStorage(void* storage)
    {
        throw new NotImplementedException();
    }

    internal static unsafe std.IteratorBase* InitIteratorBase(std.IteratorBase* iterator)
    {
        throw new NotImplementedException();
    }
}
