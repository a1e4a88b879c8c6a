using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// Windows Forms tests share the application's open forms and message loop: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the main window as the program starts it, on a folder made for the test.</summary>
public class StartTests
{
    internal static string make_folder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "tabs-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(folder, "sub"));
        File.WriteAllText(Path.Combine(folder, "file10.txt"), "ten");
        File.WriteAllText(Path.Combine(folder, "file2.txt"), "two");
        return folder;
    }

    private static readonly string settings_home = Path.Combine(Path.GetTempPath(), "tabs-settings-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// The settings as Main makes them when none are saved, in a store of the test run's own: Mono
    /// keeps the isolated store under XDG_CONFIG_HOME, here pointed away from the machine's.
    /// </summary>
    internal static unsafe CustomSettings* new_settings()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", settings_home);
        using (var store = Module1.GetIsolatedStore())
            foreach (string file in store.GetFileNames("*"))
                store.DeleteFile(file);
        return Module1.load_custom_settings();
    }

    /// <summary>Pumps the window's messages until the condition holds or 10 seconds pass.</summary>
    internal static void wait_for(Func<bool> condition)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition() && watch.ElapsedMilliseconds < 10000)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
        Assert.True(condition());
    }

    [Fact]
    public void start_lists_the_folder_in_one_tab()
    {
        string folder = make_folder();
        using (UIStrings ui_strings = new UIStrings())
        using (MainForm form = MainWindowTests.open(ui_strings, folder))
        {
            BaseFileTabPage tab = form.get_tab_manager().get_active_tab();
            BaseFileListView list = tab.get_list();
            wait_for(() => list.Items.Count == 3);
            // Folders first, then the files in natural order.
            Assert.Equal(new[] { "sub", "file2.txt", "file10.txt" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Equal("3", list.Items[2].SubItems[1].Text);
            Assert.Equal(folder, form.Text);
            Assert.Equal(1u, form.get_tab_manager().get_tab_control().get_count());
            form.Close();
        }
        Directory.Delete(folder, true);
    }
}
