using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void mvs(DetachedFileListListParams* obj0, DetachedFileListListParams* thisRef)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void mvx(DetachedFileListListParams* thisRef)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void mwn(boost.SmartPointerStruct* thisRef)
    {
        throw new NotImplementedException();
    }
}
