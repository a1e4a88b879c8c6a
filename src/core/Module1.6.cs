using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void mem(PicturesToIconInfo* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void mkh(boost.dg* ptr)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void mvt(PresentationParameters* ptr)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void qan(AutoScrollHelper.Scroller* arg0, System.Drawing.Point p)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void qcq(boost._bi.aod* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void qcy(boost._bi.aon* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void qcz(boost._bi.aoo* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void qdd(boost._bi.aoo* arg0, boost._bi.aoo* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void qde(boost._bi.aon* arg0, boost._bi.aon* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void qfk(boost._bi.aoa* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void qgr(FileParameters.Time* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void qhh(std.dp.const_iterator* iterator)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void qib(DelayedIconJobs.DelayedIconJob* _Ptr, DelayedIconJobs.DelayedIconJob* val)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void qil(DelayedIconJobs.DelayedIconJob* current)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void qjc(InitialFileInfo* arg0, InitialFileInfo* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void qkn(boost.abf* guard)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void qkv(boost._bi.aqx* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void qlh(boost._bi.ard* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void qlv(boost._bi.aro* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wxu(int arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe long wxy()
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.6.cs:721, Module1.6.cs:729, Module1.6.cs:756 ret:int
    internal static unsafe long wxz()
    {
        throw new NotImplementedException();
    }
}
