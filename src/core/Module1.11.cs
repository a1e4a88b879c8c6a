using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>Constructs arg0 as mask in lower case.</summary>
    internal static unsafe void lower_string(std.NativeWideString* arg0, std.NativeWideString* mask)
    {
        ConstructWideString(arg0, mask);
        char* text = GetWideChars(arg0);
        for (uint i = 0, count = wvf(arg0); i < count; i++)
            text[i] = char.ToLowerInvariant(text[i]);
    }

    internal static unsafe void nav(boost.optional_detail.OptionalPath* arg0, boost.OptionalRelativePath* arg1) => AssignOptionalPath(arg0, arg1);

    internal static unsafe void nvi(DimensionalSize* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ujd(TreeTabPageTitleInfo* _First, TreeTabPageTitleInfo* _Last)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.11.cs:268 ret:ctx:SimpleMemberAccessExpression
    internal static unsafe System.Drawing.Graphics ukq(BaseTabPainter* painter)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void umr(boost.bom* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void uny(boost.spirit.impl.bou* node)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void uoi(ah.Grammar.GrammarNode* node)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void uos(boost.spirit.bpn* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void uqp(boost.spirit.bpz* arg0, boost.spirit.abg* result, boost.spirit.bpa* scan)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void uqq(boost.spirit.bqe* arg0, boost.spirit.abg* result, boost.spirit.bpa* scan)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void uqx(boost.spirit.abg* result, boost.spirit.bpn* arg1, boost.spirit.bpa* scan, boost.spirit.bpc* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void usp(boost._bi.brw* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void utq(boost.brq* v, boost.brq* val)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void uvo(std.bsd* deque, std.brf _Where, std.brf _First, std.brf _Last, std.input_iterator_tag tag)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void uwr(std.VectorBase* vector, std.dk _Where, std.brh _First, std.brh _Last, std.forward_iterator_tag tag)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void uxb(ae.FilterGrammar.FilterNode* node)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void uxj(boost.spirit.bsy* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe std.NativeWideString* uyt(std.brh _First, std.brh _Last, std.NativeWideString* _Ptr, std.el* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void uyv(boost.spirit.bte* arg0, boost.spirit.abg* result, boost.spirit.bpa* scan)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void uzd(boost.spirit.abg* result, boost.spirit.bsy* arg1, boost.spirit.bpa* scan, boost.spirit.bpc* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int vad(ATL.SafeArrayWrapper* wrapper, tagSAFEARRAY* psaSrc)
    {
        throw new NotImplementedException();
    }

    internal static unsafe byte wzm()
    {
        throw new NotImplementedException();
    }

    internal static void uzl()
    {
        throw new NotImplementedException();
    }
}
