// Stand-ins for the COM and OLE automation calls that the native core imports.
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void CoInitialize(void* arg0)
    {
        throw new NotImplementedException();
    }

    /// <summary>There is no COM apartment here to leave.</summary>
    internal static unsafe void CoUninitialize()
    {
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
