// Stand-ins for the reparse point calls of the native core. Linux has no junctions: a junction (a
// mount point) is a symbolic link to its folder, made as CreateSymbolicLinkW makes one; deleting a
// reparse point (DeviceIoControl with FSCTL_DELETE_REPARSE_POINT on the path opened with
// FILE_FLAG_OPEN_REPARSE_POINT) turns the link back into a plain empty folder or file.
using System.IO;
using Mono.Unix.Native;

internal partial class Module1
{
    private const uint SYMBOLIC_LINK_FLAG_DIRECTORY = 1, IO_REPARSE_TAG_MOUNT_POINT = 0xA0000003u, IO_REPARSE_TAG_SYMLINK = 0xA000000Cu;
    private const int ERROR_ALREADY_EXISTS = 183, ERROR_NOT_A_REPARSE_POINT = 4390, ERROR_REPARSE_TAG_MISMATCH = 4394;

    /// <summary>Records the Win32 code for the errno of a failed call and returns FALSE.</summary>
    private static int fail_errno()
    {
        Errno error = Stdlib.GetLastError();
        last_error = error == Errno.EEXIST ? ERROR_ALREADY_EXISTS : error == Errno.ENOENT || error == Errno.ENOTDIR ? ERROR_PATH_NOT_FOUND
            : error == Errno.EACCES || error == Errno.EPERM ? ERROR_ACCESS_DENIED : ERROR_GEN_FAILURE;
        return 0;
    }

    /// <summary>Makes symlink_file_name a symbolic link to target_file_name; the flags do not matter here.</summary>
    internal static unsafe int CreateSymbolicLinkW(char* symlink_file_name, char* target_file_name, uint flags)
    {
        return Syscall.symlink(new string(target_file_name), new string(symlink_file_name)) == 0 ? 1 : fail_errno();
    }

    /// <summary>
    /// FSCTL_DELETE_REPARSE_POINT on path: only a symbolic link is a reparse point here, and the
    /// junction tag does not fit a link to a file. The link is replaced by an empty folder when it led
    /// to one (a junction always does), else by an empty file.
    /// </summary>
    internal static unsafe int delete_reparse_point(char* path, uint tag)
    {
        string name = new string(path);
        Stat link;
        if (Syscall.lstat(name, out link) != 0)
            return fail_errno();
        bool folder = Directory.Exists(name);
        if ((link.st_mode & FilePermissions.S_IFMT) != FilePermissions.S_IFLNK)
            last_error = ERROR_NOT_A_REPARSE_POINT;
        else if (tag != IO_REPARSE_TAG_MOUNT_POINT && tag != IO_REPARSE_TAG_SYMLINK || tag == IO_REPARSE_TAG_MOUNT_POINT && File.Exists(name))
            last_error = ERROR_REPARSE_TAG_MISMATCH;
        else if (Syscall.unlink(name) != 0)
            return fail_errno();
        else
        {
            if (folder || tag == IO_REPARSE_TAG_MOUNT_POINT)
                Directory.CreateDirectory(name);
            else
                File.Create(name).Dispose();
            return 1;
        }
        return 0;
    }
}
