using System;
using System.Threading;
using Xunit;

public unsafe class FileIndexTests
{
    private static byte* Alloc(uint bytes) => (byte*)Module1.@new(bytes);

    private static string Name(byte* p) => Module1.wstring_to_cli((std.NativeWideString*)p);

    // A set<DirectorySize> of the names (in order) as a root with two children; n[3] is the head.
    private static int*[] SizeSet(params string[] names)
    {
        var n = new int*[4];
        for (int i = 0; i < 4; i++)
            n[i] = (int*)Alloc(92);
        for (int i = 0; i < 3; i++)
        {
            Module1.cli_to_wstring((std.NativeWideString*)(n[i] + 4), names[i]);
            n[i][0] = n[i][2] = (int)n[3];
            n[i][1] = (int)(i == 1 ? n[3] : n[1]);
        }
        ((byte*)n[3])[89] = 1;
        n[3][0] = n[1][0] = (int)n[0];
        n[3][1] = (int)n[1];
        n[3][2] = n[1][2] = (int)n[2];
        return n;
    }

    private static std.VectorTree.iterator Iterator(int* node)
    {
        std.VectorTree.iterator it;
        ((int*)&it)[0] = 1;
        ((int*)&it)[1] = (int)node;
        return it;
    }

    private static void Insert(int* vector, int index, int* first, int* last)
    {
        std.AskPosition where;
        ((int*)&where)[1] = vector[3] + index * 72;
        Module1.InsertRangeAtPosition((std.DirectorySizeVector*)vector, where, Iterator(first), Iterator(last));
    }

    private static string Names(int* vector)
    {
        string names = "";
        for (int p = vector[3]; p != vector[4]; p += 72)
            names += Name((byte*)p) + " ";
        return names;
    }

    [Fact]
    public void directory_sizes_from_a_set_go_in_at_the_position_in_the_set_order()
    {
        int*[] set = SizeSet("a2", "a10", "b");
        int* vector = (int*)Alloc(24), buffer = (int*)Alloc(5 * 72);
        Module1.cli_to_wstring((std.NativeWideString*)buffer, "x");
        Module1.cli_to_wstring((std.NativeWideString*)((byte*)buffer + 72), "y");
        vector[3] = (int)buffer;
        vector[4] = (int)buffer + 2 * 72;
        vector[5] = (int)buffer + 5 * 72;
        // With room, the copies are appended and rotated into place.
        Insert(vector, 1, set[0], set[3]);
        Assert.Equal("x a2 a10 b y ", Names(vector));
        Assert.Equal((int)buffer, vector[3]);
        // Without, the vector moves to a block half as large again.
        Insert(vector, 0, set[2], set[3]);
        Assert.Equal("b x a2 a10 b y ", Names(vector));
        Assert.Equal(7 * 72, vector[5] - vector[3]);
    }

    // An InitialFileInfo node of the FileListIndex (140 bytes: name index links at 112, sorted at 128).
    private static byte* File(string name, bool folder = false)
    {
        byte* node = Alloc(140);
        Module1.cli_to_wstring((std.NativeWideString*)node, name);
        *(int*)(node + 28) = folder ? 0x10 : 0x20;
        return node;
    }

    // Links three nodes, given in order, into the index at offset o: a black root, two red leaves.
    private static void Link(byte* header, byte*[] n, int o)
    {
        int* h = (int*)(header + o), root = (int*)(n[1] + o);
        h[0] = (int)root;
        h[1] = (int)(n[0] + o);
        h[2] = (int)(n[2] + o);
        root[0] = (int)h | 1;
        root[1] = h[1];
        root[2] = h[2];
        *(int*)(n[0] + o) = *(int*)(n[2] + o) = (int)root;
    }

    private static byte* Find(byte* list, string name)
    {
        std.NativeWideString* key = Module1.new_wstring(name);
        boost.multi_index.detail.AxcIndexEntry found;
        Module1.InsertFileNameIndex((FileListIndex*)list, &found, (FileName*)key);
        return (byte*)*(int*)&found;
    }

    [Fact]
    public void file_index_sorts_folders_first_and_erase_keeps_both_indices_whole()
    {
        byte* list = Alloc(220), header = Alloc(140);
        *(int*)(list + 4) = (int)header;
        var n = new[] { File("f1"), File("f2"), File("f10") };
        Link(header, n, 112);
        Link(header, n, 128);
        *(int*)(list + 176) = 3;
        var top = (boost.multi_index.detail.IndexNode*)n[1];
        Assert.Equal((IntPtr)n[2], (IntPtr)Module1.FindInsertionPointForFile(top, (boost.multi_index.detail.IndexNode*)header, null, (InitialFileInfo*)File("f3"), null));
        Assert.Equal((IntPtr)n[0], (IntPtr)Module1.FindInsertionPointForFile(top, (boost.multi_index.detail.IndexNode*)header, null, (InitialFileInfo*)File("z", true), null));

        boost.multi_index.detail.AxcIndexEntry next;
        byte* erased = n[1];
        Module1.EraseIndexEntry((FileListIndex*)list, &next, *(boost.multi_index.detail.AxcIndexEntry*)&erased);
        Assert.Equal((int)n[2], *(int*)&next);
        Assert.Equal(2u, Module1.GetIndexNodeCount((FileListIndex*)list));
        Assert.Equal((IntPtr)header, (IntPtr)Find(list, "f2"));
        Assert.Equal((IntPtr)n[0], (IntPtr)Find(list, "f1"));
        Assert.Equal((IntPtr)n[2], (IntPtr)Find(list, "f10"));
        // The sorted index goes f1, f10 and back to its header.
        byte* link = (byte*)*(int*)(header + 132);
        Assert.Equal((IntPtr)(n[0] + 128), (IntPtr)link);
        Assert.Equal((IntPtr)(n[2] + 128), (IntPtr)(link = Module1.link_next(link)));
        Assert.Equal((IntPtr)(header + 128), (IntPtr)Module1.link_next(link));

        Module1.ClearFileListIndex((FileListIndex*)list);
        Assert.Equal(0u, Module1.GetIndexNodeCount((FileListIndex*)list));
        Assert.Equal((IntPtr)header, (IntPtr)Find(list, "f1"));
    }

    [Fact]
    public void date_time_special_values_sit_at_the_ends_of_the_64_bit_range()
    {
        Assert.Equal(boost.date_time.special_values.pos_infin, Module1.ClassifySpecialValue(long.MaxValue));
        Assert.Equal(boost.date_time.special_values.not_a_date_time, Module1.ClassifySpecialValue(long.MaxValue - 1));
        Assert.Equal(boost.date_time.special_values.neg_infin, Module1.ClassifySpecialValue(long.MinValue));
        Assert.Equal(boost.date_time.special_values.not_special, Module1.ClassifySpecialValue(0));
    }

    [Fact]
    public void a_mutex_guard_waits_for_the_guard_holding_the_mutex()
    {
        IntPtr mutex = (IntPtr)Alloc(8);
        var guard = (boost.abf*)Alloc(8);
        Module1.InitMutexGuard(guard, (boost.mutex*)mutex);
        var other = new Thread(() =>
        {
            var second = (boost.abf*)Alloc(8);
            Module1.InitMutexGuard(second, (boost.mutex*)mutex);
            Module1.ReleaseWinHandle(second);
        });
        other.Start();
        Assert.False(other.Join(200));
        Module1.ReleaseWinHandle(guard);
        Assert.True(other.Join(5000));
    }
}
