using System;
using System.Windows.Forms;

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
