using System;
using System.Windows.Forms;

internal class MainForm : Form
{
    [STAThread]
    private static void Main(string[] args)
    {
        throw new NotImplementedException();
    }
}

internal partial class TabManager
{
    public BaseFileTabPage get_active_tab() { throw new NotImplementedException(); }
    public void browse_for_new_tab() { throw new NotImplementedException(); }
    public void network_server_for_new_tab() { throw new NotImplementedException(); }
    public void create_tab_from_clipboard() { throw new NotImplementedException(); }
    public void detach_selected_tab() { throw new NotImplementedException(); }
    public void close_selected_tab() { throw new NotImplementedException(); }
    public void activate_previous_tab() { throw new NotImplementedException(); }
    public void history_menu() { throw new NotImplementedException(); }
    public void favorites_menu() { throw new NotImplementedException(); }
    public unsafe void show_warning_tooltip(std.NativeWideString* title, std.NativeWideString* text) { throw new NotImplementedException(); }
    public unsafe void show_info_tooltip(std.NativeWideString* title, std.NativeWideString* text) { throw new NotImplementedException(); }
    public void tab_waiting_failed(TreeTabPage page, Exception e) { throw new NotImplementedException(); }
}

internal partial class FileContextMenuListView : ListView
{
}

internal partial class ViewsListView : ListView
{
}

internal partial class ControllableContextMenuStrip : ContextMenuStrip
{
    public void block_opening_once() { throw new NotImplementedException(); }
}

internal partial class ContextMenuHelper : IDisposable
{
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

internal partial class ImageList2 : IDisposable
{
    public void Dispose()
    {
    }
}

internal partial class InvokeProxyBase
{
}

namespace j
{
    internal unsafe delegate void NativeCallback(FavoritesMenu* instance, AbsoluteServerPath* parameter);
}

namespace ai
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
        for (byte* node = Module1.tree_first((byte*)settings); node != Module1.tree_end((byte*)settings); node = Module1.tree_next(node, 8))
            nodes.Add((IntPtr)node);
        views = nodes.ConvertAll(node => *(uint*)((byte*)node + 12)).ToArray();
        pictures = nodes.ConvertAll(node => (System.Drawing.Image)((System.Runtime.InteropServices.GCHandle)(IntPtr)(*(int*)((byte*)node + 16))).Target).ToArray();
    }

    /// <summary>Puts the pictures back into settings, over those it holds.</summary>
    public unsafe void restore(ViewsPicturesManager* settings)
    {
        Module1.men(settings);
        for (int i = 0; i < views.Length; i++)
            Module1.set_view_picture(settings, views[i], pictures[i]);
    }
}
