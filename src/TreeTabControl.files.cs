using System;
using System.Drawing;
using System.Windows.Forms;

internal partial class TreeTabControl
{
	/// <summary>
	/// The titles take files dragged over them: the page whose title is under the pointer is
	/// selected, so that the files can go on into its list, and files dropped on a title go into the
	/// folder page_directory gives for its page.
	/// </summary>
	public FileDropHelper accept_file_drops(Func<TreeTabPage, string> page_directory)
	{
		Func<Point, TreeTabPage> page_at = screen_point =>
		{
			Point point = this.page_titles.PointToClient(screen_point);
			return this.find_page_position(point.X, point.Y);
		};
		FileDropHelper helper = new FileDropHelper(this.page_titles, screen_point =>
		{
			TreeTabPage page = page_at(screen_point);
			return page == null ? null : page_directory(page);
		});
		helper.drop_feedback += (o, e) =>
		{
			TreeTabPage page = page_at(new Point(e.e.X, e.e.Y));
			if (page != null && page != this.selected_page)
				this.set_selected_page(page);
		};
		return helper;
	}
}
