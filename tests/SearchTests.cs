/*
 * Tests the search in two ways. The first goes through the Tools menu's search dialog on a made
 * folder, finding its controls with a recursive walk of the control tree and then running searches
 * and Show in folder. The second calls Module1's mask matching and its size and write-time filter
 * directly on natively allocated structures.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

/// <summary>The search: its dialog on the active tab's folder, and the name mask's rules.</summary>
public class SearchTests
{
    /// <summary>
    /// Walks depth-first in control order: each child is tested before its own children, the first
    /// match wins, and null comes back when nothing matches.
    /// </summary>
    private static T find<T>(Control parent, Func<T, bool> match) where T : Control
    {
        foreach (Control child in parent.Controls)
        {
            T found = child as T;
            if (found != null && match(found))
                return found;
            found = find(child, match);
            if (found != null)
                return found;
        }
        return null;
    }

    [Fact]
    public void search_lists_the_files_matching_the_mask_and_shows_one_in_its_folder()
    {
        string folder = StartTests.make_folder();
        // A file two levels down with an upper-case name, and one whose name only begins with
        // notes.txt, so a search must reach subfolders and match whole names.
        Directory.CreateDirectory(Path.Combine(folder, "sub", "deep"));
        File.WriteAllText(Path.Combine(folder, "sub", "deep", "UP.TXT"), "");
        File.WriteAllText(Path.Combine(folder, "sub", "notes.txt.bak"), "");
        using (UIStrings ui_strings = new UIStrings())
        using (MainForm form = MainWindowTests.open(ui_strings, folder))
        {
            ToolStripMenuItem tools = form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().First(i => i.Text == "T&ools");
            tools.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == "&Search...").PerformClick();
            SearchDialog dialog = Application.OpenForms.OfType<SearchDialog>().Single();
            // The first TextBox in tree order is the mask and the first ListView holds the
            // results; the status is the first Label beside the Search button.
            TextBox mask = find<TextBox>(dialog, t => true);
            Button search = find<Button>(dialog, b => b.Text == "&Search");
            ListView results = find<ListView>(dialog, l => true);
            Label status = find<Label>(search.Parent, l => true);
            mask.Text = "*.txt";
            search.PerformClick();
            // The search runs in the background, and a status ending in found. marks it as done.
            StartTests.wait_for(() => status.Text.EndsWith("found."));
            // UP.TXT is found despite its case and notes.txt.bak is left out; the ordinal sort
            // puts the upper-case name first.
            Assert.Equal(new[] { "UP.TXT", "file10.txt", "file2.txt" }, results.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n, StringComparer.Ordinal));

            results.Items.Cast<ListViewItem>().First(i => i.Text == "UP.TXT").Selected = true;
            // Show in folder moves the main window's active tab to the file's folder and selects
            // the file there.
            find<Button>(dialog, b => b.Text == "Show in &folder").PerformClick();
            BaseFileListView list = form.get_tab_manager().get_active_tab().get_list();
            StartTests.wait_for(() => list.SelectedItems.Count == 1);
            Assert.Equal(Path.Combine(folder, "sub", "deep"), list.get_path());
            Assert.Equal("UP.TXT", list.SelectedItems[0].Text);

            mask.Text = "*.none";
            search.PerformClick();
            // A search with no match shows Nothing found. and clears the earlier results.
            StartTests.wait_for(() => status.Text == "Nothing found.");
            Assert.Equal(0, results.Items.Count);
            dialog.Close();
            form.Close();
        }
        Directory.Delete(folder, true);
    }

    private static unsafe bool matches(string mask, string name)
    {
        // A 28-byte mask block is filled from the mask text by ToLowerMask and then used to match
        // the name. After that, each of the three native blocks is passed to DestroyWideString and
        // then to delete.
        FileNameMask* file_mask = (FileNameMask*)Module1.@new(28);
        std.NativeWideString* text = Module1.new_wstring(mask), file_name = Module1.new_wstring(name);
        Module1.ToLowerMask(file_mask, text);
        bool result = Module1.MatchesFileNameMask(file_mask, (FileName*)file_name);
        foreach (IntPtr s in new[] { (IntPtr)file_mask, (IntPtr)text, (IntPtr)file_name })
        {
            Module1.DestroyWideString((std.NativeWideString*)s);
            Module1.delete((void*)s);
        }
        return result;
    }

    [Fact]
    public void the_mask_matches_whole_names_with_wildcards_ignoring_case()
    {
        // '*' takes any run of characters, none included.
        Assert.True(matches("*.txt", "a.txt"));
        Assert.True(matches("*.txt", ".txt"));
        Assert.False(matches("*.txt", "a.txt.bak"));
        Assert.True(matches("a*b*c", "aXXbYc"));
        // The parts must come in mask order: acb has no c after its b.
        Assert.False(matches("a*b*c", "acb"));
        Assert.True(matches("*an*a", "banana"));
        // '?' takes exactly one character.
        Assert.True(matches("file?.txt", "file2.txt"));
        Assert.False(matches("file?.txt", "file10.txt"));
        Assert.False(matches("file?", "file"));
        // Case is ignored on both sides.
        Assert.True(matches("*.TXT", "Notes.txt"));
        Assert.True(matches("readme", "README"));
        // The mask has to match the whole name, so readme does not match readme.md.
        Assert.False(matches("readme", "readme.md"));
    }

    [Fact]
    public unsafe void the_size_and_time_bounds_are_inclusive_and_unset_ones_let_everything_through()
    {
        FindFileData* data = (FindFileData*)Module1.@new(104);
        FindFileDataFilter* filter = (FindFileDataFilter*)Module1.@new(64);
        *(uint*)((byte*)data + 32) = 2048;
        *(ulong*)((byte*)data + 20) = 5000;
        // With no bound set, the filter lets the data through.
        Assert.True(Module1.MatchesDataFilter(filter, data));
        // The smallest size, the largest, the earliest write time, the latest: an optional each.
        ulong[][] bounds = { new ulong[] { 2048, 2049 }, new ulong[] { 2048, 2047 }, new ulong[] { 5000, 5001 }, new ulong[] { 5000, 4999 } };
        // Each of the four bounds lies 16 bytes further into the filter. A value equal to the
        // data's passes and one a step past it fails; for the largest size, 2048 passes and 2047
        // fails. The optional's first byte is then zeroed before the next bound is tried.
        for (int i = 0; i < 4; i++)
        {
            ulong inside = bounds[i][0], outside = bounds[i][1];
            Module1.AssignOptionalValue((boost.OptionalUInt64*)((byte*)filter + 16 * i), &inside);
            Assert.True(Module1.MatchesDataFilter(filter, data));
            Module1.AssignOptionalValue((boost.OptionalUInt64*)((byte*)filter + 16 * i), &outside);
            Assert.False(Module1.MatchesDataFilter(filter, data));
            *((byte*)filter + 16 * i) = 0;
        }
        Module1.delete(filter);
        Module1.delete(data);
    }
}
