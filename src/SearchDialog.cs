/*
 * Collects a name mask, optional size bounds in KB and optional modification dates, then starts a
 * native search controller over the folder. A 200 ms timer pulls each batch found since the last
 * tick into the list until the controller reports it is done. The progress control reads that same
 * controller, so end_search removes it before disposing the controller. Closing the form and
 * starting a new search both call end_search.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Searches the tree under a folder for the names that match a mask, within the size and write
/// time bounds that are checked. The search runs on its controller's worker; the progress control
/// shows it at work and the entries found are listed as they come. A found file opens (a folder
/// opens in a new tab), or is shown selected in its folder in a new tab.
/// </summary>
internal class SearchDialog : Form
{
    private readonly TabManager tab_manager;
    private readonly UIStrings ui_strings;
    private readonly string folder;
    private readonly TextBox mask = new TextBox();
    private readonly CheckBox smallest_bound = new CheckBox(), largest_bound = new CheckBox();
    private readonly NumericUpDown smallest = new NumericUpDown(), largest = new NumericUpDown();
    private readonly DateTimePicker earliest = new DateTimePicker(), latest = new DateTimePicker();
    private readonly Label status = new Label();
    private readonly ListView results = new ListView();
    private readonly Timer results_timer = new Timer();
    private readonly Panel top = new PanelHost();
    private SearchControllerHandle controller;
    private SearchProgressControl progress;

    public unsafe SearchDialog(TabManager tab_manager, UIStrings ui_strings, GeneralSettings* settings, string folder)
    {
        this.tab_manager = tab_manager;
        this.ui_strings = ui_strings;
        this.folder = folder;
        DialogHelper helper = new DialogHelper(this);
        helper.autoscale();
        Text = String.Format(Module1.wstring_to_cli(ui_strings.text("Search in {0}")), folder);
        ClientSize = new System.Drawing.Size(630, 450);
        helper.init_sizable_dialog(settings);

        TableLayoutPanel fields = new TableLayoutHost();
        fields.ColumnCount = 2;
        fields.AutoSize = true;
        fields.Dock = DockStyle.Top;
        mask.Text = "*";
        mask.Width = 300;
        // Enter in the mask box starts a search just as the Search button does.
        mask.KeyDown += (o, e) => { if (e.KeyCode == Keys.Return) on_search(o, e); };
        smallest_bound.Text = Module1.wstring_to_cli(ui_strings.text("At least (KB):"));
        largest_bound.Text = Module1.wstring_to_cli(ui_strings.text("At most (KB):"));
        // The bounds are typed in KB; raising the maximum from its default of 100 lets large sizes
        // be entered.
        foreach (NumericUpDown size in new[] { smallest, largest })
            size.Maximum = 1000000000000m;
        foreach (DateTimePicker date in new[] { earliest, latest })
        {
            date.ShowCheckBox = true;
            // Each picker starts unticked, so no date bound applies until the user ticks it.
            date.Checked = false;
            date.Format = DateTimePickerFormat.Short;
        }
        FlowLayoutPanel buttons = new FlowPanelHost();
        buttons.AutoSize = true;
        buttons.Controls.AddRange(new Control[] { helper.create_button(ui_strings.text("&Search"), on_search), helper.create_button(ui_strings.text("S&top"), on_stop), status });
        status.AutoSize = true;
        // The two-column table fills row by row, so each label sits beside its input; the empty
        // Label takes the label cell in front of the buttons.
        Control[] rows = { helper.create_label(ui_strings.text("Name:")), mask, smallest_bound, smallest, largest_bound, largest, helper.create_label(ui_strings.text("Modified from:")), earliest, helper.create_label(ui_strings.text("Modified to:")), latest, new Label(), buttons };
        fields.Controls.AddRange(rows);

        results.View = View.Details;
        results.FullRowSelect = true;
        // The selection stays visible while focus is on the Open or Show in folder buttons.
        results.HideSelection = false;
        results.Dock = DockStyle.Fill;
        results.Columns.Add(Module1.wstring_to_cli(ui_strings.text("Name")), 180);
        results.Columns.Add(Module1.wstring_to_cli(ui_strings.text("In folder")), 240);
        results.Columns.Add(Module1.wstring_to_cli(ui_strings.text("Size")), 80, HorizontalAlignment.Right);
        results.Columns.Add(Module1.wstring_to_cli(ui_strings.text("Modified")), 110);
        results.DoubleClick += (o, e) => open_selected();
        results.KeyDown += (o, e) => { if (e.KeyCode == Keys.Return) open_selected(); };

        Button close = helper.create_button(ui_strings.text("Close"), (o, e) => Close());
        CancelButton = close;
        // Docking goes from the last control added to the first, so the list fills what is left.
        top.Dock = DockStyle.Fill;
        top.Controls.Add(results);
        top.Controls.Add(fields);
        helper.combine_panels(top, helper.create_bottom_panel(helper.create_button(ui_strings.text("&Open"), (o, e) => open_selected()), helper.create_button(ui_strings.text("Show in &folder"), (o, e) => show_selected()), close));
        results_timer.Interval = 200;
        results_timer.Tick += new EventHandler(on_results_timer);
        FormClosed += (o, e) => end_search();
    }

    /// <summary>The timers stop before the controller goes, as the progress control reads it.</summary>
    private void end_search()
    {
        // Stopping the timer first matters because on_results_timer uses the controller without
        // checking it for null.
        results_timer.Stop();
        if (progress != null)
        {
            top.Controls.Remove(progress);
            progress.Dispose();
            progress = null;
        }
        if (controller != null)
        {
            controller.Dispose();
            controller = null;
        }
    }

    /// <summary>A new search replaces the one before, its progress and its results.</summary>
    private unsafe void on_search(object sender, EventArgs e)
    {
        end_search();
        results.Items.Clear();
        // Sizes go in bytes, so 5 KB becomes 5120. The earliest date starts at midnight, and the
        // latest is moved to the last tick of its day, so a file written late on that day still
        // matches.
        controller = new SearchControllerHandle(Module1.new_search_controller(folder, mask.Text,
            smallest_bound.Checked ? (ulong?)(smallest.Value * 1024) : null,
            largest_bound.Checked ? (ulong?)(largest.Value * 1024) : null,
            earliest.Checked ? earliest.Value.Date : null,
            latest.Checked ? latest.Value.Date.AddDays(1).AddTicks(-1) : null));
        progress = new SearchProgressControl(controller.op_MemberSelection());
        top.Controls.Add(progress);
        // Moving the progress control to index 1 places it between the list and the fields in
        // docking order. The fields dock first, then the progress control, and the list still
        // fills the rest.
        top.Controls.SetChildIndex(progress, 1);
        progress.expand();
        status.Text = Module1.wstring_to_cli(ui_strings.text("Searching..."));
        results_timer.Start();
    }

    private unsafe void on_stop(object sender, EventArgs e)
    {
        // This only asks the search to stop; the timer keeps draining results until done is
        // reported, and then shows the count.
        if (controller != null)
            Module1.stop_search(controller.op_MemberSelection());
    }

    /// <summary>Lists the entries found since the last tick; once the search is over, tells how many.</summary>
    private unsafe void on_results_timer(object sender, EventArgs e)
    {
        bool done;
        // The batch comes to this method, and the finally block frees it even when building an
        // item throws.
        std.VectorBase* files = Module1.take_found_files(controller.op_MemberSelection(), out done);
        try
        {
            uint count = Module1.found_files_count(files);
            // BeginUpdate and EndUpdate let a whole tick's batch redraw at once.
            results.BeginUpdate();
            for (uint i = 0; i < count; i++)
            {
                FoundFile* file = Module1.found_file_at(files, i);
                string name = Module1.wstring_to_cli((std.NativeWideString*)((byte*)file + 40));
                string directory = Module1.absolute_path_to_cli((AbsolutePath*)((byte*)file + 104));
                ListViewItem item = new ListViewItem(name);
                item.SubItems.Add(directory);
                // Folders get an empty size. Files show their bytes with group separators, so
                // 1234567 appears as 1,234,567 in a culture that uses commas.
                item.SubItems.Add(Module1.IsDirectory((FileAttributes*)file) ? "" : Module1.find_data_size_of((FindFileData*)file).ToString("N0"));
                // The write time is stored as a UTC file time and is shown in local time.
                item.SubItems.Add(DateTime.FromFileTimeUtc(*(long*)((byte*)file + 20)).ToLocalTime().ToString("yyyy-MM-dd HH:mm"));
                // The tag holds the full path that selected_path hands to Open and Show in folder.
                item.Tag = Path.Combine(directory, name);
                results.Items.Add(item);
            }
            results.EndUpdate();
        }
        finally
        {
            Module1.delete_found_files(files);
        }
        if (done)
        {
            results_timer.Stop();
            status.Text = results.Items.Count == 0 ? Module1.wstring_to_cli(ui_strings.text("Nothing found.")) : String.Format(Module1.wstring_to_cli(ui_strings.text("{0} found.")), results.Items.Count);
        }
    }

    private string selected_path()
    {
        // Only the first selected item counts; the result is null when nothing is selected, and
        // both callers check for that.
        return results.SelectedItems.Count == 0 ? null : (string)results.SelectedItems[0].Tag;
    }

    private void open_selected()
    {
        string path = selected_path();
        if (path == null)
            return;
        // A folder opens in a new tab instead of being launched.
        if (Directory.Exists(path))
        {
            tab_manager.create_tab(path);
            return;
        }
        try
        {
            // The file is launched with its own folder as the working directory, and a launch
            // failure shows a warning instead of propagating.
            Module1.launch(path, "", Path.GetDirectoryName(path), false);
        }
        catch (Win32Exception error)
        {
            MessageBox.Show(this, error.Message, path, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

    private void show_selected()
    {
        string path = selected_path();
        if (path != null)
            tab_manager.create_tab(Path.GetDirectoryName(path)).get_list().reveal_when_loaded(path);
    }
}
