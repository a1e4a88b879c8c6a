using System;
using System.Text;
using Xunit;

/// <summary>Narrow text in the system code page (UTF-8 here) becomes UTF-16 for the core's wide strings.</summary>
public class TextConversionTests
{
    [Fact]
    public unsafe void narrow_text_converts_to_utf16_with_room_for_the_terminator()
    {
        byte[] bytes = Encoding.Default.GetBytes("h\u00e9llo \u20ac");
        char* wide = stackalloc char[8];
        fixed (byte* narrow = bytes)
        {
            Assert.Equal(8u, Module1.ConvertMultiByteToWide((sbyte*)narrow, (uint)bytes.Length));
            Module1.CopyMultiByteToWide(wide, 8, (sbyte*)narrow, (uint)bytes.Length);
            Assert.Equal("h\u00e9llo \u20ac", new string(wide));
            sbyte* text = (sbyte*)narrow;
            Assert.Throws<ArgumentException>(() => Module1.CopyMultiByteToWide(wide, 7, text, (uint)bytes.Length));
            Assert.Equal(1u, Module1.ConvertMultiByteToWide((sbyte*)narrow, 0));
        }
    }
}
