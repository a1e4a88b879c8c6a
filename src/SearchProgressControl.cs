using System;
using System.Drawing;
using System.Windows.Forms;

internal partial class SearchProgressControl : Control
{
    private readonly SearchResultsHandle dirs;
    private readonly SearchResultsHandle files;
    private readonly Timer update_timer;
    private readonly Random random;

    private unsafe void release() => update_timer.Tick -= new EventHandler(on_update_timer);

    /// <summary>
    /// Enlarges the control to 50 pixels in height and starts the animation timer.
    /// </summary>
    public unsafe void expand()
    {
        Height = 50;
        update_timer.Enabled = true;
    }
    private unsafe void draw_file(Graphics g, SearchProgressControlPathInfo* info, Color c)
    {
        using (var p = new Pen(c))
        {
            // Draws a 6x6 circle centred on the point; for example x=10 spans 7 to 13.
            g.DrawEllipse(p, info->x - 3, info->y - 3, 6, 6);
        }
    }

    /// <summary>
    /// Order: unhook the tick, dispose the base control, stop the timer, then free the native
    /// result lists; the finally blocks ensure each step still runs.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            try
            {
                release();
            }
            finally
            {
                try
                {
                    base.Dispose(true);
                }
                finally
                {
                    try
                    {
                        update_timer.Dispose();
                    }
                    finally
                    {
                        try
                        {
                            files.Dispose();
                        }
                        finally
                        {
                            dirs.Dispose();
                        }
                    }
                }
            }
        }
        else
        {
            base.Dispose(false);
        }
    }
}

/// <summary>
/// One found path (a native wide string) and where the animation drew it.
/// </summary>
internal unsafe struct SearchProgressControlPathInfo
{
    public fixed byte path[28];
    public int x;
    public int y;
}

internal partial class SearchProgressControl
{
    private void on_update_timer(object sender, EventArgs e)
    {
        throw new NotImplementedException();
    }
}
