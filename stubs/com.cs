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

    internal static unsafe void CoInitialize(void* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void CoUninitialize()
    {
        throw new NotImplementedException();
    }

    internal static unsafe int SafeArrayDestroy(int arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int SafeArrayGetVartype(tagSAFEARRAY* psaArray, ushort* pvtType)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int SafeArrayUnlock(uint array)
    {
        throw new NotImplementedException();
    }

    internal static unsafe char* SysAllocString(char* pSrc)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void SysFreeString(int arg0)
    {
        throw new NotImplementedException();
    }
}
