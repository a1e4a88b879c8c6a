using System;
using System.Deployment.Application;
using System.Windows.Forms;

internal partial class MainMenu
{
    /// <summary>
    /// Runs the update check in its dialog; a cancelled check or an error (already warned about by
    /// the dialog) tells nothing more.
    /// </summary>
    private unsafe void on_menu_check_for_updates(object a, EventArgs b)
    {
        using (CheckWebUpdate dialog = new CheckWebUpdate(ui_strings))
        {
            if (DialogResult.OK != dialog.ShowDialog(main_form))
                return;
            CheckForUpdateCompletedEventArgs info = dialog.get_update_info();
            string text = info.UpdateAvailable
                ? String.Format(Module1.wstring_to_cli(ui_strings.text("Version {0} is available.")), info.AvailableVersion)
                : Module1.wstring_to_cli(ui_strings.text("No update is available."));
            MessageBox.Show(main_form, text, dialog.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
