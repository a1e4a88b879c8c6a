using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>The slot at _Pos of the page vector (4-byte GCHandle slots, first at +12, last at +16).</summary>
    internal static unsafe NativePageSlot* PageVectorAt(std.NativePageVector* vector, uint _Pos)
    {
        if (_Pos >= (uint)((*(int*)((byte*)vector + 16) - *(int*)((byte*)vector + 12)) >> 2))
            _invalid_parameter_noinfo();
        return (NativePageSlot*)(*(int*)((byte*)vector + 12) + (int)(_Pos * 4u));
    }
}
