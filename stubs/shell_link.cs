// Stand-in for the shell's link object (CLSID_ShellLink through IShellLinkW and IPersistFile): a
// link saved here is a symbolic link to its target, made by CreateSymbolicLinkW.
using System.ComponentModel;

internal class ShellLink
{
    private string path;

    /// <summary>IShellLinkW::SetPath: the file the link leads to.</summary>
    public void SetPath(string target)
    {
        this.path = target;
    }

    /// <summary>IPersistFile::Save: writes the link at file; an existing file stays and fails the save.</summary>
    public unsafe void Save(string file)
    {
        fixed (char* link = file, target = this.path)
            if (Module1.CreateSymbolicLinkW(link, target, 0) == 0)
                throw new Win32Exception((int)Module1.GetLastError());
    }
}
