using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// AbsolutePath's destructor: the optional RelativePath at +28 (flag byte, vector of FileNames
    /// at +32) goes first, then the root string at +0.
    /// </summary>
    internal static unsafe void DestroyAbsolutePath(AbsolutePath* ptr)
    {
        if (*((byte*)ptr + 28) != 0)
        {
            DestroyFileList((std.FileList*)((byte*)ptr + 32));
            *((byte*)ptr + 28) = 0;
        }
        DestroyWideString((std.NativeWideString*)ptr);
    }

    /// <summary>vector&lt;FileName&gt;'s destructor: each 28-byte name, then the block.</summary>
    internal static unsafe void DestroyFileList(std.FileList* list)
    {
        int* fields = (int*)list;
        if (fields[3] != 0)
        {
            for (byte* name = (byte*)fields[3]; name != (byte*)fields[4]; name += 28)
                DestroyWideString((std.NativeWideString*)name);
            delete(fields[3]);
        }
        fields[3] = 0;
        fields[4] = 0;
        fields[5] = 0;
    }

    internal static unsafe void StreamInsertWideText(std.OutStream* os, char* text) => StreamInsert(os, text);

    /// <summary>The bound value: a GCHandle, as in the other bind holders.</summary>
    internal static unsafe void FreeBoundGcRootE(boost._bi.BoundGcRootE* holder) => FreeHandleValue((boost._bi.GcRootHandle*)holder);

    internal static void ThrowItemIdsTooLong() => ThrowIconVectorTooLong();

    internal static void ThrowSharedPointersTooLong() => ThrowIconVectorTooLong();

    internal static unsafe ItemIdList* AllocateItemIdBuffer(std.ItemIdAllocatorAlt* allocator, uint _Capacity) => (ItemIdList*)allocate_elements(_Capacity, 4u);

    internal static unsafe SharedPointer* AllocateSharedPointerBuffer(std.PrefixImageAllocator* allocator, uint _Capacity) => (SharedPointer*)allocate_elements(_Capacity, 8u);

    /// <summary>
    /// tie(folder, item, items) = k: the targets are referenced at +0, +4 and +8; k holds a shared
    /// folder handle at +0, an item id at +8 and an item id list at +12.
    /// </summary>
    internal static unsafe void AssignFolderItemItemsTie(boost.tuples.FolderItemsTieCons* tuple, boost.tuples.FolderItemsTuple* k)
    {
        AssignFolderItemTie((boost.tuples.FolderItemTieCons*)tuple, (boost.tuples.FolderItemTuple*)k);
        AssignItemList((std.ItemIdVectorAlt*)*(uint*)((byte*)tuple + 8), (std.ItemIdVectorAlt*)((byte*)k + 12));
    }

    /// <summary>tie(folder, item) = k, laid out as in AssignFolderItemItemsTie.</summary>
    internal static unsafe void AssignFolderItemTie(boost.tuples.FolderItemTieCons* tuple, boost.tuples.FolderItemTuple* k)
    {
        AssignElementHandle((boost.ElementHandle*)*(uint*)tuple, (boost.ElementHandle*)k);
        AssignItemIdList((ItemIdList*)*(uint*)((byte*)tuple + 4), (ItemIdList*)((byte*)k + 8));
    }

    /// <summary>vector&lt;ItemIdList&gt;::clear: the ids are freed, the storage is kept.</summary>
    internal static unsafe void ClearItemIdVector(std.ItemIdVectorAlt* self)
    {
        int* fields = (int*)self;
        ReleaseRange(self, (ItemIdList*)fields[3], (ItemIdList*)fields[4]);
        fields[4] = fields[3];
    }

    /// <summary>Copy-constructs [first, last) into the raw slots at dest; returns the end.</summary>
    internal static unsafe ItemIdList* CopyConstructItemIds(std.ItemIdVectorAlt* self, ItemIdList* first, ItemIdList* last, ItemIdList* dest)
    {
        for (; first != last; first = (ItemIdList*)((byte*)first + 4), dest = (ItemIdList*)((byte*)dest + 4))
            ConstructItem((std.ItemIdAllocatorAlt*)((byte*)self + 8), dest, first);
        return dest;
    }

    /// <summary>vector&lt;int&gt;::clear.</summary>
    internal static unsafe void ClearIntVector(std.IntVector* self) => ((int*)self)[4] = ((int*)self)[3];

    /// <summary>ItemIdList assignment: the target frees its list and keeps a copy of the source's.</summary>
    internal static unsafe void AssignItemIdList(ItemIdList* dest, ItemIdList* source)
    {
        if (dest == source)
            return;
        _ITEMIDLIST* copy = ILClone((_ITEMIDLIST*)*(uint*)source);
        FreeItemId(dest);
        *(uint*)dest = (uint)copy;
    }

    // deque<int> (std.IntDeque): the block map at +16, its size at +20, the offset of the first element
    // at +24 and the size at +28, four ints per block. An iterator holds the container's proxy at +0
    // (whose first word is the container, see AllocateContainerAux) and an element offset at +4.

    private static unsafe int* deque_of(void* iterator) => (int*)*(int*)*(int*)iterator;

    private static unsafe int* deque_element(int* deque, uint offset)
    {
        uint block = offset / 4u;
        if ((uint)deque[5] <= block)
            block -= (uint)deque[5];
        return (int*)((int*)deque[4])[block] + offset % 4u;
    }

    /// <summary>
    /// Adds at least count slots to the map (half its size, at least 8). Blocks from the first
    /// element's keep their index; those before it move past the old end, wrapping to the start
    /// when there are more of them than new slots, so every element keeps its offset.
    /// </summary>
    private static unsafe void deque_grow_map(int* deque, uint count)
    {
        uint map_size = (uint)deque[5];
        if (1073741823u / 4u - map_size < count)
            ThrowIconVectorTooLong();
        uint increase = Math.Max(map_size / 2u, 8u);
        if (count < increase && map_size <= 1073741823u / 4u - increase)
            count = increase;
        uint first_block = (uint)deque[6] / 4u;
        int* old_map = (int*)deque[4];
        // New storage comes zeroed: the added slots hold no block.
        int* map = (int*)allocate_elements(map_size + count, 4u);
        for (uint i = first_block; i < map_size; i++)
            map[i] = old_map[i];
        for (uint i = 0; i < first_block; i++)
            map[i < count ? map_size + i : i - count] = old_map[i];
        delete(old_map);
        deque[4] = (int)map;
        deque[5] = (int)(map_size + count);
    }

    private static unsafe void deque_push_back(int* deque, int value)
    {
        if (((uint)deque[6] + (uint)deque[7]) % 4u == 0u && (uint)deque[5] <= ((uint)deque[7] + 4u) / 4u)
            deque_grow_map(deque, 1u);
        uint offset = (uint)deque[6] + (uint)deque[7];
        uint block = offset / 4u;
        if ((uint)deque[5] <= block)
            block -= (uint)deque[5];
        if (((int*)deque[4])[block] == 0)
            ((int*)deque[4])[block] = (int)allocate_elements(4u, 4u);
        *deque_element(deque, offset) = value;
        deque[7]++;
    }

    /// <summary>Reverses the elements at positions [first, last) from the front.</summary>
    private static unsafe void deque_reverse(int* deque, uint first, uint last)
    {
        for (uint i = (uint)deque[6] + first, j = (uint)deque[6] + last; i + 1u < j; i++)
        {
            j--;
            int* a = deque_element(deque, i), b = deque_element(deque, j);
            int value = *a;
            *a = *b;
            *b = value;
        }
    }

    /// <summary>
    /// deque::insert(where, first, last): the values are appended, then rotated into place.
    /// </summary>
    internal static unsafe void InsertDequeRange(std.IntDeque* deque, std.IntDequeIterator _Where, std.IntDequeIterator _First, std.IntDequeIterator _Last, std.input_iterator_tag tag)
    {
        int* self = (int*)deque;
        int* source = deque_of(&_First);
        uint position = ((uint*)&_Where)[1] - (uint)self[6], old_size = (uint)self[7];
        for (uint offset = ((uint*)&_First)[1]; offset != ((uint*)&_Last)[1]; offset++)
            deque_push_back(self, *deque_element(source, offset));
        deque_reverse(self, position, old_size);
        deque_reverse(self, old_size, (uint)self[7]);
        deque_reverse(self, position, (uint)self[7]);
    }

    /// <summary>
    /// vector&lt;int&gt;::insert(where, first, last) from a deque range. Without room the vector
    /// moves to a block half as large again (or just large enough); with room the values are
    /// appended and rotated into place.
    /// </summary>
    internal static unsafe void InsertDequeRangeIntoIntVector(std.IntVector* vector, std.IntVectorIterator _Where, std.IntDequeConstIterator _First, std.IntDequeConstIterator _Last, std.forward_iterator_tag tag)
    {
        int* fields = (int*)vector;
        uint count = ((uint*)&_Last)[1] - ((uint*)&_First)[1];
        int* position = (int*)((int*)&_Where)[1];
        uint size = (uint)(fields[4] - fields[3]) >> 2;
        uint capacity = fields[3] == 0 ? 0u : (uint)(fields[5] - fields[3]) >> 2;
        if (count == 0u)
            return;
        if (1073741823u - size < count)
            ThrowIconVectorTooLong();
        if (capacity < size + count)
        {
            capacity = 1073741823u - capacity / 2u < capacity ? 0u : capacity + capacity / 2u;
            if (capacity < size + count)
                capacity = size + count;
            int* buffer = (int*)allocate_elements(capacity, 4u);
            int* next = MoveIntsForward(vector, (int*)fields[3], position, buffer);
            next = CopyDequeRangeToInts(_First, _Last, next, (std.IntAllocator*)((byte*)vector + 8));
            MoveIntsForward(vector, position, (int*)fields[4], next);
            delete(fields[3]);
            fields[3] = (int)buffer;
            fields[4] = (int)(buffer + size + count);
            fields[5] = (int)(buffer + capacity);
        }
        else
        {
            int* last = (int*)fields[4];
            CopyDequeRangeToInts(_First, _Last, last, (std.IntAllocator*)((byte*)vector + 8));
            ReverseRange(vector, position, last);
            ReverseRange(vector, last, last + count);
            ReverseRange(vector, position, last + count);
            fields[4] = (int)(last + count);
        }
    }

    /// <summary>Copies a deque range into the raw ints at _Ptr; returns the end.</summary>
    internal static unsafe int* CopyDequeRangeToInts(std.IntDequeConstIterator _First, std.IntDequeConstIterator _Last, int* _Ptr, std.IntAllocator* allocator)
    {
        int* source = deque_of(&_First);
        for (uint offset = ((uint*)&_First)[1]; offset != ((uint*)&_Last)[1]; offset++)
            *_Ptr++ = *deque_element(source, offset);
        return _Ptr;
    }
}
