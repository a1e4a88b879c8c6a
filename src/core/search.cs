using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>
/// The search as the core lays it out.
/// SearchFilter (92 bytes): +0 the name mask (a FileNameMask, the mask in lower case), +28 the
/// FindFileDataFilter: four optional 64-bit bounds (flag byte, value at +8): the smallest size at
/// +0, the largest at +16, the earliest and the latest write time (FILETIME) at +32 and +48.
/// FoundFile (200 bytes): +0 its FindFileData, +104 its folder (an AbsolutePath); the last 40
/// bytes are not used here.
/// SearchProgress (96 bytes): four vectors of AbsolutePath met since the progress was last taken:
/// +0 the folders and +24 the files found, +48 the folders and +72 the files searched (all of them).
/// SearchController (280 bytes): +0 a GCHandle of the worker thread, +4 set to stop the worker,
/// +5 set by the worker when it is done, +8 the filter, +100 the folder searched, +156 the files
/// found (a vector of FoundFile) and +180 the progress, both guarded by the lock object whose
/// GCHandle is at +276.
/// </summary>
internal partial class Module1
{
    private const uint found_file_size = 200;

    private static unsafe object search_lock(SearchController* controller) => ((GCHandle)new IntPtr(*(int*)((byte*)controller + 276))).Target;

    /// <summary>Starts searching the tree under folder, on a worker, for what the filter lets through.</summary>
    internal static unsafe SearchController* new_search_controller(string folder, string mask, ulong? smallest, ulong? largest, DateTime? earliest, DateTime? latest)
    {
        byte* controller = (byte*)@new(280);
        std.NativeWideString* text = new_wstring(mask);
        ToLowerMask((FileNameMask*)(controller + 8), text);
        DestroyWideString(text);
        delete(text);
        ulong?[] bounds = { smallest, largest, (ulong?)earliest?.ToFileTime(), (ulong?)latest?.ToFileTime() };
        for (int i = 0; i < bounds.Length; i++)
        {
            ulong bound = bounds[i].GetValueOrDefault();
            if (bounds[i].HasValue)
                AssignOptionalValue((boost.OptionalUInt64*)(controller + 36 + 16 * i), &bound);
        }
        absolute_path_from_cli((AbsolutePath*)(controller + 100), folder);
        *(int*)(controller + 276) = (int)(IntPtr)GCHandle.Alloc(new object());
        Thread worker = new Thread(() => search_worker((SearchController*)controller));
        worker.IsBackground = true;
        *(int*)controller = (int)(IntPtr)GCHandle.Alloc(worker);
        worker.Start();
        return (SearchController*)controller;
    }

    /// <summary>
    /// The next entry of a folder, or an empty result at its end; an entry that cannot be read (a
    /// link to nothing) is passed over.
    /// </summary>
    private static unsafe bool next_entry(IEnumerator<FileSystemInfo> entries, boost.OptionalFindFileData* entry, FindFileData* scratch)
    {
        ResetFindResult(entry);
        while (IsFindResultEmpty(entry) && entries.MoveNext())
        {
            try
            {
                fill_find_data(scratch, entries.Current);
            }
            catch (IOException)
            {
                continue;
            }
            InitFindResult(entry, scratch);
            DestroyFindData(scratch);
        }
        return !IsFindResultEmpty(entry);
    }

