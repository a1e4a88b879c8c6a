using System;
using System.ComponentModel;
using System.IO;
using Xunit;

/// <summary>Rules of the core's server path ordering, junctions and folder contents.</summary>
public unsafe class CoreRulesTests
{
    /// <summary>60-byte server paths: a folder (which 0) for "/", a server name (which 1) otherwise.</summary>
    private static AbsoluteServerPath* ServerPaths(params string[] names)
    {
        byte* paths = (byte*)Module1.@new((uint)(60 * names.Length));
        for (int i = 0; i < names.Length; i++)
        {
            *(int*)(paths + 60 * i) = names[i] == "/" ? 0 : 1;
            if (names[i] == "/")
                Module1.absolute_path_from_cli((AbsolutePath*)(paths + 60 * i + 4), "/");
            else
                Module1.cli_to_wstring((std.NativeWideString*)(paths + 60 * i + 4), names[i]);
        }
        return (AbsoluteServerPath*)paths;
    }

    private static string[] Names(AbsoluteServerPath* paths, int count)
    {
        var names = new string[count];
        for (int i = 0; i < count; i++)
            names[i] = *(int*)((byte*)paths + 60 * i) == 0 ? "/" : Module1.wstring_to_cli((std.NativeWideString*)((byte*)paths + 60 * i + 4));
        return names;
    }

    [Fact]
    public void server_paths_sort_folders_first_then_servers_in_natural_order()
    {
        // Popping every path of a heap leaves them ascending.
        AbsoluteServerPath* heap = ServerPaths(@"\\host10", @"\\host2", @"\\Host9", "/", @"\\host1");
        Module1.IntrosortLoop(heap, (AbsoluteServerPath*)((byte*)heap + 300), default(ServerPathLess));
        Assert.Equal(new[] { "/", @"\\host1", @"\\host2", @"\\Host9", @"\\host10" }, Names(heap, 5));
        AbsoluteServerPath* three = ServerPaths(@"\\host10", "/", @"\\host2");
        Module1.MedianOfThree(three, (AbsoluteServerPath*)((byte*)three + 60), (AbsoluteServerPath*)((byte*)three + 120), default(ServerPathLess));
        Assert.Equal(new[] { "/", @"\\host2", @"\\host10" }, Names(three, 3));
    }

    [Fact]
    public void a_junction_leads_to_its_folder_and_leaves_an_empty_folder_when_removed()
    {
        string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        string target = Directory.CreateDirectory(Path.Combine(folder, "target")).FullName, link = Path.Combine(folder, "link");
        File.WriteAllText(Path.Combine(target, "a.txt"), "a");
        AbsolutePath* link_path = Module1.new_absolute_path(link), target_path = Module1.new_absolute_path(target);
        Module1.CreateLink(link_path, target_path);
        Assert.Equal("a", File.ReadAllText(Path.Combine(link, "a.txt")));
        Assert.Equal(183, Assert.Throws<Win32Exception>(() => Module1.CreateLink(link_path, target_path)).NativeErrorCode);
        Module1.MarkAsDefault(link_path);
        Assert.True(Directory.Exists(link));
        Assert.Empty(Directory.GetFileSystemEntries(link));
        Assert.True(File.Exists(Path.Combine(target, "a.txt")));
        Assert.Equal(4390, Assert.Throws<Win32Exception>(() => Module1.MarkAsDefault(link_path)).NativeErrorCode);
        Directory.Delete(folder, true);
    }

    private static std.FindRangeHolder* Contents(params string[] names)
    {
        std.FindRangeHolder* contents = (std.FindRangeHolder*)Module1.@new(24);
        Module1.ConstructEntryVector(contents);
        foreach (string name in names)
        {
            FindFileData* entry = (FindFileData*)Module1.vector_append_slot(contents, 104);
            *(uint*)entry = 32;
            Module1.cli_to_wstring((std.NativeWideString*)((byte*)entry + 40), name);
            Module1.cli_to_wstring((std.NativeWideString*)((byte*)entry + 68), "");
        }
        return contents;
    }

    private static string[] EntryNames(std.FindRangeHolder* contents)
    {
        uint count = Module1.contents_count((std.FileInfoVector*)contents);
        var names = new string[count];
        for (uint i = 0; i < count; i++)
            names[i] = Module1.wstring_to_cli((std.NativeWideString*)((byte*)Module1.contents_at((std.FileInfoVector*)contents, i) + 40));
        return names;
    }

    [Fact]
    public void folder_contents_assign_as_independent_copies()
    {
        // Into a block too small, over more entries than come, then within the block's room.
        std.FindRangeHolder* five = Contents("a long file name.txt", "b", "c", "d", "e"), two = Contents("x", "y"), target = Contents("old");
        Module1.AssignEntries(target, five);
        Module1.AssignEntries(target, two);
        Module1.AssignEntries(target, Contents("p", "q", "r"));
        std.FindRangeHolder* copy = (std.FindRangeHolder*)Module1.@new(24);
        Module1.ConstructEntryVector(copy, target);
        Module1.TidyEntries(target);
        Module1.TidyEntries(five);
        Assert.Equal(new[] { "p", "q", "r" }, EntryNames(copy));
        Assert.Empty(EntryNames(target));
        Assert.Equal(32u, *(uint*)Module1.contents_at((std.FileInfoVector*)copy, 2));
    }
}
