using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// The directory manager behind each file list, as Module1.icon_jobs.cs lays it out:
/// +1 the flag for the second loading pass, +4 the FileInfoLoader, +8 the DirectoryWatcher,
/// +12 the ShellDirectoryWatcher, +16 the folder shown (an AbsolutePath), +72 the settings,
/// +192 the DirectoryPresenter, +1176 the WorkerThread.
/// The presenter: +0 a GCHandle of the list view, +4 the folder's contents (a vector of 104-byte
/// FindFileData), +28 the highlight duration, +32 the priority groups, +36 the presentation
/// parameters. The loader: +0 the volume's cluster size, +4 the picture icon info, +8 the folder.
/// The worker: +0 a GCHandle of the thread that loads the folder, +4 the number of the load.
/// FindFileData: +0 attributes, +4/+12/+20 creation, access and write times (FILETIME), +28/+32
/// the size's high and low words, +40 the name, +68 the alternate name, +96 the size on disk.
/// </summary>
internal partial class Module1
{
    private const int directory_manager_size = 1184;
    private const int find_data_size = 104;

    internal static unsafe AbsolutePath* GetDirectory(DirectoryManager* manager) => (AbsolutePath*)((byte*)manager + 16);

    internal static unsafe std.FileInfoVector* GetContents(DirectoryPresenter* presenter) => (std.FileInfoVector*)((byte*)presenter + 4);

    internal static unsafe DirectoryManager* new_directory_manager(BaseFileListView list, AbsolutePath* directory, CustomSettings* settings)
    {
        DirectoryManager* manager = (DirectoryManager*)@new(directory_manager_size);
        ConstructAbsolutePath(GetDirectory(manager), directory);
        *(int*)((byte*)manager + 72) = (int)settings;
        FileInfoLoader* loader = (FileInfoLoader*)@new(12);
        *(int*)((byte*)loader + 8) = (int)GetDirectory(manager);
        *(int*)((byte*)manager + 4) = (int)loader;
        DirectoryPresenter* presenter = GetPresenter(manager);
        *(int*)presenter = (int)(IntPtr)GCHandle.Alloc(list);
        *(uint*)((byte*)presenter + 28) = 2000;
        return manager;
    }

    /// <summary>Stops the workers and watchers, frees what the manager owns and the manager itself.</summary>
    internal static unsafe void delete_directory_manager(DirectoryManager* manager)
    {
        WorkerThread* worker = (WorkerThread*)((byte*)manager + 1176);
        // A load still running finds its number outdated and drops its result.
        *(int*)((byte*)worker + 4) += 1;
        if (*(int*)worker != 0)
        {
            ((GCHandle)new IntPtr(*(int*)worker)).Free();
            *(int*)worker = 0;
        }
        ShutdownDirectoryManager(manager);
        DirectoryPresenter* presenter = GetPresenter(manager);
        destroy_highlight_timer(presenter);
        destroy_contents(GetContents(presenter));
        ((GCHandle)new IntPtr(*(int*)presenter)).Free();
        DestroyAbsolutePath(GetDirectory(manager));
        delete(manager);
    }

    internal static unsafe void set_directory(DirectoryManager* manager, AbsolutePath* directory)
    {
        DestroyAbsolutePath(GetDirectory(manager));
        ConstructAbsolutePath(GetDirectory(manager), directory);
    }

    private static unsafe void destroy_contents(std.FileInfoVector* contents)
    {
        uint* fields = (uint*)contents;
        if (fields[3] != 0)
        {
            for (uint entry = fields[3]; entry != fields[4]; entry += find_data_size)
                DestroyFindData((FindFileData*)entry);
            delete((void*)fields[3]);
        }
        fields[3] = fields[4] = fields[5] = 0;
    }

    internal static unsafe uint contents_count(std.FileInfoVector* contents)
    {
        uint* fields = (uint*)contents;
        return (fields[4] - fields[3]) / find_data_size;
    }

    internal static unsafe FindFileData* contents_at(std.FileInfoVector* contents, uint index)
    {
        return (FindFileData*)(*(uint*)((byte*)contents + 12) + index * find_data_size);
    }

