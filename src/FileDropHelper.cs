using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

internal delegate void DropFeedbackEventHandler(object o, DropFeedbackEventArgs e);

/// <summary>
/// Takes files dropped on a control into the folder the drop point names: with Ctrl held they are
/// copied, else moved (copied when the source allows no move). While files are dragged over the
/// control, drop_feedback tells whether they can be dropped there.
/// </summary>
internal partial class FileDropHelper
{
  private readonly Func<Point, string> target_directory;

  public event DropFeedbackEventHandler drop_feedback;
  public event EventHandler dropped;
  public event Action<Exception> failed;

  public FileDropHelper(Control control, Func<Point, string> target_directory)
  {
    this.target_directory = target_directory;
    control.AllowDrop = true;
    control.DragEnter += new DragEventHandler(this.on_drag_over);
    control.DragOver += new DragEventHandler(this.on_drag_over);
    control.DragDrop += new DragEventHandler(this.on_drag_drop);
  }

  /// <summary>No drop without files, nor of files into the folder they are in or into themselves.</summary>
  private DragDropEffects drop_effect(DragEventArgs e, out string[] files, out string directory)
  {
    files = e.Data.GetDataPresent(DataFormats.FileDrop) ? e.Data.GetData(DataFormats.FileDrop) as string[] : null;
    directory = this.target_directory(new Point(e.X, e.Y));
    if (files == null || files.Length == 0 || directory == null)
      return DragDropEffects.None;
    foreach (string file in files)
    {
      string source = Path.GetFullPath(file).TrimEnd(Path.DirectorySeparatorChar);
      if (source == directory || Path.GetDirectoryName(source) == directory)
        return DragDropEffects.None;
    }
    if ((Control.ModifierKeys & Keys.Control) != 0 && (e.AllowedEffect & DragDropEffects.Copy) != 0)
      return DragDropEffects.Copy;
    return (e.AllowedEffect & DragDropEffects.Move) != 0 ? DragDropEffects.Move : e.AllowedEffect & DragDropEffects.Copy;
  }

  private void on_drag_over(object sender, DragEventArgs e)
  {
    string[] files;
    string directory;
    e.Effect = this.drop_effect(e, out files, out directory);
    this.drop_feedback?.Invoke(this, new DropFeedbackEventArgs(e.Effect != DragDropEffects.None, e));
  }

  private void on_drag_drop(object sender, DragEventArgs e)
  {
    string[] files;
    string directory;
    DragDropEffects effect = this.drop_effect(e, out files, out directory);
    e.Effect = effect;
    if (effect == DragDropEffects.None)
      return;
    try
    {
      Module1.transfer_files(files, directory, effect == DragDropEffects.Move);
    }
    catch (Exception error) when (error is IOException || error is UnauthorizedAccessException)
    {
      this.failed?.Invoke(error);
    }
    this.dropped?.Invoke(this, EventArgs.Empty);
  }
}
