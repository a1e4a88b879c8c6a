using System;
using Xunit;

public unsafe class CoreLibraryTests
{
    private static bool Root(string text) => Module1.IsRootOrUncPath(Module1.new_wstring(text));

    private static bool RootLike(string text) => Module1.IsRootLikePath(Module1.new_wstring(text));

    [Fact]
    public void path_roots_are_drives_slash_and_shares_and_servers_are_root_like()
    {
        Assert.True(Root(@"C:\") && Root("/") && Root(@"\\srv\share"));
        Assert.False(Root("C:") || Root(@"C:\x") || Root(@"\\srv") || Root(@"\\srv\share\") || Root(@"\\\share"));
        Assert.True(RootLike(@"\\srv"));
        Assert.False(RootLike(@"\\") || RootLike(@"\\srv\") || RootLike(""));
    }

    [Fact]
    public void push_back_keeps_the_characters_when_the_storage_grows()
    {
        var sequence = (std.CharSequence*)Module1.@new(24);
        for (char c = 'a'; c <= 'z'; c++)
        {
            Module1.orm(sequence, &c);
        }
        char* first = (char*)*(uint*)((byte*)sequence + 12);
        Assert.Equal("abcdefghijklmnopqrstuvwxyz", new string(first, 0, (int)((char*)*(uint*)((byte*)sequence + 16) - first)));
    }

    [Fact]
    public void relative_path_iterator_steps_by_file_names_and_traps_outside_the_path()
    {
        byte* path = (byte*)Module1.@new(24);
        byte* names = (byte*)Module1.@new(3 * 28);
        *(uint*)(path + 12) = (uint)names;
        *(uint*)(path + 16) = *(uint*)(path + 20) = (uint)(names + 3 * 28);
        int* iterator = (int*)Module1.@new(8);
        Module1.CopyIteratorBaseFrom((std._Iterator_base_aux*)iterator, (std._Container_base_aux*)path);
        iterator[1] = (int)(names + 3 * 28);
        Module1.OffsetIterator((std.BaseIterator*)iterator, 2);
        Assert.Equal((int)(names + 28), iterator[1]);
        Assert.Throws<InvalidOperationException>(() => Module1.OffsetIterator((std.BaseIterator*)iterator, 2));
    }
}