    /// <summary>Fills a FindFileData from what the file system tells of one entry.</summary>
    private static unsafe void fill_find_data(FindFileData* data, FileSystemInfo info)
    {
        uint attributes = (uint)info.Attributes;
        if (info.Name.StartsWith("."))
            attributes |= 2u;
        *(uint*)data = attributes;
        *(long*)((byte*)data + 4) = info.CreationTimeUtc.ToFileTimeUtc();
        *(long*)((byte*)data + 12) = info.LastAccessTimeUtc.ToFileTimeUtc();
        *(long*)((byte*)data + 20) = info.LastWriteTimeUtc.ToFileTimeUtc();
        ulong size = info is FileInfo file ? (ulong)file.Length : 0;
        *(uint*)((byte*)data + 28) = (uint)(size >> 32);
        *(uint*)((byte*)data + 32) = (uint)size;
        cli_to_wstring((std.NativeWideString*)((byte*)data + 40), info.Name);
        cli_to_wstring((std.NativeWideString*)((byte*)data + 68), "");
    }

    internal static unsafe ulong find_data_size_of(FindFileData* data)
    {
        return ((ulong)*(uint*)((byte*)data + 28) << 32) | *(uint*)((byte*)data + 32);
    }

    /// <summary>Reads the folder's entries into a new vector on the native heap.</summary>
    private static unsafe std.FileInfoVector* read_directory(string directory)
    {
        std.FileInfoVector* contents = (std.FileInfoVector*)@new(24);
        try
        {
            foreach (FileSystemInfo info in new DirectoryInfo(directory).EnumerateFileSystemInfos())
                fill_find_data((FindFileData*)vector_append_slot(contents, find_data_size), info);
        }
        catch
        {
            destroy_contents(contents);
            delete(contents);
            throw;
        }
        return contents;
    }

    /// <summary>
    /// Loads the folder on the worker thread. The list gets the new contents, or the error, on its
    /// own thread through on_directory_loaded, with the number of the load.
    /// </summary>
    internal static unsafe void load_directory(DirectoryManager* manager)
    {
        WorkerThread* worker = (WorkerThread*)((byte*)manager + 1176);
        int load = *(int*)((byte*)worker + 4) += 1;
        string directory = absolute_path_to_cli(GetDirectory(manager));
        BaseFileListView list = presenter_list(GetPresenter(manager));
        FileInfoLoader* loader = (FileInfoLoader*)*(int*)((byte*)manager + 4);
        bool second_pass = *((byte*)manager + 1) != 0;
        Thread thread = new Thread(() =>
        {
            std.FileInfoVector* contents = null;
            Exception error = null;
            try
            {
                contents = read_directory(directory);
                RefreshContentsOf(loader, contents, second_pass);
            }
            catch (Exception e)
            {
                error = e;
            }
            IntPtr result = (IntPtr)contents;
            try
            {
                list.BeginInvoke((MethodInvoker)(() => list.on_directory_loaded(result, load, error)));
            }
            catch (InvalidOperationException)
            {
                // The list is gone; so is the need for the contents.
                if (contents != null)
                {
                    destroy_contents(contents);
                    delete(contents);
                }
            }
        });
        thread.IsBackground = true;
        if (*(int*)worker != 0)
            ((GCHandle)new IntPtr(*(int*)worker)).Free();
        *(int*)worker = (int)(IntPtr)GCHandle.Alloc(thread);
        thread.Start();
    }

    private static unsafe void RefreshContentsOf(FileInfoLoader* loader, std.FileInfoVector* contents, bool second_pass)
    {
        FillSizesOnDisk(loader, contents);
        if (second_pass)
            FillFolderSizes(loader, contents);
    }

    /// <summary>Whether the worker is still loading.</summary>
    internal static unsafe bool IsWorkerThreadAlive(WorkerThread* worker)
    {
        if (*(int*)worker == 0)
            return false;
        return ((Thread)((GCHandle)new IntPtr(*(int*)worker)).Target).IsAlive;
    }

    internal static unsafe bool is_latest_load(DirectoryManager* manager, int load) => *(int*)((byte*)manager + 1176 + 4) == load;

    /// <summary>
    /// Takes over the loaded contents when they belong to the latest load, and shows them.
    /// Returns false for an outdated load, whose contents are freed.
    /// </summary>
    internal static unsafe bool take_contents(DirectoryManager* manager, std.FileInfoVector* contents, int load)
    {
        if (!is_latest_load(manager, load))
        {
            destroy_contents(contents);
            delete(contents);
            return false;
        }
        DirectoryPresenter* presenter = GetPresenter(manager);
        destroy_contents(GetContents(presenter));
        Buffer.MemoryCopy(contents, GetContents(presenter), 24, 24);
        delete(contents);
        present(presenter);
        paint_highlighted_files(presenter);
        return true;
    }

