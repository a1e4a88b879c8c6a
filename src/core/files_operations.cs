using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// A detached list's parameters (204 bytes): its folder (an AbsolutePath) at 0, its view's
    /// parameters at 56, a shared pointer to the view at 120, then 76 bytes of plain values. This is
    /// the assignment: thisRef takes obj0's values.
    /// </summary>
    internal static unsafe void AssignDetachedParams(DetachedFileListListParams* obj0, DetachedFileListListParams* thisRef)
    {
        if (obj0 == thisRef)
            return;
        DestroyDetachedParams(thisRef);
        construct_detached_params(thisRef, obj0);
    }

    internal static unsafe void construct_detached_params(DetachedFileListListParams* target, DetachedFileListListParams* source)
    {
        ConstructAbsolutePath((AbsolutePath*)target, (AbsolutePath*)source);
        copy_view((PresentationParameters*)((byte*)target + 56), (PresentationParameters*)((byte*)source + 56));
        ConstructElementHandle((boost.ElementHandle*)((byte*)target + 120), (boost.ElementHandle*)((byte*)source + 120));
        Buffer.MemoryCopy((byte*)source + 128, (byte*)target + 128, 76, 76);
    }

    /// <summary>The detached list's parameters' destructor.</summary>
    internal static unsafe void DestroyDetachedParams(DetachedFileListListParams* thisRef)
    {
        DestroyAbsolutePath((AbsolutePath*)thisRef);
        DestroyViewParameters((PresentationParameters*)((byte*)thisRef + 56));
        ReleaseSharedView((boost.SharedPresentationParameters*)((byte*)thisRef + 120));
    }

    /// <summary>A shared pointer's destructor.</summary>
    internal static unsafe void ReleaseSmartPointer(boost.SmartPointerStruct* thisRef) => ReleaseElementHandle((boost.ElementHandle*)thisRef);
}
