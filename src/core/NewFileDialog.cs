using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;

/// <summary>
/// The file types a new file can be made of: the extensions under the registry's classes root
/// with a ShellNew key (under the extension, or under its class as LoadShellNewKey opens it)
/// holding NullFile, Data or FileName. A FileTypeCreateInfo (96 bytes): +0 the type's
/// description (its class's default value), +28 the name a new file gets ("New " description
/// extension), +56 the extension, +84 set when the ShellNew key is under the class.
/// </summary>
internal partial class Module1
{
    private const int file_type_size = 96;

    internal static unsafe std.NativeWideString* GetFileTypeNewFileName(std.FileTypeRange* types, uint index)
    {
        return (std.NativeWideString*)((byte*)file_type_at(types, index) + 28);
    }

    internal static unsafe FileTypeCreateInfo* file_type_at(std.FileTypeRange* types, uint index)
    {
        return (FileTypeCreateInfo*)(*(uint*)((byte*)types + 12) + index * file_type_size);
    }

    internal static unsafe uint file_types_count(std.FileTypeRange* types)
    {
        return (*(uint*)((byte*)types + 16) - *(uint*)((byte*)types + 12)) / file_type_size;
    }

    /// <summary>The ShellNew key of the extension, or an empty handle.</summary>
    private static msclr.ManagedKeyHandle open_shell_new(string extension, bool under_class)
    {
        using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(extension))
        {
            msclr.ManagedKeyHandle shell_new = new msclr.ManagedKeyHandle();
            if (key == null)
                return shell_new;
            if (under_class)
                LoadShellNewKey(ref shell_new, key);
            else
                shell_new = new msclr.ManagedKeyHandle(key.OpenSubKey("ShellNew"));
            return shell_new;
        }
    }

    private static bool makes_new_file(msclr.ManagedKeyHandle shell_new)
    {
        RegistryKey key = shell_new.op_Implicit();
        return key != null && (key.GetValue("NullFile") != null || key.GetValue("Data") != null || key.GetValue("FileName") != null);
    }

    /// <summary>The registered types that make new files, by description; the caller frees them (FileTypesNativeHandle).</summary>
    internal static unsafe std.FileTypeRange* load_new_file_types()
    {
        List<Tuple<string, string, bool>> types = new List<Tuple<string, string, bool>>();
        foreach (string extension in Registry.ClassesRoot.GetSubKeyNames())
        {
            if (!extension.StartsWith(".") || extension.Length == 1)
                continue;
            bool under_class = false;
            msclr.ManagedKeyHandle shell_new = open_shell_new(extension, false);
            if (!makes_new_file(shell_new))
            {
                shell_new.Dispose();
                under_class = true;
                shell_new = open_shell_new(extension, true);
            }
            using (shell_new)
                if (!makes_new_file(shell_new))
                    continue;
            string description = null;
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(extension))
            using (RegistryKey type = key.GetValue(null) is string name && name.Length != 0 ? Registry.ClassesRoot.OpenSubKey(name) : null)
                description = type?.GetValue(null) as string;
            if (string.IsNullOrEmpty(description))
                description = extension.Substring(1).ToUpperInvariant() + " file";
            types.Add(Tuple.Create(description, extension, under_class));
        }
        types.Sort((a, b) => string.Compare(a.Item1, b.Item1, StringComparison.CurrentCultureIgnoreCase));
        std.FileTypeRange* range = (std.FileTypeRange*)@new(24);
        foreach (Tuple<string, string, bool> type in types)
        {
            byte* info = vector_append_slot(range, file_type_size);
            cli_to_wstring((std.NativeWideString*)info, type.Item1);
            cli_to_wstring((std.NativeWideString*)(info + 28), "New " + type.Item1 + type.Item2);
            cli_to_wstring((std.NativeWideString*)(info + 56), type.Item2);
            info[84] = type.Item3 ? (byte)1 : (byte)0;
        }
        return range;
    }

    internal static unsafe void destroy_file_types(std.FileTypeRange* types)
    {
        for (uint i = 0; i < file_types_count(types); i++)
            for (int field = 0; field < 84; field += 28)
                DestroyWideString((std.NativeWideString*)((byte*)file_type_at(types, i) + field));
        delete((void*)*(uint*)((byte*)types + 12));
        delete(types);
    }

    /// <summary>
    /// Makes the file as the type's ShellNew key says: a copy of its template (FileName, a path or a
    /// name in the user's templates folder), its Data, or empty (NullFile). An existing file stays
    /// and fails with an IOException.
    /// </summary>
    internal static unsafe void create_new_file(FileTypeCreateInfo* type, string path)
    {
        string extension = wstring_to_cli((std.NativeWideString*)((byte*)type + 56));
        using (msclr.ManagedKeyHandle shell_new = open_shell_new(extension, *((byte*)type + 84) != 0))
        {
            RegistryKey key = shell_new.op_Implicit();
            if (key == null)
                throw new IOException(extension + ": the file type is no longer registered.");
            object template = key.GetValue("FileName");
            object data = key.GetValue("Data");
            if (template is string name)
                File.Copy(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Templates), name), path);
            else
                using (FileStream file = new FileStream(path, FileMode.CreateNew))
                {
                    byte[] bytes = data as byte[] ?? (data is string text ? System.Text.Encoding.UTF8.GetBytes(text) : new byte[0]);
                    file.Write(bytes, 0, bytes.Length);
                }
        }
    }
}
