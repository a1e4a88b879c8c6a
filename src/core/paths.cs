using System;
using System.IO;

/// <summary>
/// The program's paths as the core lays them out. A RelativePath (std.FileList) is a vector of
/// FileName wide strings: first at +12, last at +16, end of storage at +20, 28 bytes an element.
/// An AbsolutePath (56 bytes) is its root as a wide string at +0 (the file system root, "/" here)
/// and an optional RelativePath at +28 (flag byte at +28, the vector at +32).
/// </summary>
internal partial class Module1
{
    /// <summary>
    /// Makes room for one more element at the end of a vector of element_size-byte, bitwise
    /// movable elements and returns the new slot, uninitialized.
    /// </summary>
    internal static unsafe byte* vector_append_slot(void* vector, uint element_size)
    {
        uint* fields = (uint*)vector;
        if (fields[4] == fields[5])
        {
            uint count = fields[3] == 0 ? 0 : (fields[4] - fields[3]) / element_size;
            uint capacity = count < 4 ? 4 : count * 2;
            byte* block = (byte*)@new(capacity * element_size);
            if (fields[3] != 0)
            {
                Buffer.MemoryCopy((void*)fields[3], block, capacity * element_size, count * element_size);
                delete((void*)fields[3]);
            }
            fields[3] = (uint)block;
            fields[4] = (uint)(block + count * element_size);
            fields[5] = (uint)(block + capacity * element_size);
        }
        byte* slot = (byte*)fields[4];
        fields[4] += element_size;
        return slot;
    }

    internal static unsafe uint vector_count(void* vector, uint element_size) => (((uint*)vector)[4] - ((uint*)vector)[3]) / element_size;

    internal static unsafe byte* vector_at(void* vector, uint element_size, uint index) => (byte*)((uint*)vector)[3] + index * element_size;

    internal static unsafe void file_list_init(std.FileList* list)
    {
        uint* fields = (uint*)list;
        for (int i = 0; i < 6; i++)
            fields[i] = 0;
    }

    internal static unsafe uint file_list_count(std.FileList* list)
    {
        uint* fields = (uint*)list;
        return (fields[4] - fields[3]) / 28;
    }

    internal static unsafe void file_list_append(std.FileList* list, string name)
    {
        cli_to_wstring((std.NativeWideString*)vector_append_slot(list, 28), name);
    }

    /// <summary>Copy construction of a vector of names into uninitialized storage.</summary>
    internal static unsafe void file_list_copy(std.FileList* target, std.FileList* source)
    {
        file_list_init(target);
        uint count = file_list_count(source);
        for (uint i = 0; i < count; i++)
            ConstructWideString((std.NativeWideString*)vector_append_slot(target, 28), (std.NativeWideString*)GetFileNameAt(source, i));
    }

    internal static unsafe std.FileList* absolute_path_parts(AbsolutePath* path)
    {
        return *((byte*)path + 28) != 0 ? (std.FileList*)((byte*)path + 32) : null;
    }

    /// <summary>Constructs path from a rooted file system path such as "/home/user/docs".</summary>
    internal static unsafe AbsolutePath* absolute_path_from_cli(AbsolutePath* path, string text)
    {
        string full = Path.GetFullPath(text);
        string root = Path.GetPathRoot(full);
        cli_to_wstring((std.NativeWideString*)path, root);
        *((byte*)path + 28) = 0;
        string rest = full.Substring(root.Length);
        string[] parts = rest.Split(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length != 0)
        {
            std.FileList* list = (std.FileList*)((byte*)path + 32);
            file_list_init(list);
            foreach (string part in parts)
                file_list_append(list, part);
            *((byte*)path + 28) = 1;
        }
        return path;
    }

    /// <summary>A new path on the native heap; the caller destroys it with DestroyAbsolutePath and deletes it.</summary>
    internal static unsafe AbsolutePath* new_absolute_path(string text)
    {
        return absolute_path_from_cli((AbsolutePath*)@new(56), text);
    }

    /// <summary>A new copy of source on the native heap; the caller destroys it with DestroyAbsolutePath and deletes it.</summary>
    internal static unsafe AbsolutePath* new_absolute_path(AbsolutePath* source)
    {
        AbsolutePath* copy = (AbsolutePath*)@new(56);
        ConstructAbsolutePath(copy, source);
        return copy;
    }

    internal static unsafe string absolute_path_to_cli(AbsolutePath* path)
    {
        string text = wstring_to_cli((std.NativeWideString*)path);
        std.FileList* parts = absolute_path_parts(path);
        if (parts != null)
        {
            uint count = file_list_count(parts);
            for (uint i = 0; i < count; i++)
            {
                if (i != 0)
                    text += Path.DirectorySeparatorChar;
                text += wstring_to_cli((std.NativeWideString*)GetFileNameAt(parts, i));
            }
        }
        return text;
    }
}
