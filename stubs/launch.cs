// Stand-in for the shell's running of files (ShellExecuteEx, and cmd.exe /k for a console): on
// this machine through Process.Start, a console through the machine's terminal or sh.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

internal partial class Module1
{
    /// <summary>
    /// Runs the file with the parameters in the directory: a program or script itself, another
    /// file through the desktop's opener (xdg-open). In a console, the command runs in the
    /// machine's terminal (x-terminal-emulator or xterm), which stays open after it, or through sh
    /// where there is none.
    /// </summary>
    internal static void launch(string file, string parameters, string directory, bool console)
    {
        ProcessStartInfo info = new ProcessStartInfo(file, parameters);
        if (console)
        {
            string command = shell_quote(file) + " " + parameters;
            string terminal = find_program("x-terminal-emulator") ?? find_program("xterm");
            info = terminal == null ? new ProcessStartInfo("sh", "-c " + shell_quote(command)) : new ProcessStartInfo(terminal, "-e sh -c " + shell_quote(command + "; exec sh"));
        }
        info.UseShellExecute = false;
        info.WorkingDirectory = directory;
        try
        {
            Process.Start(info).Dispose();
        }
        catch (Win32Exception) when (!console && File.Exists(file))
        {
            info = new ProcessStartInfo("xdg-open", shell_quote(file));
            info.UseShellExecute = false;
            info.WorkingDirectory = directory;
            Process.Start(info).Dispose();
        }
    }

    private static string shell_quote(string text) => "'" + text.Replace("'", "'\\''") + "'";

    private static string find_program(string name)
    {
        foreach (string directory in (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator))
            if (directory.Length != 0 && File.Exists(Path.Combine(directory, name)))
                return Path.Combine(directory, name);
        return null;
    }
}
