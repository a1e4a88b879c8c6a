using System;
using System.ComponentModel;
using System.IO;
using Xunit;

/// <summary>The core's file helpers over the file system: comparing contents and deleting.</summary>
public class FileAccessTests
{
    private static unsafe bool same(string a, string b) => Module1.compareFiles(Module1.new_wstring(a), Module1.new_wstring(b));

    [Fact]
    public void files_compare_by_content()
    {
        string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        string a = Path.Combine(folder, "a"), b = Path.Combine(folder, "b"), c = Path.Combine(folder, "c"), empty = Path.Combine(folder, "e");
        File.WriteAllText(a, "same text");
        File.WriteAllText(b, "same text");
        File.WriteAllText(c, "same texT");
        File.WriteAllText(empty, "");
        Assert.True(same(a, b));
        Assert.False(same(a, c));
        Assert.False(same(empty, empty));
        Assert.False(same(a, Path.Combine(folder, "missing")));
        Directory.Delete(folder, true);
    }

    [Fact]
    public unsafe void deleting_reports_the_windows_error()
    {
        string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        string file = Path.Combine(folder, "f");
        File.WriteAllText(file, "x");
        Module1.delete_stream(Module1.new_wstring(file));
        Assert.False(File.Exists(file));
        Assert.Equal(2, Assert.Throws<Win32Exception>(() => Module1.delete_stream(Module1.new_wstring(file))).NativeErrorCode);
        Assert.Equal(3, Assert.Throws<Win32Exception>(() => Module1.delete_stream(Module1.new_wstring(Path.Combine(file, "g")))).NativeErrorCode);
        Assert.Equal(5, Assert.Throws<Win32Exception>(() => Module1.delete_stream(Module1.new_wstring(folder))).NativeErrorCode);
        Directory.Delete(folder, true);
    }
}
