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
    internal delegate void NativeCallback();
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

[Serializable]
internal partial class SerializableViewsPicturesManager
{
    public unsafe SerializableViewsPicturesManager(ViewsPicturesManager* settings)
    {
    }
}
