// Stand-ins for the COM and OLE automation calls that the native core imports.
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// IUnknown::Release. An interface pointer here is a native block: +0 a GCHandle to the managed
    /// object behind it, +4 its reference count. The last release lets go of the object (disposing
    /// it when it can be) and frees the block. Returns the references left.
    /// </summary>
    internal static unsafe uint IUnknown_Release(void* unknown)
    {
        int left = System.Threading.Interlocked.Decrement(ref *(int*)((byte*)unknown + 4));
        if (left == 0)
        {
            GCHandle handle = GCHandle.FromIntPtr((IntPtr)(*(int*)unknown));
            (handle.Target as IDisposable)?.Dispose();
            handle.Free();
            delete(unknown);
        }
        return (uint)left;
    }

    private const int E_INVALIDARG = unchecked((int)0x80070057), E_UNEXPECTED = unchecked((int)0x8000FFFF), DISP_E_ARRAYISLOCKED = unchecked((int)0x8002000D);

    /// <summary>How many times COM was initialized on this thread and not yet uninitialized.</summary>
    [ThreadStatic] private static int com_initializations;

    /// <summary>S_OK for the first initialization on a thread, S_FALSE (1) when it already was.</summary>
    internal static unsafe int CoInitialize(void* reserved)
    {
        return com_initializations++ == 0 ? 0 : 1;
    }

    internal static void CoUninitialize()
    {
        if (com_initializations > 0)
            com_initializations--;
    }

    // A SAFEARRAY (32-bit): +0 cDims, +2 fFeatures, +4 cbElements, +8 cLocks, +12 pvData, +16 one
    // (cElements, lLbound) pair per dimension. As on Windows its descriptor is allocated with 16
    // hidden bytes before it: the IID under FADF_HAVEIID (0x40), the VARTYPE at -4 under
    // FADF_HAVEVARTYPE (0x80). FADF_AUTO, FADF_STATIC and FADF_EMBEDDED (1, 2, 4) mark memory the
    // array does not own; FADF_CREATEVECTOR (0x2000) data shares the descriptor's block.

    /// <summary>Frees an unlocked array: its strings under FADF_BSTR (0x100), its data and its descriptor.</summary>
    internal static unsafe int SafeArrayDestroy(int psa)
    {
        byte* array = (byte*)(uint)psa;
        if (array == null)
            return 0;
        if (*(uint*)(array + 8) != 0)
            return DISP_E_ARRAYISLOCKED;
        ushort features = *(ushort*)(array + 2);
        void* data = (void*)*(uint*)(array + 12);
        if (data != null)
        {
            if ((features & 0x100) != 0)
            {
                uint count = 1;
                for (int i = 0; i < *(ushort*)array; i++)
                    count *= *(uint*)(array + 16 + 8 * i);
                for (uint i = 0; i < count; i++)
                    SysFreeString(((int*)data)[i]);
            }
            if ((features & 0x2007) == 0)
                delete(data);
        }
        if ((features & 7) == 0)
            delete(array - 16);
        return 0;
    }

    /// <summary>VT_RECORD under FADF_RECORD, VT_UNKNOWN under FADF_HAVEIID, else the stored VARTYPE.</summary>
    internal static unsafe int SafeArrayGetVartype(tagSAFEARRAY* psaArray, ushort* pvtType)
    {
        if (psaArray == null || pvtType == null)
            return E_INVALIDARG;
        ushort features = *(ushort*)((byte*)psaArray + 2);
        if ((features & 0x20) != 0)
            *pvtType = 36;
        else if ((features & 0x40) != 0)
            *pvtType = 13;
        else if ((features & 0x80) != 0)
            *pvtType = *(ushort*)((byte*)psaArray - 4);
        else
            return E_INVALIDARG;
        return 0;
    }

    internal static unsafe int SafeArrayUnlock(uint array)
    {
        if (array == 0)
            return E_INVALIDARG;
        uint* locks = (uint*)(array + 8);
        if (*locks == 0)
            return E_UNEXPECTED;
        (*locks)--;
        return 0;
    }

    /// <summary>A BSTR: the byte length in the 4 bytes before the characters, a terminator after them.</summary>
    internal static unsafe char* SysAllocString(char* pSrc)
    {
        if (pSrc == null)
            return null;
        uint length = 0;
        while (pSrc[length] != '\0')
            length++;
        byte* block = (byte*)@new(4 + (length + 1) * 2);
        *(uint*)block = length * 2;
        Buffer.MemoryCopy(pSrc, block + 4, (length + 1) * 2, length * 2);
        return (char*)(block + 4);
    }

    internal static unsafe void SysFreeString(int bstr)
    {
        if (bstr != 0)
            delete((byte*)(uint)bstr - 4);
    }

    internal static unsafe int SafeArrayLock(uint array)
    {
        if (array == 0)
            return E_INVALIDARG;
        (*(uint*)(array + 8))++;
        return 0;
    }

    /// <summary>
    /// A copy of the array in new blocks of its own, unlocked, its strings copied under FADF_BSTR;
    /// its address goes to the 4-byte slot at ppsaOut.
    /// </summary>
    internal static unsafe int SafeArrayCopy(tagSAFEARRAY* psa, uint* ppsaOut)
    {
        *ppsaOut = 0;
        if (psa == null)
            return 0;
        byte* source = (byte*)psa;
        uint descriptor = 16 + 16 + 8u * *(ushort*)source, count = 1, size = *(uint*)(source + 4);
        for (int i = 0; i < *(ushort*)source; i++)
            count *= *(uint*)(source + 16 + 8 * i);
        byte* array = (byte*)@new(descriptor) + 16;
        Buffer.MemoryCopy(source - 16, array - 16, descriptor, descriptor);
        *(ushort*)(array + 2) &= unchecked((ushort)~0x2007);
        *(uint*)(array + 8) = 0;
        byte* data = (byte*)@new(count * size);
        *(uint*)(array + 12) = (uint)data;
        Buffer.MemoryCopy((void*)*(uint*)(source + 12), data, count * size, count * size);
        if ((*(ushort*)(array + 2) & 0x100) != 0)
            for (uint i = 0; i < count; i++)
                ((int*)data)[i] = (int)SysAllocString((char*)((int*)data)[i]);
        *ppsaOut = (uint)array;
        return 0;
    }
}
