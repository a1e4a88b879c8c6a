using System;
using System.Windows.Forms;

internal partial class TabManager
{
    /// <summary>Files dropped on a tab's title go into its folder, which then shows them.</summary>
    private unsafe void accept_file_drops()
    {
        FileDropHelper helper = this.tab_control.accept_file_drops(page => (page as BaseFileTabPage)?.get_list().get_path());
        helper.dropped += (o, e) => this.get_active_tab()?.get_list().refresh_tab();
        helper.failed += error => this.get_active_tab()?.get_list().show_error(error);
    }
}
