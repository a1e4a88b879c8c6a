using System;
using System.IO;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// 60 is the byte size of one element; this number and the copy and destroy functions must
    /// match the element's native layout.
    /// </summary>
    internal static unsafe void AssignFavoriteList(FavoriteList* target, FavoriteList* source) => vector_assign(target, source, 60, copy_server_path, destroy_server_path);

    internal static unsafe void AssignGroupVector(std.PriorityGroupVector* target, std.PriorityGroupVector* source) => vector_assign(target, source, 52, copy_group, destroy_group);

    /// <summary>
    /// Returns self so that assignments can chain, as operator= does.
    /// </summary>
    internal static unsafe std.VectorBase* AssignVector(std.VectorBase* self, std.VectorBase* _Right)
    {
        vector_assign(self, _Right, 28, copy_wstring, destroy_wstring);
        return self;
    }

    /// <summary>GeneralSettings holds plain values only, so there is nothing to free.</summary>
    internal static unsafe void DestroyGeneralSettings(GeneralSettings* settings)
    {
    }

    internal static unsafe void DestroyPriorityGroups(PriorityGroups* groups)
    {
        // The tree of string pairs is at 0; the two vectors of 52-byte groups are at 32 and 56.
        tree_free((byte*)groups, 32, destroy_string_pair);
        vector_free((byte*)groups + 32, 52, destroy_group);
        vector_free((byte*)groups + 56, 52, destroy_group);
    }

    internal static unsafe void DestroyPicturesToIconInfo(PicturesToIconInfo* info) => tree_free((byte*)info, 32, destroy_string_pair);

    internal static unsafe void DestroyPicturesManager(ViewsPicturesManager* pictures) => tree_free((byte*)pictures, 8, destroy_picture);

    internal static unsafe void AssignPriorityGroupMap(std.PriorityGroupsTree* target, std.PriorityGroupsTree* source) => tree_assign((byte*)target, (byte*)source, 32, string_pair_less, copy_string_pair, destroy_string_pair);

    internal static unsafe void AssignPicturesToIconInfo(std.PicturesToIconInfoTree* target, std.PicturesToIconInfoTree* source) => tree_assign((byte*)target, (byte*)source, 32, string_pair_less, copy_string_pair, destroy_string_pair);

    /// <summary>Copy construction: target is raw storage.</summary>
    internal static unsafe void CopyConstructPicturesToIconInfo(std.PicturesToIconInfoTree* target, std.PicturesToIconInfoTree* source)
    {
        *(ulong*)((byte*)target + 24) = 0;
        // The word at 24 is zeroed first, because the raw storage holds no tree yet and the
        // assignment must see the target as empty.
        AssignPicturesToIconInfo(target, source);
    }

    internal static unsafe void AssignPicturesMap(std.ViewsPicturesTree* target, std.ViewsPicturesTree* source) => tree_assign((byte*)target, (byte*)source, 8, picture_less, copy_picture, destroy_picture);

    /// <summary>Copy construction: target is raw storage.</summary>
    internal static unsafe void CopyConstructPictures(std.ViewsPicturesTree* target, std.ViewsPicturesTree* source)
    {
        *(ulong*)((byte*)target + 24) = 0;
        // The word at 24 is zeroed for the same reason as in CopyConstructPicturesToIconInfo.
        AssignPicturesMap(target, source);
    }

    /// <summary>
    /// A 56-byte slot is added at the end and the path is copy-constructed into it.
    /// </summary>
    internal static unsafe void AppendStartupPath(std.ShortcutFileList* list, AbsolutePath* absolute_path) => ConstructAbsolutePath((AbsolutePath*)vector_append_slot(list, 56), absolute_path);

    internal static unsafe void ThrowIntVectorTooLong() => throw new InvalidOperationException("vector<T> too long");

    internal static unsafe void ThrowSharedPointerVectorTooLong() => throw new InvalidOperationException("vector<T> too long");

    /// <summary>
    /// The capacity counts elements, at 4 bytes each: a capacity of 10 asks for 40 bytes.
    /// </summary>
    internal static unsafe int* AllocateIntBuffer(std.IntAllocator* allocator, uint _Capacity) => (int*)@new(_Capacity * 4);

    /// <summary>
    /// Each shared pointer takes 8 bytes: a capacity of 10 asks for 80 bytes.
    /// </summary>
    internal static unsafe boost.SharedPresentationParameters* AllocateSharedPointers(std.SharedPresentationParametersAllocator* allocator, uint _Capacity) => (boost.SharedPresentationParameters*)@new(_Capacity * 8);

    /// <summary>Reads the settings file into custom, over what it holds.</summary>
    internal static unsafe void LoadSettingsFile(CustomSettings* custom, AbsolutePath* file)
    {
        int holder;
        // FileMode.Open throws when the file does not exist, before anything is read.
        StoreFileStreamHandle((FileStreamHandle*)&holder, new FileStream(absolute_path_to_cli(file), FileMode.Open, FileAccess.Read));
        try
        {
            read_settings(custom, (Stream)((GCHandle)(IntPtr)holder).Target);
        }
        finally
        {
            // The slot holds a handle to the stream; it is freed even when reading throws.
            FreeStreamHandle((StreamHandleSlot*)&holder);
        }
    }

    internal static unsafe void ClearSharedPointerVector(std.SharedPresentationParametersVector* target) => vector_clear(target, 8, destroy_shared_pointer);

    /// <summary>Assigns the shared pointers of [sourceBegin, sourceEnd) over those at targetBegin.</summary>
    internal static unsafe boost.SharedPresentationParameters* AssignSharedPointerRange(int sourceBegin, int sourceEnd, int targetBegin)
    {
        return (boost.SharedPresentationParameters*)CopyElementHandles((boost.ElementHandle*)sourceBegin, (boost.ElementHandle*)sourceEnd, (boost.ElementHandle*)targetBegin);
    }

    internal static unsafe void AssignSharedPointerRange(int rightBegin, boost.SharedPresentationParameters* sourceMiddle, int targetBegin) => AssignSharedPointerRange(rightBegin, (int)sourceMiddle, targetBegin);

    /// <summary>Copies the shared pointers of [first, last) into raw storage at dest; returns its end.</summary>
    internal static unsafe int CopyConstructSharedPointers(std.SharedPresentationParametersVector* target, int first, int last, int dest)
    {
        // Each element takes 8 bytes, so last - first must be a multiple of 8 or the loop never
        // meets last.
        for (; first != last; first += 8, dest += 8)
            copy_shared_pointer((byte*)dest, (byte*)first);
        return dest;
    }

    internal static unsafe int CopyConstructSharedPointers(std.SharedPresentationParametersVector* target, boost.SharedPresentationParameters* sourceMiddle, int last, int dest) => CopyConstructSharedPointers(target, (int)sourceMiddle, last, dest);

    /// <summary>Writes the pictures to file in the isolated store with SOAP; a failure is shown under title.</summary>
    internal static unsafe void SavePicturesToIsolatedStore(SerializableViewsPicturesManager pictures, std.NativeWideString* title, std.NativeWideString* file)
    {
        try
        {
            // FileMode.Create overwrites an existing file of the same name.
            using (System.IO.IsolatedStorage.IsolatedStorageFile store = GetIsolatedStore())
            using (Stream stream = new System.IO.IsolatedStorage.IsolatedStorageFileStream(wstring_to_cli(file), FileMode.Create, FileAccess.Write, store))
                new System.Runtime.Serialization.Formatters.Soap.SoapFormatter().Serialize(stream, pictures);
        }
        catch (Exception e) when (e is IOException || e is System.Runtime.Serialization.SerializationException)
        {
            // Only I/O and serialization errors are caught and shown, with no owner window; any
            // other error goes on to the caller.
            System.Windows.Forms.MessageBox.Show(e.Message, wstring_to_cli(title), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
        }
    }

    /// <summary>
    /// 36 bytes is the whole record; it holds plain values only, so a byte copy is a full copy.
    /// </summary>
    internal static unsafe void CopyGeneralSettings(GeneralSettings* target, GeneralSettings* settings) => Buffer.MemoryCopy(settings, target, 36, 36);

    /// <summary>
    /// The iterator's node pointer is at offset 4; it moves to the next node in key order, and 32
    /// is the size of this tree's values.
    /// </summary>
    internal static unsafe void IncrementIconInfoIterator(std.PicturesToIconInfoTree.const_iterator* iterator) => *(uint*)((byte*)iterator + 4) = (uint)map_next(pointer_at((byte*)iterator + 4), 32);

    internal static unsafe void IncrementPriorityMapIterator(std.PriorityGroupsTree.const_iterator* iterator) => *(uint*)((byte*)iterator + 4) = (uint)map_next(pointer_at((byte*)iterator + 4), 32);

    internal static unsafe void IncrementPicturesIterator(std.ViewsPicturesTree.const_iterator* iterator) => *(uint*)((byte*)iterator + 4) = (uint)map_next(pointer_at((byte*)iterator + 4), 8);

    internal static unsafe void SetPresentationParametersList(PresentationParametersList* list, std.NativeViewList* new_parameters, uint default_parameters_index)
    {
        AssignVector((std.SharedPresentationParametersVector*)list, (std.SharedPresentationParametersVector*)new_parameters);
        *(uint*)((byte*)list + 24) = default_parameters_index;
    }

    /// <summary>The pictures become those of new_bitmaps, each under its view's index.</summary>
    internal static unsafe void ReplaceViewPictures(ViewsPicturesManager* pictures, std.NativeViewIconList* new_bitmaps)
    {
        // The old pictures are freed first so that none outlive the new list. Each entry of
        // new_bitmaps is a GCHandle stored as an int, and its position becomes the view index.
        tree_clear((byte*)pictures, 8, destroy_picture);
        for (uint i = 0; i < vector_count(new_bitmaps, 8); i++)
            set_view_picture(pictures, i, ((GCHandle)(IntPtr)(*(int*)vector_at(new_bitmaps, 8, i))).Target);
    }

    internal static unsafe void AssignOptionalPresentationParameters(boost.optional_detail.OptionalPresentationParametersListBase* optional, PresentationParametersList* val)
    {
        // The first byte tells whether the optional holds a value; the list itself starts at byte
        // 4.
        if (*(byte*)optional == 0)
        {
            // With no value yet, the seven words of the list are zeroed so the assignment meets an
            // empty list.
            for (int i = 1; i <= 7; i++)
                ((uint*)optional)[i] = 0;
            *(byte*)optional = 1;
        }
        AssignPresentationParameters((PresentationParametersList*)((byte*)optional + 4), val);
    }

    /// <summary>
    /// The code at offset 4 of the native exception becomes the ErrorCode.
    /// </summary>
    internal static unsafe void RaiseSurfException(std.exception* exception) => throw new ExternalException("SurfException", *(int*)((byte*)exception + 4));

    /// <summary>
    /// The invariant culture keeps numbers free of group separators and other locale marks.
    /// </summary>
    internal static unsafe void StreamInsertNumber(std.OutStream* os, int value) => stream_write(os, value.ToString(System.Globalization.CultureInfo.InvariantCulture));

    internal static unsafe void StreamInsertNumber(std.OutStream* os, uint value) => stream_write(os, value.ToString(System.Globalization.CultureInfo.InvariantCulture));

    internal static unsafe void StreamInsertNumber(std.OutStream* os, long value) => stream_write(os, value.ToString(System.Globalization.CultureInfo.InvariantCulture));

    internal static unsafe void StreamInsertNumber(std.OutStream* os, ulong value) => stream_write(os, value.ToString(System.Globalization.CultureInfo.InvariantCulture));

    /// <summary>As an ostream without boolalpha: 1 or 0.</summary>
    internal static unsafe void StreamInsertNumber(std.OutStream* os, bool value) => stream_write(os, value ? "1" : "0");

    internal static unsafe void StreamInsertUnsigned(std.OutStream* os, uint value) => StreamInsertNumber(os, value);

    internal static unsafe bool AreWideStringsEqual(std.NativeWideString* actualKey, std.NativeWideString* targetKey) => WideStringEquals(actualKey, targetKey);

    // std::deque<AbsolutePath> (std.AbsolutePathDeque), laid out as deque<int> in Module1.item_id_lists.cs with one path a
    // block: the map of blocks at 16, its size at 20, the first position at 24 and the size at 28.

    private static unsafe AbsolutePath* deque_at(byte* deque, uint position) => (AbsolutePath*)pointer_at(pointer_at(deque + 16) + position % *(uint*)(deque + 20) * 4);

    private static unsafe void deque_push_back(byte* deque, AbsolutePath* path)
    {
        uint* fields = (uint*)deque;
        // Every map slot is in use, so the map grows: to 8 slots when it holds fewer than 4, else
        // to twice its size.
        if (fields[7] == fields[5])
        {
            uint size = fields[5] < 4 ? 8 : fields[5] * 2;
            uint* map = (uint*)@new(size * 4);
            // Each block goes to the slot its position wraps to in the new size: with first at 6
            // and growing from 8 to 16, positions 6 to 13 land in slots 6 to 13.
            for (uint i = 0; i < fields[7]; i++)
                map[(fields[6] + i) % size] = (uint)deque_at(deque, fields[6] + i);
            delete((void*)fields[4]);
            fields[4] = (uint)map;
            fields[5] = size;
        }
        uint* slot = (uint*)(fields[4] + (fields[6] + fields[7]) % fields[5] * 4);
        // A block already in the slot is reused; only an empty slot gets a new 56-byte block.
        if (*slot == 0)
            *slot = (uint)@new(56);
        ConstructAbsolutePath((AbsolutePath*)*slot, path);
        fields[7]++;
    }

    private static unsafe void deque_reverse(byte* deque, uint first, uint last)
    {
        // Swaps from both ends inward over [first, last).
        for (; first + 1 < last; first++, last--)
            SwapAbsolutePaths(deque_at(deque, first), deque_at(deque, last - 1));
    }

    /// <summary>insert(_Where, _First, _Last): the copies go to the back, then rotate into place.</summary>
    internal static unsafe void InsertPathDequeRange(std.AbsolutePathDeque* container, std.AbsolutePathDequeIterator _Where, std.AbsolutePathDequeIterator _First, std.AbsolutePathDequeIterator _Last, std.input_iterator_tag category)
    {
        byte* deque = (byte*)container;
        // old_end is taken before appending, as it marks where the copies begin.
        uint where = *(uint*)((byte*)&_Where + 4), old_end = *(uint*)(deque + 24) + *(uint*)(deque + 28);
        byte* source = (byte*)deque_of(&_First);
        for (uint p = *(uint*)((byte*)&_First + 4); p != *(uint*)((byte*)&_Last + 4); p++)
            deque_push_back(deque, deque_at(source, p));
        uint end = *(uint*)(deque + 24) + *(uint*)(deque + 28);
        // Three reversals rotate the copies into place: with A B C and X Y inserted at 1, A B C X
        // Y becomes A C B X Y, then A C B Y X, then A X Y B C.
        deque_reverse(deque, where, old_end);
        deque_reverse(deque, old_end, end);
        deque_reverse(deque, where, end);
    }

    internal static unsafe void SwapAbsolutePaths(AbsolutePath* _First, AbsolutePath* _Last)
    {
        byte* buffer = stackalloc byte[56];
        // The bytes are swapped with no copy or destroy, so each path keeps sole ownership of what
        // it points to.
        Buffer.MemoryCopy(_First, buffer, 56, 56);
        Buffer.MemoryCopy(_Last, _First, 56, 56);
        Buffer.MemoryCopy(buffer, _Last, 56, 56);
    }

    /// <summary>insert(_Where, _First, _Last) on a vector of paths from a deque's range.</summary>
    internal static unsafe void InsertPathsFromDeque(std.ShortcutFileList* list, std.ShortcutFileListIterator _Where, std.AbsolutePathDequeConstIterator _First, std.AbsolutePathDequeConstIterator _Last, std.forward_iterator_tag category)
    {
        // The insert point is kept as an index, not a pointer, so it stays valid if appending
        // moves the storage.
        uint offset = (*(uint*)((byte*)&_Where + 4) - ((uint*)list)[3]) / 56, old_count = vector_count(list, 56);
        byte* source = (byte*)deque_of(&_First);
        for (uint p = *(uint*)((byte*)&_First + 4); p != *(uint*)((byte*)&_Last + 4); p++)
            ConstructAbsolutePath((AbsolutePath*)vector_append_slot(list, 56), deque_at(source, p));
        AbsolutePath* first = (AbsolutePath*)vector_at(list, 56, offset), middle = (AbsolutePath*)vector_at(list, 56, old_count), last = (AbsolutePath*)((uint*)list)[4];
        // The same three reversals as in InsertPathDequeRange rotate the appended copies to the
        // insert point.
        ReverseAbsolutePaths(list, first, middle);
        ReverseAbsolutePaths(list, middle, last);
        ReverseAbsolutePaths(list, first, last);
    }

    internal static unsafe AbsolutePath* CopyPathsFromDeque(std.AbsolutePathDequeConstIterator _First, std.AbsolutePathDequeConstIterator _Last, AbsolutePath* _Ptr, std.ShortcutFileListAllocator* allocator)
    {
        byte* source = (byte*)deque_of(&_First);
        // _Ptr must point to raw storage with room for the whole range; the return value is one
        // past the last path made.
        for (uint p = *(uint*)((byte*)&_First + 4); p != *(uint*)((byte*)&_Last + 4); p++, _Ptr++)
            ConstructAbsolutePath(_Ptr, deque_at(source, p));
        return _Ptr;
    }
}
