using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>Constructs target as mask in lower case.</summary>
    internal static unsafe void lower_string(std.NativeWideString* target, std.NativeWideString* mask)
    {
        ConstructWideString(target, mask);
        char* text = GetWideChars(target);
        for (uint i = 0, count = GetWideStringLength(target); i < count; i++)
            text[i] = char.ToLowerInvariant(text[i]);
    }

    internal static unsafe void AssignOptionalRelativePath(boost.optional_detail.OptionalPath* target, boost.OptionalRelativePath* source) => AssignOptionalPath(target, source);

    /// <summary>
    /// A size as a filter gives it (36 bytes): the 8-byte number at +0, its unit as typed, a wide
    /// string, at +8 (hence its 8-byte place in an optional). The destructor frees the unit.
    /// </summary>
    internal static unsafe void DestroyDimensionalSize(DimensionalSize* size)
    {
        DestroyWideString((std.NativeWideString*)((byte*)size + 8));
    }

    /// <summary>Swaps two 84-byte title infos.</summary>
    internal static unsafe void SwapTabTitleInfos(TreeTabPageTitleInfo* _First, TreeTabPageTitleInfo* _Last)
    {
        swap_block((byte*)_First, (byte*)_Last, 84);
    }

    /// <summary>The Graphics the painter draws on, held by the GCHandle at +4 (see FreeHandleAtOffset4).</summary>
    internal static unsafe System.Drawing.Graphics GetPainterGraphics(BaseTabPainter* painter)
    {
        return (System.Drawing.Graphics)((GCHandle)new IntPtr(*(int*)((byte*)painter + 4))).Target;
    }

    /// <summary>The parser's buffer holder: frees the block it owns at +0.</summary>
    internal static unsafe void FreeParserBufferBlock(boost.ParserBufferOwner* owner)
    {
        delete(*(uint*)owner);
        *(uint*)owner = 0;
    }

    /// <summary>
    /// A grammar's helper (held by a shared_ptr, see DestroyOwnedSpiritNode) is destroyed: its shared
    /// pointer to itself at +32, then the block of its definitions vector (at +4, its first element
    /// at +16). The vtable sits at +0 and the use count at +28.
    /// </summary>
    internal static unsafe void DestroyGrammarHelper(boost.spirit.impl.GrammarHelper* node)
    {
        ReleaseElementHandle((boost.ElementHandle*)((byte*)node + 32));
        delete(*(int*)((byte*)node + 16));
    }

    /// <summary>A grammar node: its kind at +0, its name (a wide string, as EvalName's) at +4.</summary>
    internal static unsafe void ReleaseGrammarNodeName(NameEvaluation.Grammar.GrammarNode* node) => DestroyWideString((std.NativeWideString*)((byte*)node + 4));

    /// <summary>A sequence parser: its two literals at +0 and +28.</summary>
    internal static unsafe void ReleaseSequenceLiterals(boost.spirit.SequenceParser* parser)
    {
        DestroyWideString((std.NativeWideString*)parser);
        DestroyWideString((std.NativeWideString*)((byte*)parser + 28));
    }

    /// <summary>An alternative: the literal at +0, else the one at +28.</summary>
    internal static unsafe void MatchAlternativeLiterals(boost.spirit.AlternativeParser* parser, boost.spirit.ParseMatch* result, boost.spirit.Scanner* scan)
    {
        int length = match_literal(scan, (std.NativeWideString*)parser);
        *(int*)result = length >= 0 ? length : match_literal(scan, (std.NativeWideString*)((byte*)parser + 28));
    }

    /// <summary>A repeat: the literal at +0 as many times as it matches, none included.</summary>
    internal static unsafe void MatchRepeatedLiteral(boost.spirit.RepeatParser* parser, boost.spirit.ParseMatch* result, boost.spirit.Scanner* scan)
    {
        int total = 0, length;
        while ((length = match_literal(scan, (std.NativeWideString*)parser)) > 0)
            total += length;
        *(int*)result = total;
    }

    /// <summary>A sequence: the literal at +0, then the one at +28; the match is both or none.</summary>
    internal static unsafe void MatchSequenceLiterals(boost.spirit.ParseMatch* result, boost.spirit.SequenceParser* parser, boost.spirit.Scanner* scan, boost.spirit.ScannerBase* scannerBase)
    {
        char* start = scan_position(scan);
        int first = match_literal(scan, (std.NativeWideString*)parser);
        int second = first < 0 ? -1 : match_literal(scan, (std.NativeWideString*)((byte*)parser + 28));
        if (second < 0)
            *(uint*)*(uint*)scan = (uint)start;
        *(int*)result = second < 0 ? -1 : first + second;
    }

    /// <summary>The bound state's text at +4, as ReleaseBindTarget releases it.</summary>
    internal static unsafe void ReleaseBoundStateText(boost._bi.BoundTextState* state) => DestroyWideString((std.NativeWideString*)((byte*)state + 4));

    /// <summary>Copy-constructs a DimensionalSize (see DestroyDimensionalSize): the number, then the unit.</summary>
    internal static unsafe void CopyConstructDimensionalSize(boost.DimensionalSizeValue* v, boost.DimensionalSizeValue* val)
    {
        *(double*)v = *(double*)val;
        ConstructWideString((std.NativeWideString*)((byte*)v + 8), (std.NativeWideString*)((byte*)val + 8));
    }

    /// <summary>deque::insert(_Where, _First, _Last): the deque holds 4-byte elements (see PopFront), as std.IntDeque.</summary>
    internal static unsafe void InsertIntDequeRange(std.IntDequeAlt* deque, std.IntDequeIteratorAlt _Where, std.IntDequeIteratorAlt _First, std.IntDequeIteratorAlt _Last, std.input_iterator_tag tag)
    {
        InsertDequeRange((std.IntDeque*)deque, *(std.IntDequeIterator*)&_Where, *(std.IntDequeIterator*)&_First, *(std.IntDequeIterator*)&_Last, tag);
    }

    /// <summary>vector::insert(_Where, _First, _Last) of the 4-byte elements of a deque range (see InsertIntDequeRange).</summary>
    internal static unsafe void InsertDequeRangeIntoVector(std.VectorBase* vector, std.IntVectorIteratorAlt _Where, std.IntDequeConstIteratorAlt _First, std.IntDequeConstIteratorAlt _Last, std.forward_iterator_tag tag)
    {
        InsertDequeRangeIntoIntVector((std.IntVector*)vector, *(std.IntVectorIterator*)&_Where, *(std.IntDequeConstIterator*)&_First, *(std.IntDequeConstIterator*)&_Last, tag);
    }

    /// <summary>A filter node: its kind at +0, its text at +4.</summary>
    internal static unsafe void ReleaseFilterNodeText(FilterParsing.FilterGrammar.FilterNode* node) => DestroyWideString((std.NativeWideString*)((byte*)node + 4));

    /// <summary>An optional parser: its literal at +0.</summary>
    internal static unsafe void ReleaseOptionalParserLiteral(boost.spirit.OptionalParser* parser) => DestroyWideString((std.NativeWideString*)parser);

    /// <summary>Copies the 4-byte elements of a deque range into the raw slots at _Ptr; returns the end.</summary>
    internal static unsafe std.NativeWideString* UninitializedCopyDequeRange(std.IntDequeConstIteratorAlt _First, std.IntDequeConstIteratorAlt _Last, std.NativeWideString* _Ptr, std.IntAllocatorAlt* allocator)
    {
        return (std.NativeWideString*)CopyDequeRangeToInts(*(std.IntDequeConstIterator*)&_First, *(std.IntDequeConstIterator*)&_Last, (int*)_Ptr, (std.IntAllocator*)allocator);
    }

    /// <summary>A group: the literal at +0.</summary>
    internal static unsafe void MatchGroupLiteral(boost.spirit.GroupParser* parser, boost.spirit.ParseMatch* result, boost.spirit.Scanner* scan)
    {
        *(int*)result = match_literal(scan, (std.NativeWideString*)parser);
    }

    /// <summary>An optional: the literal at +0, or an empty match.</summary>
    internal static unsafe void MatchOptionalLiteral(boost.spirit.ParseMatch* result, boost.spirit.OptionalParser* parser, boost.spirit.Scanner* scan, boost.spirit.ScannerBase* scannerBase)
    {
        *(int*)result = Math.Max(0, match_literal(scan, (std.NativeWideString*)parser));
    }

    // The parsers' scanner: +0 the address of the iterator at the current character, +4 the end.
    // A match (ParseMatch) holds its length at +0, -1 for no match.

    private static unsafe char* scan_position(boost.spirit.Scanner* scan) => (char*)*(uint*)*(uint*)scan;

    /// <summary>Matches the literal at the scanner's position and moves past it; -1 when it does not match.</summary>
    private static unsafe int match_literal(boost.spirit.Scanner* scan, std.NativeWideString* literal)
    {
        char* position = scan_position(scan), end = (char*)*(uint*)((byte*)scan + 4);
        uint length = GetWideStringLength(literal);
        if (end - position < length || memcmp(position, GetWideStringData(literal), length * 2) != 0)
            return -1;
        *(uint*)*(uint*)scan = (uint)(position + length);
        return (int)length;
    }

    /// <summary>
    /// CComSafeArray's CopyFrom: the source must tell its element type; the held array is destroyed,
    /// and a copy of the source is held, locked. Returns the first failing HRESULT.
    /// </summary>
    internal static unsafe int CopyFromSafeArray(ATL.SafeArrayWrapper* wrapper, tagSAFEARRAY* psaSrc)
    {
        if (psaSrc == null)
            return E_INVALIDARG;
        ushort type;
        int result = GetSafeArrayVartype(psaSrc, &type);
        if (result >= 0)
            result = TryDestroySafeArray(wrapper);
        if (result >= 0)
            result = SafeArrayCopy(psaSrc, (uint*)wrapper);
        if (result >= 0 && *(int*)wrapper != 0)
            result = SafeArrayLock(*(uint*)wrapper);
        return result;
    }

    /// <summary>The largest value of a colour channel.</summary>
    internal static unsafe byte MaxColorChannel()
    {
        return byte.MaxValue;
    }

    /// <summary>
    /// The exit handler that RegisterExitHandler registers for a static object of the module. Nothing
    /// calls RegisterExitHandler and no code constructs that object, so there is nothing to tear down.
    /// </summary>
    internal static void EmptyExitHandler()
    {
    }
}
