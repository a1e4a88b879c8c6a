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
}
