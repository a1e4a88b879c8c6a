using System;
using Xunit;

/// <summary>The core's std::sort of chars (introsort over insertion sort and overlapping moves).</summary>
public class CharSortTests
{
    [Fact]
    public unsafe void chars_come_out_in_order()
    {
        var random = new Random(7);
        foreach (int count in new[] { 0, 1, 7, 33, 500 })
        {
            char* chars = (char*)Module1.@new((uint)count * 2 + 2);
            char[] expected = new char[count];
            for (int i = 0; i < count; i++)
                expected[i] = chars[i] = (char)random.Next('0', 'z');
            Module1.HeapSortChars(chars, chars + count);
            Array.Sort(expected);
            Assert.Equal(new string(expected), new string(chars, 0, count));
        }
    }
}
