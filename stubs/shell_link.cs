// Stand-in for the shell's link object (CLSID_ShellLink through IShellLinkW and IPersistFile): a
// link saved here is a symbolic link to its target.
using System.IO;
using Mono.Unix.Native;

internal class ShellLink
{
    private string path;

    /// <summary>IShellLinkW::SetPath: the file the link leads to.</summary>
    public void SetPath(string target)
    {
        this.path = target;
    }

    /// <summary>IPersistFile::Save: writes the link at file; an existing file stays and fails the save.</summary>
    public void Save(string file)
    {
        if (Syscall.symlink(this.path, file) != 0)
            throw new IOException(file + ": " + Stdlib.strerror(Stdlib.GetLastError()));
    }
}
