using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

internal partial class Module1
{
    /// <summary>
    /// Destroys a boost::shared_ptr (+0 the pointer, +4 the shared count); optional's reset uses it.
    /// </summary>
    internal static unsafe void ReleaseOptionalSharedPointer(boost.PointerElement* pointer)
    {
        ReleaseSharedPointer((boost.ObjectBase*)pointer);
    }

    internal static unsafe void DestroyFormatItem(boost.io.detail.MoveOperations* hmPtr3)
    {
        DestroyNative(hmPtr3);
    }

    /// <summary>
    /// Copy-constructs a format item in raw storage: the argument number, the two strings, the
    /// format state with its locale, and the truncation and padding words at +92 and +96.
    /// </summary>
    internal static unsafe void CopyConstructFormatItem(boost.io.detail.MoveOperations* _Ptr, boost.io.detail.MoveOperations* _Val)
    {
        *(int*)_Ptr = *(int*)_Val;
        ConstructWideString((std.NativeWideString*)((byte*)_Ptr + 4), (std.NativeWideString*)((byte*)_Val + 4));
        ConstructWideString((std.NativeWideString*)((byte*)_Ptr + 32), (std.NativeWideString*)((byte*)_Val + 32));
        AssignFormatState((boost.io.detail.FormatState*)((byte*)_Ptr + 60), (boost.io.detail.FormatState*)((byte*)_Val + 60));
        *(int*)((byte*)_Ptr + 92) = *(int*)((byte*)_Val + 92);
        *(int*)((byte*)_Ptr + 96) = *(int*)((byte*)_Val + 96);
    }

    /// <summary>
    /// A vector&lt;bool&gt; reference or iterator: +0 its container, +4 the 32-bit word, +8 the bit.
    /// Returns the word; one that belongs to no container is an invalid parameter.
    /// </summary>
    internal static unsafe uint* GetBitReferenceWord(std.FlagSet* self)
    {
        uint* word = (uint*)*(uint*)((byte*)self + 4);
        if (*(int*)self == 0 || word == null)
            _invalid_parameter_noinfo();
        return word;
    }

    /// <summary>Moves a vector&lt;bool&gt; iterator by off bits, either way.</summary>
    internal static unsafe void AdvanceBitIterator(std.CharRange* iterator, int off)
    {
        long bit = *(uint*)((byte*)iterator + 8) + off;
        *(int*)((byte*)iterator + 4) += (int)(bit >> 5) * 4;
        *(int*)((byte*)iterator + 8) = (int)(bit & 31);
    }

    internal static unsafe void ReleaseStateBufferPointer(boost.ie* pointer)
    {
        ReleaseSharedPointer((boost.ObjectBase*)pointer);
    }

    /// <summary>Assigns an optional locale (flag at +0, locale at +4) whatever either side holds.</summary>
    internal static unsafe void AssignOptionalLocale(boost.optional_detail.OptionalFlag4* optional, boost.LocaleHolder* other)
    {
        std.locale* target = (std.locale*)((byte*)optional + 4), source = (std.locale*)((byte*)other + 4);
        if (*(byte*)optional != 0 && (*(byte*)other == 0 || *(uint*)target != *(uint*)source))
        {
            ReleaseLocale(target);
            *(byte*)optional = 0;
        }
        if (*(byte*)optional == 0 && *(byte*)other != 0)
        {
            CopyConstructLocale(target, source);
            *(byte*)optional = 1;
        }
    }

    /// <summary>Destroys a boost::shared_ptr: the count at +4, when there is one, drops a reference.</summary>
    internal static unsafe void ReleaseSharedPointer(boost.ObjectBase* pointer) => ReleaseElementHandle((boost.ElementHandle*)pointer);

    /// <summary>
    /// Destroys a range of 84-byte title infos: the folder at 0 and the prefix images at 56 (8-byte
    /// items released with ReleaseSharedPointer).
    /// </summary>
    internal static unsafe void DestroyTitleInfos(TreeTabPageTitleInfo* _First, TreeTabPageTitleInfo* _Last, std.TitleInfoAllocator* allocator, std._Nonscalar_ptr_iterator_tag forData)
    {
        for (; _First != _Last; _First = (TreeTabPageTitleInfo*)((byte*)_First + 84))
        {
            DestroyAbsolutePath((AbsolutePath*)_First);
            uint* images = (uint*)((byte*)_First + 56);
            if (images[3] != 0)
            {
                for (uint item = images[3]; item != images[4]; item += 8)
                    ReleaseSharedPointer((boost.ObjectBase*)item);
                delete((void*)images[3]);
            }
            images[3] = images[4] = images[5] = 0;
        }
    }

