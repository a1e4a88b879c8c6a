// Stand-ins for the Win32 disk queries of the native core: the cluster size of a volume
// (GetDiskFreeSpaceW) and the space a file takes on disk (GetCompressedFileSizeW), read from the
// Linux file system through statvfs and stat.
using System;
using Mono.Unix.Native;

internal partial class Module1
{
    internal static unsafe int GetDiskFreeSpaceW(char* root, uint* sectors_per_cluster, uint* bytes_per_sector, uint* free_clusters, uint* total_clusters)
    {
        Statvfs info;
        if (Syscall.statvfs(new string(root), out info) != 0)
            return 0;
        ulong cluster = info.f_frsize != 0 ? info.f_frsize : info.f_bsize;
        *sectors_per_cluster = (uint)Math.Max(1UL, cluster / 512);
        *bytes_per_sector = (uint)Math.Min(cluster, 512UL);
        *free_clusters = (uint)Math.Min(info.f_bavail, uint.MaxValue);
        *total_clusters = (uint)Math.Min(info.f_blocks, uint.MaxValue);
        return 1;
    }

    /// <summary>The bytes allocated to the file; INVALID_FILE_SIZE (uint.MaxValue) when it cannot be read.</summary>
    internal static unsafe uint GetCompressedFileSizeW(char* file_name, uint* file_size_high)
    {
        Stat info;
        if (Syscall.stat(new string(file_name), out info) != 0)
        {
            *file_size_high = 0;
            return uint.MaxValue;
        }
        ulong allocated = (ulong)info.st_blocks * 512UL;
        *file_size_high = (uint)(allocated >> 32);
        return (uint)allocated;
    }
}
