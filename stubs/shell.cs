// Stand-ins for the shell calls (shell32, shlwapi) that the native core imports.
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void ILFree(_ITEMIDLIST* arg0)
    {
        throw new NotImplementedException();
    }

    /// <summary>A copy of the id list (its items up to the zero terminator) on the native heap.</summary>
    internal static unsafe _ITEMIDLIST* ILClone(_ITEMIDLIST* pidl)
    {
        if (pidl == null)
            return null;
        uint size = 2;
        for (byte* item = (byte*)pidl; *(ushort*)item != 0; item += *(ushort*)item)
            size += *(ushort*)item;
        void* copy = @new(size);
        Buffer.MemoryCopy(pidl, copy, size, size);
        return (_ITEMIDLIST*)copy;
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

    /// <summary>Natural order, ignoring case: runs of digits compare by their value.</summary>
    internal static unsafe int StrCmpLogicalW(char* psz1, char* psz2)
    {
        while (*psz1 != 0 && *psz2 != 0)
        {
            if (char.IsDigit(*psz1) && char.IsDigit(*psz2))
            {
                while (*psz1 == '0') psz1++;
                while (*psz2 == '0') psz2++;
                char* a = psz1, b = psz2;
                while (char.IsDigit(*a)) a++;
                while (char.IsDigit(*b)) b++;
                if (a - psz1 != b - psz2)
                    return a - psz1 < b - psz2 ? -1 : 1;
                for (; psz1 != a; psz1++, psz2++)
                    if (*psz1 != *psz2)
                        return *psz1 < *psz2 ? -1 : 1;
                continue;
            }
            int c = string.Compare(new string(*psz1, 1), new string(*psz2, 1), StringComparison.CurrentCultureIgnoreCase);
            if (c != 0)
                return c < 0 ? -1 : 1;
            psz1++;
            psz2++;
        }
        return *psz1 == 0 ? (*psz2 == 0 ? 0 : -1) : 1;
    }
}
