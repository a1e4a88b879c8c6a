using System;
using Xunit;

/// <summary>Seeking and reading in the core's wide string buffer (the stream buffer of its formatting).</summary>
public class StreamBufferTests
{
    /// <summary>A buffer with "0123456789" written and the first 4 chars readable.</summary>
    private static unsafe boost.io.StreamBuffer2* make_buffer()
    {
        var buffer = (boost.io.StreamBuffer2*)Module1.@new(76);
        var chars = (char*)Module1.@new(20);
        for (int i = 0; i < 10; i++)
            chars[i] = (char)('0' + i);
        Module1.wtw((std.CharBuffer*)buffer, chars, chars + 10);
        Module1.wuk((std.CharBuffer*)buffer, 10);
        Module1.wuf((std.CharBuffer*)buffer, chars, chars, (int)(chars + 4));
        return buffer;
    }

    private static unsafe int seek(boost.io.StreamBuffer2* buffer, int off, int way, int which)
    {
        var result = (std.SeekResult*)Module1.@new(24);
        return *(int*)Module1.SeekStreamBuffer(buffer, result, off, way, which);
    }

    /// <summary>A seek returns the displacement of the read position, as the core's buffer does.</summary>
    [Fact]
    public unsafe void seeks_stay_within_the_written_text()
    {
        var buffer = make_buffer();
        Assert.Equal(2, seek(buffer, 2, 0, 1));
        Assert.Equal('2', (char)Module1.UnderflowChar(buffer));
        Assert.Equal(6, seek(buffer, -2, 2, 1));
        Assert.Equal(1, seek(buffer, 1, 1, 1));
        Assert.Equal(-1, seek(buffer, 2, 1, 1));
        Assert.Equal(-1, seek(buffer, 1, 1, 3));
        Assert.Equal(-4, seek(buffer, 5, 0, 3));
        Assert.Equal(5, (int)Module1.GetBufferLength(buffer));
    }

    [Fact]
    public unsafe void reading_past_the_input_end_needs_the_input_mode()
    {
        var buffer = make_buffer();
        Assert.Equal(4, seek(buffer, 4, 0, 1));
        Assert.Equal(0xFFFF, Module1.UnderflowChar(buffer));
        *(int*)((byte*)buffer + 68) = 1;
        Assert.Equal('4', (char)Module1.UnderflowChar(buffer));
    }
}
