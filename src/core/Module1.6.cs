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

    /// <summary>
    /// One edge's scroller (see files.cs) with the pointer at p, in client coordinates: near its
    /// edge for 300 ms, the control scrolls a line, and again every 100 ms while the pointer stays;
    /// away from the edge, the time restarts.
    /// </summary>
    internal static unsafe void qan(AutoScrollHelper.Scroller* arg0, System.Drawing.Point p)
    {
        System.Windows.Forms.Control control = (System.Windows.Forms.Control)((GCHandle)new IntPtr(*(int*)arg0)).Target;
        System.Drawing.Size size = control.ClientSize;
        int edge = *(int*)((byte*)arg0 + 12);
        int distance = edge == 0 ? p.Y : edge == 1 ? size.Height - 1 - p.Y : edge == 2 ? p.X : size.Width - 1 - p.X;
        bool near = p.X >= 0 && p.Y >= 0 && p.X < size.Width && p.Y < size.Height && distance < scroll_zone;
        GCHandle time = (GCHandle)new IntPtr(*(int*)((byte*)arg0 + 60));
        if (!near)
        {
            *((byte*)arg0 + 56) = 0;
            time.Target = DateTime.Now;
        }
        else if ((DateTime.Now - (DateTime)time.Target).TotalMilliseconds >= (*((byte*)arg0 + 56) != 0 ? 100 : 300))
            NotifyScrollAndStamp(arg0);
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