    /// <summary>
    /// Destroys a 140-byte title position: its text at 20 and its folder at 48 (see
    /// TreeTabPageTitles).
    /// </summary>
    internal static unsafe void DestroyTitlePositionVertex(TreeTabPageTitlePositionVertex* vertex)
    {
        DestroyWideString((std.NativeWideString*)((byte*)vertex + 20));
        DestroyWideString((std.NativeWideString*)((byte*)vertex + 48));
    }

    /// <summary>Constructs the value of an optional absolute path from val and marks it present.</summary>
    internal static unsafe void ConstructOptionalPath(boost.optional_detail.OptionalAbsolutePathBase* optional, AbsolutePath* val)
    {
        byte* path = (byte*)optional + 4;
        ConstructWideString((std.NativeWideString*)path, (std.NativeWideString*)val);
        CopyOptionalPath((boost.OptionalRelativePath*)(path + 28), (boost.OptionalRelativePath*)((byte*)val + 28));
        *(byte*)optional = 1;
    }

    internal static unsafe void CopyConstructOptionalPath(boost.optional_detail.OptionalAbsolutePathBase* optional, AbsolutePath* source)
    {
        ConstructOptionalPath(optional, source);
    }

    /// <summary>Copy-constructs a vector of 28-byte names in raw storage.</summary>
    internal static unsafe void ConstructFileListFrom(std.FileList* target, std.FileList* source) => file_list_copy(target, source);

    /// <summary>locale::facet's destructor: a facet owns nothing; its count belongs to its locale.</summary>
    internal static unsafe void DestroyLocaleFacet(std.locale.facet* self)
    {
    }

    /// <summary>std::exception's destructor: the message at +4 is freed when the flag at +8 says it is owned.</summary>
    internal static unsafe void DestroyStdException(std.exception* exception)
    {
        if (*(int*)((byte*)exception + 8) != 0)
            delete(*(uint*)((byte*)exception + 4));
        *(int*)((byte*)exception + 4) = 0;
        *(int*)((byte*)exception + 8) = 0;
    }

    /// <summary>ctype&lt;wchar_t&gt;::narrow: the one byte of c in the system code page, or deflt.</summary>
    internal static unsafe sbyte NarrowWideChar(std.CharFacet* fac, char c, sbyte deflt)
    {
        byte[] bytes = Encoding.Default.GetBytes(new[] { c });
        return bytes.Length == 1 && Encoding.Default.GetString(bytes) == c.ToString() ? (sbyte)bytes[0] : deflt;
    }

    /// <summary>
    /// std::locale's copy constructor. A locale holds its implementation, a facet with its count at
    /// +4, its facet table at +8 and their number at +12.
    /// </summary>
    internal static unsafe void CopyConstructLocale(std.locale* locale, std.locale* source)
    {
        uint implementation = *(uint*)source;
        *(uint*)locale = implementation;
        if (implementation != 0 && *(uint*)(implementation + 4) != uint.MaxValue)
            Interlocked.Increment(ref *(int*)(implementation + 4));
    }

    /// <summary>std::numeric_limits&lt;std::streamsize&gt;::max(), the format items' "no truncation".</summary>
    internal static unsafe int MaxStreamSize()
    {
        return int.MaxValue;
    }

    /// <summary>
    /// ctype&lt;wchar_t&gt;::is: whether c has any class of mask (1 upper, 2 lower, 4 digit, 8 space,
    /// 16 punctuation, 32 control, 64 blank, 128 hex digit, 256 alphabetic).
    /// </summary>
    internal static unsafe bool CharHasClass(std.CharFacet* fac, int mask, char c)
    {
        int classes = (char.IsUpper(c) ? 1 : 0) | (char.IsLower(c) ? 2 : 0) | (char.IsDigit(c) ? 4 : 0) | (char.IsWhiteSpace(c) ? 8 : 0)
            | (char.IsPunctuation(c) || char.IsSymbol(c) ? 16 : 0) | (char.IsControl(c) ? 32 : 0) | (c == ' ' || c == '\t' ? 64 : 0)
            | (Uri.IsHexDigit(c) ? 128 : 0) | (char.IsLetter(c) ? 256 : 0);
        return (classes & mask) != 0;
    }

