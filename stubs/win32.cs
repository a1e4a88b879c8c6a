// Stand-ins for the Win32 calls (kernel32, user32, gdi32) that the native core imports.
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void CloseHandle(void* value)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void CloseHandle(uint handle)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void* CreateFileMappingW(void* fileHandle1, void* arg1, int arg2, int arg3, int arg4, void* arg5)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void* CreateFileW(char* arg0, uint arg1, int arg2, void* arg3, int arg4, int arg5, void* arg6)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int DeleteFileW(char* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void DeleteObject(uint createdFont)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void FreeLibrary(uint module)
    {
        throw new NotImplementedException();
    }

    internal static unsafe uint GetFileSize(void* fileHandle1, void* arg1)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.4.cs:217 ret:num:int
    internal static unsafe int GetLastError()
    {
        throw new NotImplementedException();
    }

    internal static unsafe void* MapViewOfFile(void* fileMapping1, int arg1, int arg2, int arg3, int arg4)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int MessageBoxW(HWND__* hWnd, char* lpText, char* lpCaption, uint uType)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.14.cs:19 ret:num:uint
    internal static unsafe int MultiByteToWideChar(uint arg0, uint arg1, sbyte* _src, int arg3, char* _dest, int arg5)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.13.cs:940 ret:num:uint
    internal static unsafe int MultiByteToWideChar(uint arg0, uint arg1, sbyte* _str, int arg3, int arg4, int arg5)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void SelectObject(int arg0, uint previousFont)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void SendMessageW(HWND__* hWND__, uint message, uint wParam, int arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void UnmapViewOfFile(void* viewOfFile1)
    {
        throw new NotImplementedException();
    }
}
