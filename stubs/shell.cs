// Stand-ins for the shell calls (shell32, shlwapi) that the native core imports.
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Copies an item id list (SHITEMIDs: a 2-byte size, then size - 2 bytes; a zero size ends the
    /// list) into a new block on the native heap, the heap ILFree gives it back to.
    /// </summary>
    internal static unsafe _ITEMIDLIST* ILClone(_ITEMIDLIST* pidl)
    {
        if (pidl == null)
        {
            return null;
        }
        uint size = 2;
        for (byte* item = (byte*)pidl; *(ushort*)item != 0; item += *(ushort*)item)
        {
            size += *(ushort*)item;
        }
        void* copy = @new(size);
        Buffer.MemoryCopy(pidl, copy, size, size);
        return (_ITEMIDLIST*)copy;
    }

    internal static unsafe void ILFree(_ITEMIDLIST* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int ILIsEqual(_ITEMIDLIST* pidl1, _ITEMIDLIST* pidl2)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void SHChangeNotification_Unlock(int arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int SHGetIconOverlayIndexW(void* arg0, int icon_index)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int StrCmpIW(char* arg0, char* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int StrCmpLogicalW(char* arg0, char* arg1)
    {
        throw new NotImplementedException();
    }
}
