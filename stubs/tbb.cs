// Stand-in for Intel TBB, which the native core uses to run work in parallel.
using System;
using System.Runtime.InteropServices;
using System.Threading;

internal partial class Module1
{
    /// <summary>
    /// Spins until the lock byte is 0 and sets it to 1 atomically (through the aligned word that holds
    /// it). Returns 0, the value the scoped lock writes back to release it.
    /// </summary>
    internal static unsafe uint __TBB_LockByte(byte* flag)
    {
        int* word = (int*)((nint)flag & ~(nint)3);
        int shift = (int)((nint)flag & 3) * 8;
        for (SpinWait spin = new SpinWait(); ; spin.SpinOnce())
        {
            int old = Volatile.Read(ref *word);
            if ((old >> shift & 0xFF) == 0 && Interlocked.CompareExchange(ref *word, old | 1 << shift, old) == old)
                return 0;
        }
    }

    internal static unsafe void scalable_free(void* p)
    {
        delete(p);
    }

    internal static unsafe void* scalable_malloc(uint byteCount)
    {
        return @new(byteCount);
    }
}
