using System;
using System.Windows.Forms;

/// <summary>
/// The list view the file lists build on: details with full-row selection, double buffered. A
/// right button pressed on an item tells the list (ContextMenuOpenedViaMouse), so that the menu of
/// the list's background, which opens as the button is released, does not open for it.
/// </summary>
internal partial class FileContextMenuListView : ListView
{
    public event EventHandler ContextMenuOpenedViaMouse;

    public FileContextMenuListView()
    {
        this.View = View.Details;
        this.FullRowSelect = true;
        this.HideSelection = false;
        this.AllowDrop = true;
        this.DoubleBuffered = true;
        this.Dock = DockStyle.Fill;
    }

    /// <summary>Ctrl+Tab reaches the list's key handlers, which pass it on to the tabs.</summary>
    protected override bool IsInputKey(Keys keyData)
    {
        if ((keyData & Keys.KeyCode) == Keys.Tab && (keyData & Keys.Control) != 0)
            return true;
        return base.IsInputKey(keyData);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        if (e.Button != MouseButtons.Right || this.GetItemAt(e.X, e.Y) == null)
            return;
        this.ContextMenuOpenedViaMouse?.Invoke(this, EventArgs.Empty);
    }
}
