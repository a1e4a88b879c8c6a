// Stand-in for the C++ runtime's operator new and delete: one heap mapped below 2 GB, so that the
// core's 4-byte pointer fields hold every native address (x86-64: mmap with MAP_32BIT; Arm: a low
// hint address).
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Allocate adds a 16-byte header holding the size class, rounds the total up to a power of two,
/// then reuses a freed block of that class or carves one from 64 MB low mappings; Free pushes the
/// block back onto its class's list and never unmaps.
/// </summary>
internal static unsafe class NativeHeap
{
    private const int PROT_READ = 1, PROT_WRITE = 2;
    private const int MAP_PRIVATE = 2, MAP_ANONYMOUS = 0x20, MAP_32BIT = 0x40;
    private const uint CHUNK = 64u << 20;
    private const int HEADER = 16;
    private static readonly object heap_lock = new object();
    // Free lists per size class: class k holds blocks of 16 << k bytes, the header included.
    private static readonly IntPtr[] free_lists = new IntPtr[32];
    private static byte* chunk_next, chunk_end;
    private static long low_hint = 0x10000000;

    [DllImport("libc", SetLastError = true)]
    private static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

    [DllImport("libc", SetLastError = true)]
    private static extern int munmap(IntPtr addr, UIntPtr length);

    private static byte* map_low(uint bytes)
    {
        bool arm = RuntimeInformation.ProcessArchitecture == Architecture.Arm64 || RuntimeInformation.ProcessArchitecture == Architecture.Arm;
        IntPtr p;
        if (!arm)
            p = mmap(IntPtr.Zero, (UIntPtr)bytes, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_32BIT, -1, IntPtr.Zero);
        else
        {
            p = mmap(new IntPtr(low_hint), (UIntPtr)bytes, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS, -1, IntPtr.Zero);
            low_hint += bytes;
        }
        if (p == new IntPtr(-1) || p == IntPtr.Zero)
            throw new OutOfMemoryException("mmap failed");
        if ((ulong)p.ToInt64() + bytes > 0x80000000UL)
        {
            munmap(p, (UIntPtr)bytes);
            throw new OutOfMemoryException("no native memory below 2 GB");
        }
        return (byte*)p;
    }

    private static int size_class(uint total)
    {
        int k = 0;
        while ((16u << k) < total)
            k++;
        return k;
    }

    public static void* Allocate(uint bytes)
    {
        uint total = bytes + HEADER;
        int k = size_class(total);
        uint block = 16u << k;
        lock (heap_lock)
        {
            byte* p;
            if (free_lists[k] != IntPtr.Zero)
            {
                p = (byte*)free_lists[k];
                free_lists[k] = *(IntPtr*)(p + HEADER);
            }
            else if (block > CHUNK / 4)
                p = map_low(block);
            else
            {
                if (chunk_next == null || chunk_next + block > chunk_end)
                {
                    chunk_next = map_low(CHUNK);
                    chunk_end = chunk_next + CHUNK;
                }
                p = chunk_next;
                chunk_next += block;
            }
            *(int*)p = k;
            byte* result = p + HEADER;
            // Zeroes the storage, unlike C++ operator new, which leaves it uninitialized.
            for (uint i = 0; i < bytes; i++)
                result[i] = 0;
            return result;
        }
    }

    public static void Free(void* pointer)
    {
        if (pointer == null)
            return;
        byte* p = (byte*)pointer - HEADER;
        lock (heap_lock)
        {
            int k = *(int*)p;
            *(IntPtr*)(p + HEADER) = free_lists[k];
            free_lists[k] = (IntPtr)p;
        }
    }
}

internal partial class Module1
{
    internal static unsafe void* @new(uint size) => NativeHeap.Allocate(size);

    internal static unsafe void delete(void* pointer) => NativeHeap.Free(pointer);

    /// <summary>The core also hands over addresses read from its 4-byte fields.</summary>
    internal static unsafe void delete(int pointer) => NativeHeap.Free((void*)(uint)pointer);

    internal static unsafe void delete(uint pointer) => NativeHeap.Free((void*)pointer);

    /// <summary>Placement delete: the storage belongs to the caller, so nothing is freed.</summary>
    internal static unsafe void delete(void* pointer, void* place)
    {
    }

    internal static unsafe void delete(void* pointer, int place)
    {
    }
}
