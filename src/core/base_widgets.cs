using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void mwo(AutoScrollHelper* ptr)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void qmf(DirectoryManager* arg0, bool enable)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void rat(DirectoryPresenter* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void rau(DirectoryPresenter* arg0)
    {
        throw new NotImplementedException();
    }
}
