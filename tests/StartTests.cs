using System;
using Xunit;

public class StartTests
{
    [Fact]
    public unsafe void native_heap_addresses_fit_in_four_bytes()
    {
        void* p = Module1.@new(100);
        Assert.True((ulong)p < 0x80000000UL);
        Assert.Equal((IntPtr)p, (IntPtr)(void*)(uint)(int)p);
        Module1.delete(p);
    }
}
