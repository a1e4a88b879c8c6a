using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void* AsVoidPointer(boost.VariantStorage* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void CopyIteratorBaseFrom(std._Iterator_base_aux* arg0, std._Container_base_aux* _Pvector)
    {
        throw new NotImplementedException();
    }

    internal static unsafe RelativePath* GetOptionalPath(boost.optional_detail.OptionalPath* a)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void* GetStoragePointer(boost.VariantStorage* storage)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void mzx(boost.PathVariant* arg0, boost.PathVariant* path)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void omp(std.OutputStream* os, sbyte* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void orm(std.CharSequence* arg0, char* _Val)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void SetWhichIndex(boost.PathVariant* a, int which)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void SwapBytes(sbyte* _Left, sbyte* _Right)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int ToOrdinal(boost.PathVariant* a)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vvb(std.acg* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vvh()
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vvm(sbyte* _First, sbyte* _Last, std.VectorAllocator* arg2)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vvn(sbyte* _Ptr, uint _Count, sbyte* _Val, std.VectorAllocator* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vwh(sbyte* _First, uint _Count, sbyte* _Val)
    {
        throw new NotImplementedException();
    }

    internal static unsafe char* vwv(std.IterCursor _First, std.IterCursor _Last, char* _Ptr, std.CharacterAllocator* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe sbyte* vww(sbyte* _First, sbyte* _Last, sbyte* _Ptr, std.VectorAllocator* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe sbyte* vwx(std.ByteIterator _First, std.ByteIterator _Last, sbyte* _Ptr, std.VectorAllocator* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe sbyte* vxd(sbyte* _First, sbyte* _Last, sbyte* _Dest, std.VectorAllocator* _Al)
    {
        throw new NotImplementedException();
    }

    internal static unsafe boost.BoostPathBuilder* vxj(boost.BoostPathBuilder* a, sbyte** x)
    {
        throw new NotImplementedException();
    }

    internal static unsafe boost.BoostPathBuilder* vxk(boost.BoostPathBuilder* a, int* x)
    {
        throw new NotImplementedException();
    }

    internal static unsafe bool vxw(std.NativeWideString* path)
    {
        throw new NotImplementedException();
    }

    internal static unsafe bool vxx(std.NativeWideString* path)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.14.cs:577, Module1.14.cs:581 ret:bool
    internal static unsafe bool vze(boost.PathVariant* arg0, boost.PathVariant* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vzh(boost.PathVariant* arg0, AbsolutePath* path)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vzi(boost.PathVariant* arg0, ServerName* path)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int vzu(void* storage, ServerName* operand)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int vzv(void* storage, AbsolutePath* operand)
    {
        throw new NotImplementedException();
    }

    internal static unsafe bool vzz(int internal_which, int logical_which, boost.detail.variant.ConstVisitor* visitor, void* storage)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wac(int internal_which, int logical_which, boost.detail.variant.MutableVisitor* visitor, void* storage)
    {
        throw new NotImplementedException();
    }

    internal static unsafe AbsolutePath* wae(int internal_which, int logical_which, boost.detail.variant.PathVisitor* visitor, void* storage)
    {
        throw new NotImplementedException();
    }

    internal static unsafe ServerName* waf(int internal_which, int logical_which, boost.detail.variant.ServerVisitor* visitor, void* storage)
    {
        throw new NotImplementedException();
    }

    internal static unsafe bool wah(int internal_which, boost.detail.variant.ConstVisitor* visitor, void* storage, void* arg3, boost.PathVariant.has_fallback_type_ no_backup_flag, int arg5)
    {
        throw new NotImplementedException();
    }

    internal static unsafe bool wai(int internal_which, boost.detail.variant.ConstVisitor* visitor, void* storage, void* arg3, boost.PathVariant.has_fallback_type_ no_backup_flag, int arg5)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wan(int internal_which, boost.detail.variant.MutableVisitor* visitor, void* storage, void* arg3, boost.PathVariant.has_fallback_type_ no_backup_flag, int arg5)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wao(int internal_which, boost.detail.variant.MutableVisitor* visitor, void* storage, void* arg3, boost.PathVariant.has_fallback_type_ no_backup_flag, int arg5)
    {
        throw new NotImplementedException();
    }

    internal static unsafe AbsolutePath* wat(int internal_which, boost.detail.variant.PathVisitor* visitor, void* storage, void* arg3, boost.PathVariant.has_fallback_type_ no_backup_flag, int arg5)
    {
        throw new NotImplementedException();
    }

    internal static unsafe AbsolutePath* wau(int internal_which, boost.detail.variant.PathVisitor* visitor, void* storage, void* arg3, boost.PathVariant.has_fallback_type_ no_backup_flag, int arg5)
    {
        throw new NotImplementedException();
    }

    internal static unsafe bool wdq(std.NativeWideString* path)
    {
        throw new NotImplementedException();
    }

    internal static unsafe sbyte* wvh(std.VectorAllocator* arg0, uint _Capacity)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wvm(std.OutputStream* os, int arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wxi(std.VectorAllocator* arg0, sbyte* arg1, uint arg2)
    {
        throw new NotImplementedException();
    }

    internal static unsafe uint wzr(std.VectorAllocator* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe std.BaseIterator* AdvanceIterator(std.BaseIterator* iterator, int _Off)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ResetIteratorBase(std._Iterator_base_aux* iterator)
    {
        throw new NotImplementedException();
    }
}
