/*
 * Runs the CheckWebUpdate dialog against a manifest file whose path is given through the
 * UPDATE_MANIFEST environment variable, and reads back its result, update info and any message box
 * raised meanwhile. A form timer closes any other open form, noting its caption, and ends the
 * dialog after 5 s. The test covers three manifests: one with a newer version, one padded with 24
 * MB of comment, and a deleted file, which cancels with a warning.
 */
using System;
using System.Collections.Generic;
using System.Deployment.Application;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

public class CheckWebUpdateTests
{
    /// <summary>The percentages the dialog showed in the last check.</summary>
    private static readonly List<int> shown = new List<int>();

    /// <summary>
    /// Runs the update dialog on the manifest. A message box raised meanwhile is recorded by its
    /// caption and closed; a dialog still open after 5 s is closed.
    /// </summary>
    private static (DialogResult, CheckForUpdateCompletedEventArgs, string) check(string manifest)
    {
        // The manifest reaches the dialog only through this process-wide variable, so it is set
        // before the dialog is built.
        Environment.SetEnvironmentVariable("UPDATE_MANIFEST", manifest);
        string box = null;
        int ticks = 0;
        using (var ui_strings = new UIStrings())
        using (var dialog = new CheckWebUpdate(ui_strings))
        using (var timer = new Timer { Interval = 50 })
        {
            shown.Clear();
            // The label sits three containers deep; any change to the dialog's nesting breaks this
            // cast.
            Label label = (Label)dialog.Controls[0].Controls[0].Controls[0];
            // Each text change records the first integer in the label, a leading minus sign
            // included.
            label.TextChanged += (s, e) => shown.Add(int.Parse(Regex.Match(label.Text, @"-?\d+").Value));
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                    if (form != dialog) { box = form.Text; form.Close(); return; }
                // 100 ticks of 50 ms give the 5 s limit.
                if (++ticks == 100) dialog.Close();
            };
            timer.Start();
            // ShowDialog runs the message loop that fires the timer; get_update_info is read after
            // it returns but before the using blocks dispose the dialog.
            return (dialog.ShowDialog(), dialog.get_update_info(), box);
        }
    }

    [Fact]
    public void newer_manifest_reports_the_update_and_a_missing_one_warns()
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "<assembly xmlns='urn:schemas-microsoft-com:asm.v1'><assemblyIdentity name='x' version='99.1.0.0'/></assembly>");
        var (result, info, box) = check(path);
        Assert.Equal(DialogResult.OK, result);
        Assert.True(info.UpdateAvailable);
        Assert.Equal(new Version(99, 1, 0, 0), info.AvailableVersion);
        Assert.Null(box);

        // Past 21 MB the percentage still goes from 0 to 100.
        File.WriteAllText(path, "<assembly xmlns='urn:schemas-microsoft-com:asm.v1'><assemblyIdentity name='x' version='99.1.0.0'/><!--" + new string('x', 24 << 20) + "--></assembly>");
        (result, info, box) = check(path);
        Assert.Equal(DialogResult.OK, result);
        // shown is cleared at the start of each check, so these bounds cover only the padded
        // manifest.
        Assert.Equal(0, shown.Min());
        Assert.Equal(100, shown.Max());

        File.Delete(path);
        (result, info, box) = check(path);
        Assert.Equal(DialogResult.Cancel, result);
        Assert.Null(info);
        Assert.Equal("Check for updates", box);
    }
}
