using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void mka(boost.PointerElement* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void mnl(boost.io.detail.MoveOperations* hmPtr3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void mnn(boost.io.detail.MoveOperations* _Ptr, boost.io.detail.MoveOperations* _Val)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.cs:281 ret:ptr
    internal static unsafe void* moa(std.FlagSet* self)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void mof(std.CharRange* arg0, int arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void mqt(boost.ie* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void mrm(boost.optional_detail.OptionalFlag4* arg0, boost.LocaleHolder* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void muk(boost.ObjectBase* arg0)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Destroys a range of 84-byte title infos: the folder at 0 and the prefix images at 56 (8-byte
    /// items released with muk).
    /// </summary>
    internal static unsafe void mvk(TreeTabPageTitleInfo* _First, TreeTabPageTitleInfo* _Last, std.ky* allocator, std._Nonscalar_ptr_iterator_tag forData)
    {
        for (; _First != _Last; _First = (TreeTabPageTitleInfo*)((byte*)_First + 84))
        {
            absolute_path_destroy((AbsolutePath*)_First);
            uint* images = (uint*)((byte*)_First + 56);
            if (images[3] != 0)
            {
                for (uint item = images[3]; item != images[4]; item += 8)
                    muk((boost.ObjectBase*)item);
                delete((void*)images[3]);
            }
            images[3] = images[4] = images[5] = 0;
        }
    }

    /// <summary>
    /// Destroys a 140-byte title position: its text at 20 (see TreeTabPageTitles).
    /// </summary>
    internal static unsafe void mvo(TreeTabPageTitlePositionVertex* vertex)
    {
        DestroyWideString((std.NativeWideString*)((byte*)vertex + 20));
    }

    internal static unsafe void mwz(boost.optional_detail.OptionalFlagMi* arg0, AbsolutePath* val)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void mxi(boost.optional_detail.OptionalFlagMi* arg0, AbsolutePath* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void mxn(std.FileList* arg0, std.FileList* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wra(std.locale.facet* self)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wry(std.exception* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe sbyte wth(std.CharFacet* fac, char c, sbyte deflt)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wtj(std.locale* locale, std.locale* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int wtk()
    {
        throw new NotImplementedException();
    }

    internal static unsafe bool wtp(std.CharFacet* fac, int arg1, char c)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wtw(std.CharBuffer* self, char* first, char* last)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.cs:192 ret:ctx:ConditionalExpression
    internal static unsafe char* wua(std.CharBuffer* self)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wuf(std.CharBuffer* arg0, void* arg1, void* arg2, int arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe ushort wug(char* arg0)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.cs:160, Module1.cs:192 ret:num:uint
    internal static unsafe char* wuh(std.CharBuffer* self)
    {
        throw new NotImplementedException();
    }

    internal static unsafe ushort wui()
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.cs:130, Module1.cs:139, Module1.cs:597 ret:num:int
    internal static unsafe char* wuj(std.CharBuffer* self)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wuk(std.CharBuffer* hpPtr, int off)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wul(std.CharBuffer* arg0, int off)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.cs:95, Module1.cs:106, Module1.cs:176, Module1.cs:193 ret:num:int
    internal static unsafe char* wum(std.CharBuffer* self)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.cs:88, Module1.cs:93, Module1.cs:95, Module1.cs:103 ret:ptr
    internal static unsafe char* wun(std.CharBuffer* self)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.cs:86, Module1.cs:86, Module1.cs:87, Module1.cs:116 ret:ptr
    internal static unsafe char* wuo(std.CharBuffer* self)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wur(std.locale* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wut(std.CharacterAllocator* allocator, char* ptr, uint count)
    {
        throw new NotImplementedException();
    }
}
