using System;
using System.Windows.Forms;

/// <summary>A list of named entries with their icons, one selected at a time.</summary>
internal partial class ViewsListView : ListView
{
    public ViewsListView()
    {
        this.MultiSelect = false;
        this.HideSelection = false;
        this.DoubleBuffered = true;
        this.Dock = DockStyle.Fill;
    }
}

/// <summary>
/// A context menu whose next opening can be cancelled, for a right click that another menu has
/// already answered.
/// </summary>
internal partial class ControllableContextMenuStrip : ContextMenuStrip
{
    private bool blocked;

    public void block_opening_once()
    {
        this.blocked = true;
    }

    protected override void OnOpening(System.ComponentModel.CancelEventArgs e)
    {
        if (this.blocked)
        {
            this.blocked = false;
            e.Cancel = true;
            return;
        }
        base.OnOpening(e);
    }
}

/// <summary>
/// The items of a menu holding the View menu's (the View menu, the lists' background menu) that
/// change with the active list: the monitor check marks and the Views submenu.
/// </summary>
internal partial class ContextMenuHelper : IDisposable
{
    public ToolStripMenuItem monitor_normal;
    public ToolStripMenuItem check_subdirectories;
    public ToolStripMenuItem views_menu;

    /// <summary>
    /// The check marks show the tab's list's monitoring; with no active tab both are cleared, so
    /// that the menu never shows stale state from a previous tab.
    /// </summary>
    public void update_monitor_items(BaseFileTabPage active_tab)
    {
        this.monitor_normal.Checked = active_tab != null && active_tab.get_list().get_monitoring();
        this.check_subdirectories.Checked = active_tab != null && active_tab.get_list().get_monitoring_subdirectories();
    }

    public void Dispose()
    {
    }
}

internal partial class FileDropHelper
{
}

internal partial class FadeTimer : Timer
{
}

internal partial class InvokeProxyBase
{
}

namespace j
{
    internal unsafe delegate void NativeCallback(FavoritesMenu* instance, AbsoluteServerPath* parameter);
}

namespace GridDragDrop
{
    internal class GridDragHelperData
    {
        public readonly int row_index;
        public GridDragHelperData(int row_index) => this.row_index = row_index;
    }
}

namespace SurfFileManagerExt
{
    internal interface ISurfPlugin
    {
    }
}

/// <summary>
/// The views' pictures as SOAP writes them: arrays, since the SOAP formatter takes no generic types.
/// </summary>
[Serializable]
internal partial class SerializableViewsPicturesManager
{
    private readonly uint[] views;
    private readonly System.Drawing.Image[] pictures;

    public unsafe SerializableViewsPicturesManager(ViewsPicturesManager* settings)
    {
        var nodes = new System.Collections.Generic.List<IntPtr>();
        for (byte* node = Module1.tree_first((byte*)settings); node != Module1.tree_end((byte*)settings); node = Module1.map_next(node, 8))
            nodes.Add((IntPtr)node);
        views = nodes.ConvertAll(node => *(uint*)((byte*)node + 12)).ToArray();
        pictures = nodes.ConvertAll(node => (System.Drawing.Image)((System.Runtime.InteropServices.GCHandle)(IntPtr)(*(int*)((byte*)node + 16))).Target).ToArray();
    }

    /// <summary>Puts the pictures back into settings, over those it holds.</summary>
    public unsafe void restore(ViewsPicturesManager* settings)
    {
        Module1.DestroyPicturesManager(settings);
        for (int i = 0; i < views.Length; i++)
            Module1.set_view_picture(settings, views[i], pictures[i]);
    }
}
