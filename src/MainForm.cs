using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// The main window: the menu and toolbar of MainMenu above the tab control, one tab a folder.
/// </summary>
internal partial class MainForm : Form
{
    private readonly UIStrings ui_strings;
    private readonly TreeTabControl tab_control;
    private readonly TabManager tab_manager;
    private readonly MainMenu main_menu;

    public unsafe MainForm(UIStrings ui_strings, CustomSettings* custom_settings, IEnumerable<string> folders, FormWindowState window_state)
    {
        this.ui_strings = ui_strings;
        this.Size = new System.Drawing.Size(900, 600);
        this.StartPosition = FormStartPosition.CenterScreen;
        this.WindowState = window_state;
        this.tab_control = new TreeTabControl();
        this.tab_control.Dock = DockStyle.Fill;
        this.tab_manager = new TabManager(this.tab_control, ui_strings, custom_settings, this);
        this.main_menu = new MainMenu(ui_strings, this.tab_manager, this, custom_settings);
        this.Controls.Add(this.tab_control);
        this.Controls.Add(this.main_menu.get_toolbar());
        this.Controls.Add(this.main_menu.get_menu());
        this.MainMenuStrip = this.main_menu.get_menu();
        this.tab_control.SelectedIndexChanged += new EventHandler(this.on_selected_tab_changed);
        foreach (string folder in folders)
            this.tab_manager.create_tab(folder);
        this.FormClosed += (o, e) => this.tab_manager.close_all_tabs();
    }

    public TabManager get_tab_manager()
    {
        return this.tab_manager;
    }

    private void on_selected_tab_changed(object sender, EventArgs e)
    {
        BaseFileTabPage page = this.tab_manager.get_active_tab();
        this.Text = page == null ? "" : page.get_list().get_path();
    }

    /// <summary>
    /// Reads the settings, then opens the folders named on the command line; without any, the
    /// startup folders of the settings, or the current folder when there are none either.
    /// </summary>
    [STAThread]
    private static unsafe void Main(string[] args)
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        CustomSettings* custom_settings = Module1.load_custom_settings();
        List<string> folders = new List<string>();
        foreach (string arg in args)
            if (Directory.Exists(arg))
                folders.Add(Path.GetFullPath(arg));
        if (folders.Count == 0)
        {
            std.ShortcutFileList* startup = (std.ShortcutFileList*)((byte*)custom_settings + 60);
            for (uint i = 0; i < Module1.vector_count(startup, 56); i++)
            {
                string folder = Module1.absolute_path_to_cli(Module1.GetItemAt(startup, i));
                if (Directory.Exists(folder))
                    folders.Add(folder);
            }
        }
        if (folders.Count == 0)
            folders.Add(Environment.CurrentDirectory);
        FormWindowState state = Module1.ToWindowState((int)*Module1.general_value((GeneralSettings*)custom_settings, GeneralValue.start_window_state));
        using (UIStrings ui_strings = new UIStrings())
        {
            MainForm form = new MainForm(ui_strings, custom_settings, folders, state);
            Application.Run(form);
        }
    }
}