    /// <summary>The path of the entry at index of the contents.</summary>
    internal static unsafe string entry_path(DirectoryManager* manager, uint index)
    {
        FileName* name = (FileName*)((byte*)contents_at(GetContents(GetPresenter(manager)), index) + 40);
        return Path.Combine(absolute_path_to_cli(GetDirectory(manager)), wstring_to_cli((std.NativeWideString*)name));
    }

    internal static unsafe bool entry_is_directory(DirectoryManager* manager, uint index)
    {
        return IsDirectory((FileAttributes*)contents_at(GetContents(GetPresenter(manager)), index));
    }

    /// <summary>
    /// Shows the contents in the list by the view the presenter holds at +36: the hidden files only
    /// when it says so, sorted by its column and direction, folders first and by file groups when
    /// it says so, the name breaking ties in natural order. Each item is tagged with its entry's
    /// index in the contents.
    /// </summary>
    internal static unsafe void present(DirectoryPresenter* presenter)
    {
        BaseFileListView list = presenter_list(presenter);
        std.FileInfoVector* contents = GetContents(presenter);
        PresentationParameters* view = (PresentationParameters*)*(int*)((byte*)presenter + 36);
        PriorityGroups* groups = *view_flag(view, view_sort_groups) ? (PriorityGroups*)*(int*)((byte*)presenter + 32) : null;
        int[] columns = view_column_ids(view);
        int sort_column = *view_sort_column(view);
        int direction = *view_flag(view, view_ascending) ? 1 : -1;
        bool folders_first = *view_flag(view, view_folders_first);
        System.Collections.Generic.List<uint> order = new System.Collections.Generic.List<uint>();
        uint count = contents_count(contents);
        for (uint i = 0; i < count; i++)
            if (*view_flag(view, view_hidden_files) || !HasAttribute((FileAttributes*)contents_at(contents, i), 2u))
                order.Add(i);
        // Each entry's group is found once, not at every comparison.
        int[] ranks = new int[groups != null ? count : 0];
        foreach (uint i in order)
            if (groups != null)
                ranks[i] = group_rank(groups, contents_at(contents, i));
        order.Sort((a, b) =>
        {
            FindFileData* x = contents_at(contents, a), y = contents_at(contents, b);
            bool x_directory = IsDirectory((FileAttributes*)x), y_directory = IsDirectory((FileAttributes*)y);
            if (folders_first && x_directory != y_directory)
                return x_directory ? -1 : 1;
            int result = 0;
            if (groups != null)
                result = ranks[a].CompareTo(ranks[b]);
            if (result == 0)
                result = direction * compare_by_column(x, y, sort_column);
            if (result == 0)
                result = compare_by_column(x, y, column_name);
            return result;
        });
        PicturesToIconInfo* pictures = (PicturesToIconInfo*)*(int*)((byte*)*(int*)((byte*)presenter - 192 + 4) + 4);
        string directory = absolute_path_to_cli((AbsolutePath*)((byte*)presenter - 192 + 16));
        list.reset_icons();
        ListViewItem[] items = new ListViewItem[order.Count];
        for (int i = 0; i < items.Length; i++)
        {
            FindFileData* data = contents_at(contents, order[i]);
            ListViewItem item = new ListViewItem(column_text(data, column_name), picture_icon(list, pictures, directory, data));
            item.Tag = order[i];
            item.ForeColor = file_color((FileAttributes*)data);
            foreach (int column in columns)
                item.SubItems.Add(column_text(data, column));
            items[i] = item;
        }
        list.BeginUpdate();
        try
        {
            list.Items.Clear();
            list.Items.AddRange(items);
        }
        finally
        {
            list.EndUpdate();
        }
    }

