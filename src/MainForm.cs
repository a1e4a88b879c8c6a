/*
 * Main turns the command line and the settings into the folders to open and a start state, and the
 * form opens one tab per folder. The form, TabManager and MainMenu share one native settings block
 * through custom_settings, read by casting it to GeneralSettings*. apply_general_settings, reached
 * through MainMenu, ties the notification icon, the hotkey and hiding on minimize to those
 * settings, and show_window brings a hidden window back.
 */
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
    private unsafe readonly CustomSettings* custom_settings;
    private readonly NotifyIcon notify_icon;
    /// <summary>
    /// The id of the one show-window hotkey; apply_general_settings and the close handler both use
    /// it, so re-registering and releasing reach the same hotkey.
    /// </summary>
    private const int hotkey_id = 1;

    public unsafe MainForm(UIStrings ui_strings, CustomSettings* custom_settings, IEnumerable<string> folders, FormWindowState window_state)
    {
        this.ui_strings = ui_strings;
        this.custom_settings = custom_settings;
        this.notify_icon = new NotifyIcon();
        // The icon is drawn from a new blank 16 by 16 bitmap; clicking it brings the window back
        // even after hiding on minimize removed it.
        this.notify_icon.Icon = System.Drawing.Icon.FromHandle(new System.Drawing.Bitmap(16, 16).GetHicon());
        this.notify_icon.Click += (o, e) => this.show_window();
        this.Resize += new EventHandler(this.on_resize);
        this.Size = new System.Drawing.Size(900, 600);
        this.StartPosition = FormStartPosition.CenterScreen;
        this.WindowState = window_state;
        this.tab_control = new TreeTabControl();
        this.tab_control.Dock = DockStyle.Fill;
        this.tab_manager = new TabManager(this.tab_control, ui_strings, custom_settings, this);
        this.main_menu = new MainMenu(ui_strings, this.tab_manager, this, custom_settings);
        // The fill-docked tab control is added before the bars; WinForms lays out the controls
        // added later first, so the tab control takes the space they leave.
        this.Controls.Add(this.tab_control);
        this.Controls.Add(this.main_menu.get_toolbar());
        this.Controls.Add(this.main_menu.get_menu());
        this.MainMenuStrip = this.main_menu.get_menu();
        this.tab_control.SelectedIndexChanged += new EventHandler(this.on_selected_tab_changed);
        foreach (string folder in folders)
            this.tab_manager.create_tab(folder);
        // The hotkey is released and the icon disposed so that neither outlives the window, then
        // the tabs are closed.
        this.FormClosed += (o, e) =>
        {
            Module1.UnregisterHotKey(this, hotkey_id);
            this.notify_icon.Dispose();
            this.tab_manager.close_all_tabs();
        };
    }

    /// <summary>
    /// The window follows the general settings: the notification area icon, the hotkey
    /// (Ctrl+Alt+letter) that brings it to the front, and hiding when minimized.
    /// </summary>
    public unsafe void apply_general_settings()
    {
        GeneralSettings* general = (GeneralSettings*)this.custom_settings;
        this.notify_icon.Text = "Tabs";
        this.notify_icon.Visible = *Module1.general_flag(general, GeneralFlag.use_notify_icon);
        // Unregistering first means a changed letter, or a hotkey switched off, leaves no earlier
        // registration behind.
        Module1.UnregisterHotKey(this, hotkey_id);
        if (*Module1.general_flag(general, GeneralFlag.use_hotkey))
            Module1.RegisterHotKey(this, hotkey_id, Module1.MOD_CONTROL | Module1.MOD_ALT, (Keys)(*Module1.general_value(general, GeneralValue.hotkey)), this.show_window);
    }

    /// <summary>Shows the window, restored and in front.</summary>
    public void show_window()
    {
        // Show comes first because on_resize may have hidden a minimized window; Normal then
        // restores it, and Activate brings it to the front.
        this.Show();
        if (this.WindowState == FormWindowState.Minimized)
            this.WindowState = FormWindowState.Normal;
        this.Activate();
    }

    private unsafe void on_resize(object sender, EventArgs e)
    {
        // For example, with hide_when_minimized on, minimizing hides the window, and the icon's
        // click or the hotkey, when enabled, brings it back through show_window.
        if (this.WindowState == FormWindowState.Minimized && *Module1.general_flag((GeneralSettings*)this.custom_settings, GeneralFlag.hide_when_minimized))
            this.Hide();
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
        // The self-test run ends the process before any settings are read: exit code 0 when the
        // tests report no errors, 1 otherwise.
        if (args.Length == 1 && args[0] == "--self-test")
        {
            // The program's own tests: their errors go to the standard output.
            string errors = Module1.run_self_tests();
            Console.Write(errors.Length == 0 ? "No errors." + Environment.NewLine : errors);
            Environment.Exit(errors.Length == 0 ? 0 : 1);
        }
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        CustomSettings* custom_settings = Module1.load_custom_settings();
        List<string> folders = new List<string>();
        foreach (string arg in args)
            if (Directory.Exists(arg))
                folders.Add(Path.GetFullPath(arg));
        // Fallback chain, for example when every argument names a missing folder: the startup list
        // is tried with its vanished folders skipped, and if none remains the current directory is
        // used, so the form always gets at least one folder.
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
        // UIStrings is disposed only after Application.Run returns, once the main form has closed.
        using (UIStrings ui_strings = new UIStrings())
        {
            MainForm form = new MainForm(ui_strings, custom_settings, folders, state);
            Application.Run(form);
        }
    }
}
