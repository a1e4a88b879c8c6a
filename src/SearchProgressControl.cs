/*
 * Animates a running search. dirs and files are native lists of 36-byte entries, each a copy of a
 * found path plus the point where its circle is drawn. Because the point is chosen once when the
 * entry is added, every repaint draws the circle in the same place. The timer stops when
 * take_search_progress reports the end. Dispose unhooks Tick before it disposes the timer and both
 * lists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal partial class SearchProgressControl : Control
{
    /// <summary>
    /// Folders found, drawn in goldenrod.
    /// </summary>
    private readonly SearchResultsHandle dirs;
    /// <summary>
    /// Files found, drawn in the highlight color.
    /// </summary>
    private readonly SearchResultsHandle files;
    private readonly Timer update_timer;
    /// <summary>
    /// Seeded once, then used to place each new circle.
    /// </summary>
    private readonly Random random;

    /// <summary>
    /// Detaches the tick handler so the timer can no longer call into this control.
    /// </summary>
    private unsafe void release() => update_timer.Tick -= new EventHandler(on_update_timer);

    public unsafe void expand()
    {
        // The control stays at height 0 until this call, and OnPaint draws nothing while it does;
        // the timer starts only here.
        Height = 50;
        update_timer.Enabled = true;
    }
    private unsafe void draw_file(Graphics g, SearchProgressControlPathInfo* info, Color c)
    {
        using (var p = new Pen(c))
        {
            // A circle 6 pixels across, centred on the entry's point.
            g.DrawEllipse(p, info->x - 3, info->y - 3, 6, 6);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Each step sits in a finally, so a failure in one disposal does not skip the rest:
            // handler, base control, timer, files, dirs.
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
    /// <summary>
    /// 28 bytes of native wide string, then x at +28 and y at +32, which makes the 36-byte entry
    /// that on_update_timer and draw_list step by.
    /// </summary>
    public fixed byte path[28];
    public int x;
    public int y;
}

/// <summary>
/// Shows a search at work: collapsed until expand, then each tick of its timer takes the
/// search's progress, draws every folder (dirs) and file (files) found so far as a small circle
/// at a random place, and tells how many were searched, until the search ends.
/// </summary>
internal partial class SearchProgressControl
{
    private unsafe SearchController* controller;
    private uint folders_searched;
    private uint files_searched;

    public unsafe SearchProgressControl(SearchController* controller)
    {
        this.controller = controller;
        // Both lists start as 24-byte native list blocks.
        dirs = new SearchResultsHandle((std.NativeResultList*)Module1.@new(24));
        files = new SearchResultsHandle((std.NativeResultList*)Module1.@new(24));
        random = new Random();
        update_timer = new Timer();
        // The timer ticks every 100 ms.
        update_timer.Interval = 100;
        update_timer.Tick += new EventHandler(on_update_timer);
        DoubleBuffered = true;
        Dock = DockStyle.Top;
        // Docked to the top, but collapsed to zero height until expand.
        Height = 0;
    }

    /// <summary>The folders (+0) and files (+24) found go to dirs and files; those searched (+48, +72) are counted.</summary>
    private unsafe void on_update_timer(object sender, EventArgs e)
    {
        // A 96-byte SearchProgress. The finally block destroys and frees it even when copying the
        // paths throws.
        SearchProgress* progress = (SearchProgress*)Module1.@new(96);
        try
        {
            // True ends the search. This tick's results are still drawn, but the timer does not
            // tick again.
            if (Module1.take_search_progress(controller, progress))
                update_timer.Enabled = false;
            for (int i = 0; i < 2; i++)
            {
                // Found list i sits at +24*i. Its int at +12 marks where its 56-byte paths begin
                // and its int at +16 where they end.
                uint* paths = (uint*)((byte*)progress + 24 * i);
                std.NativeResultList* list = (i == 0 ? dirs : files).op_MemberSelection();
                // Each 56-byte AbsolutePath is copied into a new 36-byte entry, and the progress
                // block can then be freed.
                for (uint path = paths[3]; path != paths[4]; path += 56)
                {
                    SearchProgressControlPathInfo* info = (SearchProgressControlPathInfo*)Module1.vector_append_slot(list, 36);
                    Module1.cli_to_wstring((std.NativeWideString*)info, Module1.absolute_path_to_cli((AbsolutePath*)path));
                    // Gives a random point at least 3 pixels inside the control. With a width of
                    // 100, x falls between 3 and 96. Math.Max keeps the upper bound above 3, so a
                    // width under 7 gives x = 3.
                    info->x = random.Next(3, Math.Max(4, Width - 3));
                    info->y = random.Next(3, Math.Max(4, Height - 3));
                }
            }
            // The searched lists at +48 and +72 are only counted, not kept. Their begin and end
            // fall at ints 3 and 4 (+60, +64) and at ints 9 and 10 (+84, +88).
            uint* counts = (uint*)((byte*)progress + 48);
            // Each path takes 56 bytes, so a span of 168 bytes adds 3 folders.
            folders_searched += (counts[4] - counts[3]) / 56;
            files_searched += (counts[10] - counts[9]) / 56;
        }
        finally
        {
            Module1.destroy_search_progress(progress);
            Module1.delete(progress);
        }
        // Repaints so the new circles and counts appear.
        Invalidate();
    }

    protected override unsafe void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        // Nothing is drawn while the control is collapsed.
        if (Height == 0)
            return;
        draw_list(e.Graphics, dirs, Color.Goldenrod);
        draw_list(e.Graphics, files, SystemColors.Highlight);
        string searched = String.Format("{0:N0} folders and {1:N0} files searched", folders_searched, files_searched);
        // Sized to the text and placed at the bottom left, 2 pixels in from the edges.
        Rectangle place = new Rectangle(new Point(2, Height - Font.Height - 2), TextRenderer.MeasureText(searched, Font));
        // The background is filled first so no circles show through the text.
        using (Brush back = new SolidBrush(BackColor))
            e.Graphics.FillRectangle(back, place);
        TextRenderer.DrawText(e.Graphics, searched, Font, place.Location, SystemColors.GrayText);
    }

    private unsafe void draw_list(Graphics g, SearchResultsHandle list, Color c)
    {
        // The list's int at +12 marks where its entries begin and the int at +16 where they end,
        // stepping 36 bytes per entry.
        uint* fields = (uint*)list.op_MemberSelection();
        for (uint info = fields[3]; info != fields[4]; info += 36)
            draw_file(g, (SearchProgressControlPathInfo*)info, c);
    }
}