    /// <summary>
    /// The icon of an entry: for a file matching one of the picture masks, the picture itself at the
    /// mask's size, upright; else the placeholder.
    /// </summary>
    private static unsafe int picture_icon(BaseFileListView list, PicturesToIconInfo* pictures, string directory, FindFileData* data)
    {
        if (pictures == null || IsDirectory((FileAttributes*)data))
            return 0;
        string name = wstring_to_cli((std.NativeWideString*)((byte*)data + 40));
        byte* tree = (byte*)pictures;
        // Each node of the map holds a mask at +12 and its size at +40.
        for (byte* node = tree_first(tree); node != null && node != tree_end(tree); node = map_next(node, 32))
            if (mask_matches((std.NativeWideString*)(node + 12), (FileName*)((byte*)data + 40)))
            {
                try
                {
                    using (System.IO.MemoryStream stream = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(System.IO.Path.Combine(directory, name))))
                    using (System.Drawing.Image picture = System.Drawing.Image.FromStream(stream))
                    {
                        ApplyExifOrientation(picture);
                        return list.add_icon(picture, (int)*(uint*)(node + 40));
                    }
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        return 0;
    }

    private static unsafe int compare_by_column(FindFileData* x, FindFileData* y, int column)
    {
        switch (column)
        {
            case column_name:
                return StrCmpLogicalW(GetWideChars((std.NativeWideString*)((byte*)x + 40)), GetWideChars((std.NativeWideString*)((byte*)y + 40)));
            case column_size:
                return find_data_size_of(x).CompareTo(find_data_size_of(y));
            case column_on_disk:
                return (*(ulong*)((byte*)x + 96)).CompareTo(*(ulong*)((byte*)y + 96));
            case column_modified:
            case column_created:
            case column_accessed:
                int offset = column == column_modified ? 20 : column == column_created ? 4 : 12;
                return (*(long*)((byte*)x + offset)).CompareTo(*(long*)((byte*)y + offset));
            case column_attributes:
                return (*(uint*)x).CompareTo(*(uint*)y);
        }
        return 0;
    }

    private static unsafe string column_text(FindFileData* data, int column)
    {
        bool is_directory = IsDirectory((FileAttributes*)data);
        switch (column)
        {
            case column_name:
                return wstring_to_cli((std.NativeWideString*)((byte*)data + 40));
            case column_size:
                ulong size = find_data_size_of(data);
                return is_directory && size == 0 ? "" : size.ToString("N0");
            case column_on_disk:
                return is_directory ? "" : (*(ulong*)((byte*)data + 96)).ToString("N0");
            case column_modified:
            case column_created:
            case column_accessed:
                int offset = column == column_modified ? 20 : column == column_created ? 4 : 12;
                return DateTime.FromFileTimeUtc(*(long*)((byte*)data + offset)).ToLocalTime().ToString("yyyy-MM-dd HH:mm");
            case column_attributes:
                return attributes_text(*(uint*)data);
        }
        return "";
    }

    /// <summary>
    /// Where the file's group puts it: the top groups in their order, then the files of no group,
    /// then the bottom groups in theirs. A group takes the files matching one of its masks.
    /// </summary>
    private static unsafe int group_rank(PriorityGroups* groups, FindFileData* data)
    {
        FileName* name = (FileName*)((byte*)data + 40);
        int top = group_index((byte*)groups + 32, name);
        if (top >= 0)
            return top;
        int top_count = (int)vector_count((byte*)groups + 32, 52);
        int bottom = group_index((byte*)groups + 56, name);
        return bottom >= 0 ? top_count + 1 + bottom : top_count;
    }

    private static unsafe int group_index(byte* group_vector, FileName* name)
    {
        uint count = vector_count(group_vector, 52);
        for (uint i = 0; i < count; i++)
        {
            byte* masks = vector_at(group_vector, 52, i) + 28;
            uint mask_count = vector_count(masks, 28);
            for (uint m = 0; m < mask_count; m++)
                if (mask_matches((std.NativeWideString*)vector_at(masks, 28, m), name))
                    return (int)i;
        }
        return -1;
    }

    /// <summary>
    /// A file mask such as "*.txt" or "report?.doc" against a name, as the search matches them
    /// (MatchesFileNameMask on the mask in lower case).
    /// </summary>
    internal static unsafe bool mask_matches(std.NativeWideString* mask, FileName* name)
    {
        byte* lower = stackalloc byte[28];
        ToLowerMask((FileNameMask*)lower, mask);
        bool matches = MatchesFileNameMask((FileNameMask*)lower, name);
        DestroyWideString((std.NativeWideString*)lower);
        return matches;
    }

    /// <summary>The list now shows its contents by view.</summary>
    internal static unsafe void set_presenter_view(DirectoryManager* manager, PresentationParameters* view)
    {
        DirectoryPresenter* presenter = GetPresenter(manager);
        *(int*)((byte*)presenter + 36) = (int)view;
        present(presenter);
    }

    private static string attributes_text(uint attributes)
    {
        string text = "";
        string letters = "RHS DA";
        for (int bit = 0; bit < letters.Length; bit++)
            if (letters[bit] != ' ' && (attributes & (1u << bit)) != 0)
                text += letters[bit];
        return text;
    }

    private static unsafe string loader_directory(FileInfoLoader* loader) => absolute_path_to_cli((AbsolutePath*)*(int*)((byte*)loader + 8));

    /// <summary>
    /// Fills in each file's size on disk, from the volume's cluster size (read once).
    /// </summary>
    internal static unsafe void FillSizesOnDisk(FileInfoLoader* loader, std.FileInfoVector* contents)
    {
        string directory = loader_directory(loader);
        if (*(uint*)loader == 0)
        {
            uint sectors, bytes, free_clusters, total;
            fixed (char* root = directory)
                *(uint*)loader = GetDiskFreeSpaceW(root, &sectors, &bytes, &free_clusters, &total) != 0 ? sectors * bytes : 0;
        }
        uint count = contents_count(contents);
        for (uint i = 0; i < count; i++)
        {
            FindFileData* data = contents_at(contents, i);
            if (IsDirectory((FileAttributes*)data))
                continue;
            AbsolutePath* file = new_absolute_path(Path.Combine(directory, wstring_to_cli((std.NativeWideString*)((byte*)data + 40))));
            try
            {
                *(ulong*)((byte*)data + 96) = on_disk_file_size(file, find_data_size_of(data), *(uint*)loader);
            }
            finally
            {
                DestroyAbsolutePath(file);
                delete(file);
            }
        }
    }

    /// <summary>
    /// The second pass: each folder's size is the sum of the sizes of the files below it.
    /// </summary>
    internal static unsafe void FillFolderSizes(FileInfoLoader* loader, std.FileInfoVector* contents)
    {
        string directory = loader_directory(loader);
        uint count = contents_count(contents);
        for (uint i = 0; i < count; i++)
        {
            FindFileData* data = contents_at(contents, i);
            if (!IsDirectory((FileAttributes*)data))
                continue;
            ulong size = 0;
            try
            {
                foreach (FileInfo file in new DirectoryInfo(Path.Combine(directory, wstring_to_cli((std.NativeWideString*)((byte*)data + 40)))).EnumerateFiles("*", SearchOption.AllDirectories))
                    size += (ulong)file.Length;
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            *(uint*)((byte*)data + 28) = (uint)(size >> 32);
            *(uint*)((byte*)data + 32) = (uint)size;
        }
    }

    internal static unsafe bool HasFileAttribute(FileAttributes* attributes, uint attribute) => HasAttribute(attributes, attribute);

    internal static unsafe void DestroyFindData(FindFileData* _Entry)
    {
        DestroyWideString((std.NativeWideString*)((byte*)_Entry + 40));
        DestroyWideString((std.NativeWideString*)((byte*)_Entry + 68));
    }

    /// <summary>The space the file takes on disk, or its plain size when that cannot be read.</summary>
    internal static unsafe ulong compressed_file_size(AbsolutePath* file, ulong pure_file_size)
    {
        uint high;
        uint low;
        fixed (char* name = absolute_path_to_cli(file))
            low = GetCompressedFileSizeW(name, &high);
        if (low == uint.MaxValue && high == 0)
            return pure_file_size;
        return ((ulong)high << 32) | low;
    }

    /// <summary>Rounds size up to whole clusters; a cluster size of 0 leaves it as it is.</summary>
    internal static long file_size_rounded_to_cluster(long size, long cluster_size)
    {
        if (cluster_size <= 0)
            return size;
        return (size + cluster_size - 1) / cluster_size * cluster_size;
    }

    /// <summary>Stops the loader: it lets go of the picture icon info and the folder it borrowed.</summary>
    internal static unsafe void StopFileInfoLoader(FileInfoLoader* loader)
    {
        *(int*)((byte*)loader + 4) = 0;
        *(int*)((byte*)loader + 8) = 0;
    }

    internal static unsafe void SetLoaderPicturesInfo(FileInfoLoader* loader, PicturesToIconInfo* pictures_info)
    {
        *(int*)((byte*)loader + 4) = (int)pictures_info;
    }

    internal static unsafe void SetPresenterPriorityGroups(DirectoryPresenter* presenter, PriorityGroups* priorities)
    {
        *(int*)((byte*)presenter + 32) = (int)priorities;
    }

    internal static unsafe void SetPresenterHighlightDuration(DirectoryPresenter* presenter, uint files_highlighting_duration_ms)
    {
        *(uint*)((byte*)presenter + 28) = files_highlighting_duration_ms;
    }

    private static unsafe BaseFileListView presenter_list(DirectoryPresenter* presenter)
    {
        return (BaseFileListView)((GCHandle)new IntPtr(*(int*)presenter)).Target;
    }

    /// <summary>Selects the file in the list and scrolls it into view.</summary>
    internal static unsafe void SelectAndRevealFile(DirectoryPresenter* presenter, AbsolutePath* file)
    {
        std.FileList* parts = absolute_path_parts(file);
        if (parts == null)
            return;
        string name = wstring_to_cli((std.NativeWideString*)GetFileNameAt(parts, file_list_count(parts) - 1));
        BaseFileListView list = presenter_list(presenter);
        list.SelectedItems.Clear();
        foreach (ListViewItem item in list.Items)
            if (string.Equals(item.Text, name, StringComparison.OrdinalIgnoreCase))
            {
                item.Selected = true;
                item.Focused = true;
                item.EnsureVisible();
                break;
            }
    }

    /// <summary>Selects every item.</summary>
    internal static unsafe void SelectAllListItems(DirectoryPresenter* presenter)
    {
        BaseFileListView list = presenter_list(presenter);
        list.BeginUpdate();
        foreach (ListViewItem item in list.Items)
            item.Selected = true;
        list.EndUpdate();
    }

    /// <summary>Selects the files and leaves the folders out.</summary>
    internal static unsafe void SelectFilesOnly(DirectoryPresenter* presenter)
    {
        BaseFileListView list = presenter_list(presenter);
        std.FileInfoVector* contents = GetContents(presenter);
        list.BeginUpdate();
        foreach (ListViewItem item in list.Items)
            item.Selected = !IsDirectory((FileAttributes*)contents_at(contents, (uint)item.Tag));
        list.EndUpdate();
    }

    /// <summary>
    /// Monitoring on or off: on, a DirectoryWatcher (its FileSystemWatcher's GCHandle at +244)
    /// watches the folder, and its subfolders when the list asks for them, and every change
    /// reaches the list, and the folder is read again for the changes made while no one watched;
    /// off, the watcher is stopped and freed.
    /// </summary>
    internal static unsafe void SetDirectoryMonitoring(DirectoryManager* manager, bool enable)
    {
        DirectoryWatcher* watcher = (DirectoryWatcher*)*(int*)((byte*)manager + 8);
        if (!enable)
        {
            if (watcher != null)
            {
                StopDirectoryWatcher(watcher);
                delete(watcher);
                *(int*)((byte*)manager + 8) = 0;
            }
            return;
        }
        if (watcher != null)
            return;
        string directory = absolute_path_to_cli(GetDirectory(manager));
        // A folder that is gone cannot be watched: the read reports it.
        if (!Directory.Exists(directory))
        {
            load_directory(manager);
            return;
        }
        BaseFileListView list = presenter_list(GetPresenter(manager));
        FileSystemWatcher system_watcher = new FileSystemWatcher(directory);
        system_watcher.IncludeSubdirectories = list.get_monitoring_subdirectories();
        system_watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.Attributes;
        FileSystemEventHandler changed = (sender, e) => list.on_directory_changed(e.Name);
        system_watcher.Created += changed;
        system_watcher.Changed += changed;
        system_watcher.Deleted += changed;
        system_watcher.Renamed += (sender, e) => list.on_directory_changed(e.Name);
        watcher = (DirectoryWatcher*)@new(248);
        *(int*)((byte*)watcher + 244) = (int)(IntPtr)GCHandle.Alloc(system_watcher);
        *(int*)((byte*)manager + 8) = (int)watcher;
        system_watcher.EnableRaisingEvents = true;
        load_directory(manager);
    }

    /// <summary>Stops the watcher and lets go of its FileSystemWatcher.</summary>
    internal static unsafe void StopDirectoryWatcher(DirectoryWatcher* watcher)
    {
        int handle = *(int*)((byte*)watcher + 244);
        if (handle == 0)
            return;
        GCHandle gc_handle = (GCHandle)new IntPtr(handle);
        FileSystemWatcher system_watcher = (FileSystemWatcher)gc_handle.Target;
        system_watcher.EnableRaisingEvents = false;
        system_watcher.Dispose();
        gc_handle.Free();
        *(int*)((byte*)watcher + 244) = 0;
    }

    /// <summary>
    /// Stops the shell's change notifications for the folder; the handle registered with the
    /// shell sits at +0 and is released here.
    /// </summary>
    internal static unsafe void StopShellDirectoryWatcher(ShellDirectoryWatcher* watcher)
    {
        int handle = *(int*)watcher;
        if (handle != 0)
        {
            ((GCHandle)new IntPtr(handle)).Free();
            *(int*)watcher = 0;
        }
    }
}