    /// <summary>
    /// Walks the tree, folder by folder, until it ends or the controller asks to stop. Every entry
    /// goes to the progress as searched; those the filter lets through also go to the progress and
    /// to the files as found. Folders that cannot be read are passed over, and links to folders
    /// are not followed.
    /// </summary>
    private static unsafe void search_worker(SearchController* controller)
    {
        byte* c = (byte*)controller;
        object guard = search_lock(controller);
        boost.OptionalFindFileData* entry = (boost.OptionalFindFileData*)@new(112);
        FindFileData* scratch = (FindFileData*)@new(find_data_size);
        FoundFile* found = (FoundFile*)@new(found_file_size);
        Stack<string> folders = new Stack<string>();
        folders.Push(absolute_path_to_cli((AbsolutePath*)(c + 100)));
        try
        {
            while (folders.Count != 0 && Volatile.Read(ref c[4]) == 0)
            {
                string folder = folders.Pop();
                absolute_path_from_cli((AbsolutePath*)((byte*)found + 104), folder);
                try
                {
                    using (IEnumerator<FileSystemInfo> entries = new DirectoryInfo(folder).EnumerateFileSystemInfos().GetEnumerator())
                        while (Volatile.Read(ref c[4]) == 0 && next_entry(entries, entry, scratch))
                        {
                            FindFileData* data = GetFoundFileData(entry);
                            uint attributes = *(uint*)data;
                            string name = Path.Combine(folder, wstring_to_cli((std.NativeWideString*)((byte*)data + 40)));
                            bool matches = MatchesSearchFilter((SearchFilter*)(c + 8), data);
                            if ((attributes & 0x410u) == 0x10u)
                                folders.Push(name);
                            if (matches)
                                ConstructFindDataFrom((FindFileData*)found, data);
                            byte* progress = c + 180 + ((attributes & 0x10u) != 0 ? 0 : 24);
                            lock (guard)
                            {
                                if (matches)
                                {
                                    ConstructFoundFile(null, (FoundFile*)vector_append_slot(c + 156, found_file_size), found);
                                    absolute_path_from_cli((AbsolutePath*)vector_append_slot(progress, 56), name);
                                }
                                absolute_path_from_cli((AbsolutePath*)vector_append_slot(progress + 48, 56), name);
                            }
                            if (matches)
                                DestroyFindData((FindFileData*)found);
                        }
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
                catch (System.Security.SecurityException)
                {
                }
                DestroyAbsolutePath((AbsolutePath*)((byte*)found + 104));
            }
        }
        finally
        {
            ResetFindResult(entry);
            delete(entry);
            delete(scratch);
            delete(found);
            lock (guard)
                c[5] = 1;
        }
    }

    /// <summary>Destroys a vector of element_size-byte elements and frees its storage.</summary>
    private static unsafe void destroy_vector(void* vector, uint element_size, delegate*<void*, void> destroy)
    {
        uint* fields = (uint*)vector;
        if (fields[3] != 0)
        {
            for (uint element = fields[3]; element != fields[4]; element += element_size)
                destroy((void*)element);
            delete((void*)fields[3]);
        }
        fields[3] = fields[4] = fields[5] = 0;
    }

    private static unsafe void destroy_path(void* path) => DestroyAbsolutePath((AbsolutePath*)path);

    private static unsafe void destroy_found_file(void* file)
    {
        DestroyFindData((FindFileData*)file);
        DestroyAbsolutePath((AbsolutePath*)((byte*)file + 104));
    }

    internal static unsafe void destroy_search_progress(SearchProgress* progress)
    {
        for (int i = 0; i < 4; i++)
            destroy_vector((byte*)progress + 24 * i, 56, &destroy_path);
    }

    /// <summary>
    /// Moves the progress gathered since the last call into progress (raw storage). Returns true
    /// once the worker is done: then nothing more will come.
    /// </summary>
    internal static unsafe bool take_search_progress(SearchController* controller, SearchProgress* progress)
    {
        byte* c = (byte*)controller;
        lock (search_lock(controller))
        {
            ConstructSearchProgress(null, progress, (SearchProgress*)(c + 180));
            destroy_search_progress((SearchProgress*)(c + 180));
            return c[5] != 0;
        }
    }

    /// <summary>
    /// Moves the files found since the last call into a new vector of FoundFile, which the caller
    /// frees with delete_found_files. done tells whether the worker is done.
    /// </summary>
    internal static unsafe std.VectorBase* take_found_files(SearchController* controller, out bool done)
    {
        byte* c = (byte*)controller;
        std.VectorBase* files = (std.VectorBase*)@new(24);
        lock (search_lock(controller))
        {
            Buffer.MemoryCopy(c + 156, files, 24, 24);
            *(ulong*)(c + 168) = 0;
            *(uint*)(c + 176) = 0;
            done = c[5] != 0;
        }
        return files;
    }

    internal static unsafe uint found_files_count(std.VectorBase* files) => (*(uint*)((byte*)files + 16) - *(uint*)((byte*)files + 12)) / found_file_size;

    internal static unsafe FoundFile* found_file_at(std.VectorBase* files, uint index) => (FoundFile*)(*(uint*)((byte*)files + 12) + index * found_file_size);

    internal static unsafe void delete_found_files(std.VectorBase* files)
    {
        destroy_vector(files, found_file_size, &destroy_found_file);
        delete(files);
    }

    /// <summary>Asks the worker to stop; it ends after the entry at hand.</summary>
    internal static unsafe void stop_search(SearchController* controller) => Volatile.Write(ref *((byte*)controller + 4), 1);

    /// <summary>The SearchController's destructor: the worker is stopped and waited for, then what it owns is freed.</summary>
    internal static unsafe void DestroySearchController(SearchController* m_ptr)
    {
        byte* c = (byte*)m_ptr;
        stop_search(m_ptr);
        GCHandle worker = (GCHandle)new IntPtr(*(int*)c);
        ((Thread)worker.Target).Join();
        worker.Free();
        DestroySearchFilter((SearchFilter*)(c + 8));
        DestroyAbsolutePath((AbsolutePath*)(c + 100));
        destroy_vector(c + 156, found_file_size, &destroy_found_file);
        destroy_search_progress((SearchProgress*)(c + 180));
        ((GCHandle)new IntPtr(*(int*)(c + 276))).Free();
    }
}
