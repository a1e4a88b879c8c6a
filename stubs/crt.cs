// Stand-ins for the C runtime functions that the native core imports: memory moves and compares,
// the clock, time conversion, exit handlers and the invalid-parameter report.
using System;
using System.Collections.Generic;
using System.Diagnostics;

internal partial class Module1
{
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;

    private static readonly List<IntPtr> exit_handlers = new List<IntPtr>();
    private static readonly Stopwatch process_clock = Stopwatch.StartNew();
    [ThreadStatic] private static IntPtr time_buffer;

    /// <summary>Registers a handler run, last registered first, when the process exits.</summary>
    internal static unsafe void _atexit_m(delegate*<void> handler)
    {
        lock (exit_handlers)
        {
            if (exit_handlers.Count == 0)
                AppDomain.CurrentDomain.ProcessExit += (s, e) =>
                {
                    IntPtr[] handlers;
                    lock (exit_handlers)
                    {
                        handlers = exit_handlers.ToArray();
                        exit_handlers.Clear();
                    }
                    for (int i = handlers.Length - 1; i >= 0; i--)
                        ((delegate*<void>)handlers[i])();
                };
            exit_handlers.Add((IntPtr)handler);
        }
    }

    /// <summary>The checked library's report of a bad argument: the operation is abandoned.</summary>
    internal static void _invalid_parameter_noinfo()
    {
        throw new InvalidOperationException("Invalid parameter passed to a C runtime function.");
    }

    /// <summary>Milliseconds of processor clock since the process started (CLOCKS_PER_SEC is 1000).</summary>
    internal static int clock()
    {
        return (int)process_clock.ElapsedMilliseconds;
    }

    internal static unsafe int memcmp(void* buffer1, void* buffer2, uint count)
    {
        byte* a = (byte*)buffer1, b = (byte*)buffer2;
        for (uint i = 0; i < count; i++)
            if (a[i] != b[i])
                return a[i] < b[i] ? -1 : 1;
        return 0;
    }

    /// <summary>
    /// Copies count bytes, overlapping or not. A count larger than the destination zeroes it and
    /// returns ERANGE (34); a null pointer returns EINVAL (22).
    /// </summary>
    internal static unsafe int memmove_s(void* dest, uint number_of_elements, void* src, uint count)
    {
        if (count == 0)
            return 0;
        if (dest == null || src == null)
            return 22;
        if (number_of_elements < count)
        {
            byte* d = (byte*)dest;
            for (uint i = 0; i < number_of_elements; i++)
                d[i] = 0;
            return 34;
        }
        memmove(dest, src, count);
        return 0;
    }

    /// <summary>
    /// Copies count bytes, overlapping or not: Mono's Buffer.MemoryCopy copies front to back, so a
    /// destination above an overlapping source is filled from the back.
    /// </summary>
    internal static unsafe void memmove(void* dest, void* src, uint count)
    {
        byte* d = (byte*)dest, s = (byte*)src;
        if (d > s && d < s + count)
            while (count-- > 0)
                d[count] = s[count];
        else
            Buffer.MemoryCopy(s, d, count, count);
    }

    internal static unsafe tm* _localtime64(long* time) => to_tm(*time, true);

    internal static unsafe tm* _gmtime64(long* time) => to_tm(*time, false);

    /// <summary>
    /// Fills the thread's tm buffer: seconds, minutes, hours, day of month, month (0-11), years
    /// since 1900, day of week, day of year and the daylight flag. A negative time gives null.
    /// </summary>
    private static unsafe tm* to_tm(long seconds, bool local)
    {
        if (seconds < 0)
            return null;
        if (time_buffer == IntPtr.Zero)
            time_buffer = (IntPtr)@new(36);
        DateTime t = DateTimeOffset.FromUnixTimeSeconds(seconds).UtcDateTime;
        bool dst = false;
        if (local)
        {
            dst = TimeZoneInfo.Local.IsDaylightSavingTime(t);
            t = t.ToLocalTime();
        }
        int* f = (int*)time_buffer;
        f[0] = t.Second;
        f[1] = t.Minute;
        f[2] = t.Hour;
        f[3] = t.Day;
        f[4] = t.Month - 1;
        f[5] = t.Year - 1900;
        f[6] = (int)t.DayOfWeek;
        f[7] = t.DayOfYear - 1;
        f[8] = dst ? 1 : 0;
        return (tm*)time_buffer;
    }
}