    // The wide stream buffer (basic_streambuf<wchar_t>, 32-bit MSVC) holds its areas in fields the
    // pointers at +16..+52 point to: +8 eback, +12 pbase, +24 gptr, +28 pptr, +40 the chars from
    // gptr to egptr, +44 those from pptr to epptr.

    /// <summary>setp(first, last).</summary>
    internal static unsafe void SetOutputArea(std.CharBuffer* self, char* first, char* last)
    {
        *(int*)((byte*)self + 12) = *(int*)((byte*)self + 28) = (int)first;
        *(int*)((byte*)self + 44) = (int)(last - first);
    }

    /// <summary>epptr().</summary>
    internal static unsafe char* GetOutputEnd(std.CharBuffer* self)
    {
        return GetOutputNext(self) + *(int*)((byte*)self + 44);
    }

    /// <summary>setg(first, next, last).</summary>
    internal static unsafe void SetInputArea(std.CharBuffer* self, char* first, char* next, int last)
    {
        *(int*)((byte*)self + 8) = (int)first;
        *(int*)((byte*)self + 24) = (int)next;
        *(int*)((byte*)self + 40) = (last - (int)next) >> 1;
    }

    /// <summary>char_traits&lt;wchar_t&gt;::to_int_type.</summary>
    internal static unsafe ushort WideCharToIntType(char* character)
    {
        return *character;
    }

    /// <summary>egptr().</summary>
    internal static unsafe char* GetInputEnd(std.CharBuffer* self)
    {
        return GetInputNext(self) + *(int*)((byte*)self + 40);
    }

    /// <summary>char_traits&lt;wchar_t&gt;::eof(), WEOF.</summary>
    internal static unsafe ushort WideCharEof()
    {
        return 0xFFFF;
    }

    /// <summary>pbase().</summary>
    internal static unsafe char* GetOutputBegin(std.CharBuffer* self)
    {
        return (char*)*(uint*)((byte*)self + 12);
    }

    /// <summary>pbump(off).</summary>
    internal static unsafe void AdvanceOutputNext(std.CharBuffer* hpPtr, int off)
    {
        *(int*)((byte*)hpPtr + 44) -= off;
        *(int*)((byte*)hpPtr + 28) += off * 2;
    }

    /// <summary>gbump(off).</summary>
    internal static unsafe void AdvanceInputNext(std.CharBuffer* self, int off)
    {
        *(int*)((byte*)self + 40) -= off;
        *(int*)((byte*)self + 24) += off * 2;
    }

    /// <summary>eback().</summary>
    internal static unsafe char* GetInputBegin(std.CharBuffer* self)
    {
        return (char*)*(uint*)((byte*)self + 8);
    }

    /// <summary>gptr().</summary>
    internal static unsafe char* GetInputNext(std.CharBuffer* self)
    {
        return (char*)*(uint*)((byte*)self + 24);
    }

    /// <summary>pptr().</summary>
    internal static unsafe char* GetOutputNext(std.CharBuffer* self)
    {
        return (char*)*(uint*)((byte*)self + 28);
    }

    /// <summary>
    /// std::locale's destructor: drops a reference to the implementation (counts of 0 and -1 are
    /// not counted, as facet::_Decref does); at none left, its facets drop theirs and it is freed.
    /// </summary>
    internal static unsafe void ReleaseLocale(std.locale* locale)
    {
        uint implementation = *(uint*)locale;
        if (implementation == 0 || !release_facet(implementation))
            return;
        uint* facets = (uint*)*(uint*)(implementation + 8);
        for (uint i = 0; facets != null && i < *(uint*)(implementation + 12); i++)
            if (facets[i] != 0 && release_facet(facets[i]))
                delete(facets[i]);
        delete(facets);
        delete(implementation);
    }

    /// <summary>facet::_Decref: true when no reference is left.</summary>
    private static unsafe bool release_facet(uint facet)
    {
        int* count = (int*)(facet + 4);
        return *count == -1 ? false : *count == 0 || Interlocked.Decrement(ref *count) == 0;
    }

    internal static unsafe void DeallocateWideChars(std.CharacterAllocator* allocator, char* ptr, uint count)
    {
        delete(ptr);
    }
}
