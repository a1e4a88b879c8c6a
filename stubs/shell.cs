// Stand-ins for the shell calls (shell32, shlwapi) that the native core imports.
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>Item ID lists live on the native heap.</summary>
    internal static unsafe void ILFree(_ITEMIDLIST* pidl)
    {
        delete(pidl);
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

    /// <summary>
    /// An item ID list is a chain of SHITEMID (a 2-byte size cb that counts itself, then cb - 2
    /// bytes) ending with cb = 0. Two lists are equal when every item has the same bytes.
    /// </summary>
    internal static unsafe int ILIsEqual(_ITEMIDLIST* pidl1, _ITEMIDLIST* pidl2)
    {
        if (pidl1 == null || pidl2 == null)
            return pidl1 == pidl2 ? 1 : 0;
        for (byte* a = (byte*)pidl1, b = (byte*)pidl2; ; a += *(ushort*)a, b += *(ushort*)b)
        {
            ushort cb = *(ushort*)a;
            if (cb != *(ushort*)b || memcmp(a, b, cb) != 0)
                return 0;
            if (cb == 0)
                return 1;
        }
    }

    internal static int SHChangeNotification_Unlock(int change_lock) => close_handle((uint)change_lock);

    /// <summary>
    /// The overlay index (1-based) of a standard overlay asked for by IDO_SHGIOI_SHARE (0x0FFFFFFF),
    /// IDO_SHGIOI_LINK (0x0FFFFFFE), IDO_SHGIOI_SLOWFILE (0x0FFFFFFD) or IDO_SHGIOI_DEFAULT
    /// (0x0FFFFFFC): 1, 2, 3 and 4. Other icons are registered as no overlay, so they give -1.
    /// </summary>
    internal static unsafe int SHGetIconOverlayIndexW(char* icon_path, int icon_index)
    {
        return icon_path == null && icon_index >= 0x0FFFFFFC && icon_index <= 0x0FFFFFFF ? 0x10000000 - icon_index : -1;
    }

    private static int compare_ignoring_case(char a, char b)
    {
        a = char.ToUpperInvariant(a);
        b = char.ToUpperInvariant(b);
        return a == b ? 0 : a < b ? -1 : 1;
    }

    /// <summary>Compares two strings ignoring case, character by character: -1, 0 or 1.</summary>
    internal static unsafe int StrCmpIW(char* psz1, char* psz2)
    {
        for (; ; psz1++, psz2++)
        {
            int order = compare_ignoring_case(*psz1, *psz2);
            if (order != 0 || *psz1 == '\0')
                return order;
        }
    }

    /// <summary>
    /// Natural order, as Explorer sorts names: runs of digits compare by their value ("file2" before
    /// "file10") and come before other characters; equal values with more leading zeros come first;
    /// the rest compares ignoring case. Returns -1, 0 or 1.
    /// </summary>
    internal static unsafe int StrCmpLogicalW(char* psz1, char* psz2)
    {
        while (true)
        {
            bool digit1 = *psz1 >= '0' && *psz1 <= '9', digit2 = *psz2 >= '0' && *psz2 <= '9';
            if (digit1 && digit2)
            {
                char* start1 = psz1, start2 = psz2;
                while (*psz1 == '0')
                    psz1++;
                while (*psz2 == '0')
                    psz2++;
                char* value1 = psz1, value2 = psz2;
                while (*psz1 >= '0' && *psz1 <= '9')
                    psz1++;
                while (*psz2 >= '0' && *psz2 <= '9')
                    psz2++;
                // The longer value is the greater; values of one length compare digit by digit.
                long order = (psz1 - value1) - (psz2 - value2);
                for (int i = 0; order == 0 && value1 + i < psz1; i++)
                    order = value1[i] - value2[i];
                if (order == 0)
                    order = (psz2 - start2) - (psz1 - start1);
                if (order != 0)
                    return order < 0 ? -1 : 1;
            }
            else if (digit1 != digit2 && *psz1 != '\0' && *psz2 != '\0')
                return digit1 ? -1 : 1;
            else
            {
                int order = compare_ignoring_case(*psz1, *psz2);
                if (order != 0 || *psz1 == '\0')
                    return order;
                psz1++;
                psz2++;
            }
        }
    }
}
