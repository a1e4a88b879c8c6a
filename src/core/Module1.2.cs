using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void AdjustConstIterator(std.ConstIteratorBase.const_iterator* iterator)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void AdvanceGetPointer(std.StreamBufferBase* streamBase, int off)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void AdvancePutPointer(std.StreamBufferBase* streamBase, int off)
    {
        throw new NotImplementedException();
    }

    internal static unsafe byte* AllocateBytes(std.ByteAllocatorB* arg0, uint _Capacity)
    {
        throw new NotImplementedException();
    }

    internal static unsafe boost.ElementHandle* AllocateElementHandles(std.ByteAllocator* arg0, uint _Capacity)
    {
        throw new NotImplementedException();
    }

    internal static unsafe DeletableIcon* AllocateIcons(std.ElementAllocator* arg0, uint _Capacity)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ClearColumnList(std.ConstIteratorBase* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ClearPointerVector(std.NativeViewIconList* target)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.2.cs:322, Module1.2.cs:350 ret:num:int
    internal static unsafe int CopyConstructElementHandles(std.NativeViewIconList* target, boost.ElementHandle* middle, boost.ElementHandle* arg2, boost.ElementHandle* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void CopyConstructRecord(boost.io.detail.RecordEntry* _Ptr, boost.io.detail.RecordEntry* _Val)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.2.cs:285, Module1.2.cs:321 ret:void
    internal static unsafe boost.ElementHandle* CopyElementHandles(boost.ElementHandle* arg0, boost.ElementHandle* middle, boost.ElementHandle* arg2)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void CopyLocale(std.locale* locale, std.locale* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void CopyNarrowString(std.NarrowStdString* arg0, std.NarrowStdString* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void CopyOptionalLocale(boost.optional_detail.OptionalLocale* arg0, boost.LocaleHolder* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void CopyReferenceValue(PresentationParametersList.ReferenceValue* _Ptr, PresentationParametersList.ReferenceValue* _Val)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void DeallocateChars(std.VectorAllocator* arg0, void* arg1, uint arg2)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void DestroyBadCast(std.bad_cast* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void DestroyLocale(std.locale* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void DestroyObjectBase(boost.ObjectBase* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void DestroyRecord(boost.io.detail.RecordEntry* current)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.2.cs:765, Module1.2.cs:778, Module1.2.cs:867, Module1.2.cs:893 ret:num:nint
    internal static unsafe void* GetBufferStart(std.StreamBufferBase* streamBase)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int GetEndOfFile()
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.2.cs:849, Module1.2.cs:890 ret:num:nint
    internal static unsafe sbyte* GetGetEnd(std.StreamBufferBase* streamBase)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.2.cs:750, Module1.2.cs:758, Module1.2.cs:764, Module1.2.cs:775 ret:ptr
    internal static unsafe void* GetGetPointer(std.StreamBufferBase* streamBase)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int GetMaxStreamSize()
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.2.cs:804, Module1.2.cs:816, Module1.2.cs:1149 ret:num:nint
    internal static unsafe int GetPutBase(std.StreamBufferBase* streamBase)
    {
        throw new NotImplementedException();
    }

    internal static unsafe sbyte* GetPutEnd(std.StreamBufferBase* streamBase)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.2.cs:743, Module1.2.cs:743, Module1.2.cs:745, Module1.2.cs:781 ret:ptr
    internal static unsafe void* GetPutPointer(std.StreamBufferBase* streamBase)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void InitDeletableIcon(DeletableIcon* _Ptr, DeletableIcon* _Val)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void InitNarrowString(std.NarrowStdString* arg0, uint arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe bool IsCharacterClass(std.CharacterFacet* fac, int arg1, sbyte c)
    {
        throw new NotImplementedException();
    }

    internal static unsafe sbyte NarrowCharacter(std.CharacterFacet* fac, sbyte c, sbyte deflt)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ReleaseElementHandle(boost.ElementHandle* current)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ResetStreamImpl(boost.StreamImpl* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void SetGetArea(std.StreamBufferBase* streamBase, void* arg1, void* arg2, sbyte* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void SetGetArea(std.StreamBufferBase* streamBase, void* arg1, void* arg2, void* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void SetPutArea(std.StreamBufferBase* streamBase, void* arg1, void* arg2)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ThrowIconVectorTooLong()
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ThrowPointerVectorTooLong()
    {
        throw new NotImplementedException();
    }

    internal static unsafe int ToIntType(void* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void WriteUnsignedShort(std.OutputStream* os, ushort arg1)
    {
        throw new NotImplementedException();
    }

    internal static void OnProcessExit3()
    {
        throw new NotImplementedException();
    }
}
