/*
 * Shows warning and information tooltips on a control, or at the centre of a data grid's current
 * cell, with titles and texts converted from native wide strings. Each show goes through
 * new_tool_tip, which disposes the tooltip shown before, so at most one of these tooltips exists
 * at a time. A display time of zero shows nothing.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualC;
using boost;

class ToolTipHelper
{
  /// <summary>The tooltip shown last. The next one disposes it, so their windows do not pile up.</summary>
  private static ToolTip shown_tool_tip;

  /// <summary>A tooltip in place of the one shown last, which is disposed.</summary>
  private static ToolTip new_tool_tip()
  {
    if (ToolTipHelper.shown_tool_tip != null)
      ToolTipHelper.shown_tool_tip.Dispose();
    ToolTipHelper.shown_tool_tip = new ToolTip();
    return ToolTipHelper.shown_tool_tip;
  }

  public static unsafe void show_warning_tooltip(std.NativeWideString* text, Control wnd, uint display_time_ms)
  {
    // The time is unsigned, so this test is true only at zero.
    if (display_time_ms <= 0U)
      return;
    ToolTip toolTip = ToolTipHelper.new_tool_tip();
    toolTip.IsBalloon = false;
    toolTip.ToolTipTitle = Module1.wstring_to_cli(text);
    toolTip.ToolTipIcon = ToolTipIcon.Warning;
    toolTip.Show(" ", wnd, (int) display_time_ms);
  }

  public static unsafe void show_warning_tooltip_for_grid(std.NativeWideString* text, DataGridView grid, uint display_time_ms)
  {
    if (display_time_ms <= 0U)
      return;
    // The grid's own cell tooltips are switched off here and stay off after this call returns.
    grid.ShowCellToolTips = false;
    ToolTip toolTip = ToolTipHelper.new_tool_tip();
    // The grid needs a current cell here. The point is that cell's centre in grid coordinates: a
    // cell at left 100 and top 40, 80 wide and 20 high, gives (140, 50).
    Rectangle cellDisplayRectangle = grid.GetCellDisplayRectangle(grid.CurrentCell.ColumnIndex, grid.CurrentCell.RowIndex, true);
    int x2 = cellDisplayRectangle.Width / 2;
    int y = cellDisplayRectangle.Height / 2;
    Point point = new Point(cellDisplayRectangle.Left + x2, cellDisplayRectangle.Top + y);
    toolTip.IsBalloon = true;
    toolTip.ToolTipTitle = Module1.wstring_to_cli(text);
    toolTip.ToolTipIcon = ToolTipIcon.Warning;
    toolTip.Show(" ", grid, point, (int) display_time_ms);
  }

  public static unsafe void show_warning_tooltip_at_bottom(std.NativeWideString* title, std.NativeWideString* text, Control wnd, uint display_time_ms)
  {
    if (display_time_ms <= 0U)
      return;
    ToolTip toolTip = ToolTipHelper.new_tool_tip();
    toolTip.IsBalloon = false;
    toolTip.ToolTipTitle = Module1.wstring_to_cli(title);
    toolTip.ToolTipIcon = ToolTipIcon.Warning;
    // Left-aligned and just under the control's bottom edge, in the control's own coordinates.
    Point position = new Point(0, wnd.Height);
    toolTip.Show(Module1.wstring_to_cli(text), wnd, position, (int) display_time_ms);
  }

  public static unsafe void show_info_tooltip_at_top(std.NativeWideString* title, std.NativeWideString* text, Control wnd, uint display_time_ms)
  {
    if (display_time_ms <= 0U)
      return;
    ToolTip toolTip = ToolTipHelper.new_tool_tip();
    toolTip.IsBalloon = false;
    toolTip.ToolTipTitle = Module1.wstring_to_cli(title);
    toolTip.ToolTipIcon = ToolTipIcon.Info;
    // At the control's top-left corner, over the control rather than below it as in
    // show_warning_tooltip_at_bottom.
    Point position = new Point(0, 0);
    toolTip.Show(Module1.wstring_to_cli(text), wnd, position, (int) display_time_ms);
  }
}
