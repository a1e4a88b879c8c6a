/*
 * Pushes the letters a to z one at a time onto a sequence and reads back the characters between
 * the two pointers stored at offsets 12 and 16.
 */
using Xunit;

public unsafe class CoreLibraryTests
{
    [Fact]
    public void push_back_keeps_the_characters_when_the_storage_grows()
    {
        var sequence = (std.CharSequence*)Module1.@new(24);
        for (char c = 'a'; c <= 'z'; c++)
        {
            Module1.PushBackChar(sequence, &c);
        }
        char* first = (char*)*(uint*)((byte*)sequence + 12);
        Assert.Equal("abcdefghijklmnopqrstuvwxyz", new string(first, 0, (int)((char*)*(uint*)((byte*)sequence + 16) - first)));
    }
}
