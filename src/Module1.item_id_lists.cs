/*
 * Shell-side helpers that work on native structures through raw 32-bit field offsets, using
 * pointers stored as ints. They cover vectors of item-id lists, int vectors, an int deque,
 * optional and tuple holders, and iterators into these containers. Containers share one layout:
 * int 0 identifies the container for iterator checks, ints 3, 4 and 5 hold first, last and
 * end-of-capacity, and the allocator sits at byte offset 8. The file also picks the OS level,
 * applies EXIF orientation to images, reads the preferred drop effect from a data object and
 * computes shell overlay indices. Several routines pass a bad index, a range or a container
 * mismatch to _invalid_parameter_noinfo.
 */
using System;
using System.Data;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Soap;
using System.ComponentModel;
using Microsoft.Win32;
using Microsoft.VisualC;
using System.Security.Permissions;

internal partial class Module1
{
	/// <summary>
	/// Compares two iterators as two ints each, a container identity and a position. It returns
	/// true when the positions differ, and false when they match.
	/// </summary>
	internal static unsafe bool IsEqualPair(std.afh* self, std.afh* _Right)
	{
		int* left = (int*)self;
		int* right = (int*)_Right;
		// An iterator with no container, or one from another container, goes to the
		// invalid-parameter handler before the positions are compared.
		if (left[0] == 0 || left[0] != right[0])
		{
			_invalid_parameter_noinfo();
		}
		return left[1] != right[1];
	}

	/// <summary>
	/// Maps the running OS version onto the ShellOS levels. Anything below 5.1 counts as Windows2k,
	/// 5.x from 5.1 up is WindowsXP, and 6.0 or later is WindowsVista. For example, version 5.2
	/// passes only the first test and returns WindowsXP.
	/// </summary>
	internal static ShellOS.OS GetOsLevel()
	{
		var ret = ShellOS.OS.Windows2k;
		if (Environment.OSVersion.Version >= new Version(5, 1))
		{
			ret = ShellOS.OS.WindowsXP;
		}
		// This test runs after the 5.1 test on purpose, so a newer version overwrites the XP
		// result.
		if (Environment.OSVersion.Version >= new Version(6, 0))
		{
			ret = ShellOS.OS.WindowsVista;
		}
		return ret;
	}

	/// <summary>
	/// Rotates or flips the image in place so that it displays as its EXIF orientation tag says.
	/// Images without the tag, with a tag of unexpected length, or with value 1 or an unknown value
	/// are left unchanged.
	/// </summary>
	internal static void ApplyExifOrientation(Image image)
	{
		PropertyItem[] items;
		try
		{
			// Some image implementations throw NotImplementedException when asked for their
			// property items. That is treated as having no orientation data.
			items = image.PropertyItems;
		}
		catch (NotImplementedException)
		{
			return;
		}
		for (var i = 0; i < items.Length; ++i)
		{
			var item = items[i];
			// 0x112 is the EXIF Orientation tag, stored as one 16-bit value.
			if (item.Id == 0x112)
			{
				if (item.Value.Length == 2)
				{
					RotateFlipType rotateFlipType;
					// Only the first byte of the two-byte value is read as the orientation code.
					// For example, code 6 maps to Rotate90FlipNone, a 90-degree clockwise turn.
					switch (item.Value[0])
					{
						case 2:
							rotateFlipType = RotateFlipType.RotateNoneFlipX;
							break;
						case 3:
							rotateFlipType = RotateFlipType.Rotate180FlipNone;
							break;
						case 4:
							rotateFlipType = RotateFlipType.Rotate180FlipX;
							break;
						case 5:
							rotateFlipType = RotateFlipType.Rotate90FlipX;
							break;
						case 6:
							rotateFlipType = RotateFlipType.Rotate90FlipNone;
							break;
						case 7:
							rotateFlipType = RotateFlipType.Rotate270FlipX;
							break;
						case 8:
							rotateFlipType = RotateFlipType.Rotate270FlipNone;
							break;
						default:
							return;
					}
					image.RotateFlip(rotateFlipType);
				}
				// Only the first orientation tag is used, whether or not it was applied.
				break;
			}
		}
	}

	/// <summary>
	/// Fills an optional holder laid out as a flag byte at offset 0 and a uint at offset 4. It
	/// copies *val into the slot and then marks it set. It returns the same holder pointer.
	/// </summary>
	internal static unsafe boost.OptionalUInt32* InitOptional(boost.OptionalUInt32* optional, uint* val)
	{
		byte* initialized = (byte*)optional;
		*initialized = 0;
		// The flag stays 0 while the value is written, and it is set to 1 only after the copy.
		uint* storage = (uint*)((byte*)optional + 4);
		if (storage != null)
		{
			*storage = *val;
		}
		*initialized = 1;
		return optional;
	}

	/// <summary>
	/// The bound GC-root object in this holder starts 4 bytes in, after its leading int, so the
	/// pointer is advanced before it is freed.
	/// </summary>
	internal static unsafe void ResetNestedBuffer(boost._bi.GcRootBinderE* holder)
	{
		FreeBoundGcRootE((boost._bi.BoundGcRootE*)((byte*)holder + 4));
	}

	internal static unsafe void ResetBuffer(boost._bi.GcRootBindBufferE* buffer)
	{
		FreeBoundGcRootE((boost._bi.BoundGcRootE*)buffer);
	}

	internal static unsafe void ResetWrapper(boost._bi.GcRootBindWrapperE* wrapper)
	{
		FreeBoundGcRootE((boost._bi.BoundGcRootE*)wrapper);
	}

	internal static unsafe void ReleasePath(boost._bi.BoundAbsolutePath* path)
	{
		DestroyAbsolutePath((AbsolutePath*)path);
	}

	internal static unsafe void ReleasePathHandle(boost._bi.BindTarget* target)
	{
		DestroyAbsolutePath((AbsolutePath*)target);
	}

	internal static unsafe void ReleaseNestedPath(boost._bi.AbsolutePathBinder* holder)
	{
		// As in ResetNestedBuffer, the path sits 4 bytes into the holder.
		DestroyAbsolutePath((AbsolutePath*)((byte*)holder + 4));
	}

	internal static unsafe void ReleasePathItem(boost._bi.BoundAbsolutePathAlt* item)
	{
		DestroyAbsolutePath((AbsolutePath*)item);
	}

	/// <summary>
	/// Destroys the GC-root object held 4 bytes into the holder. When bit 0 of flags is set, it
	/// also frees the holder's own memory. It returns the holder pointer in either case, so the
	/// caller must not use it after a freeing call.
	/// </summary>
	internal static unsafe void* DestroyNestedBuffer(boost._bi.GcRootBinderE* holder, uint flags)
	{
		FreeBoundGcRootE((boost._bi.BoundGcRootE*)((byte*)holder + 4));
		if ((flags & 1u) != 0u)
		{
			delete(holder);
		}
		return holder;
	}

	/// <summary>
	/// Same pattern as DestroyNestedBuffer, but for an absolute-path member at offset 4.
	/// </summary>
	internal static unsafe void* DestroyNestedPath(boost._bi.AbsolutePathBinder* holder, uint flags)
	{
		DestroyAbsolutePath((AbsolutePath*)((byte*)holder + 4));
		if ((flags & 1u) != 0u)
		{
			delete(holder);
		}
		return holder;
	}

	/// <summary>
	/// Reads the "Preferred DropEffect" clipboard format and returns 1 when its first byte has the
	/// copy bit (1). It returns 2 when only the move bit (2) is set, and 0 otherwise. For example,
	/// a stored byte of 3 yields 1, because copy is tested first.
	/// </summary>
	internal static byte get_preferred_drop_effect(IDataObject data)
	{
		byte effect = 0;
		if (data != null)
		{
			object value = data.GetData("Preferred DropEffect");
			if (value != null)
			{
				// The format data is expected as a MemoryStream. Any other type makes this cast
				// throw InvalidCastException.
				var stream = (MemoryStream)value;
				// The stream is rewound because its position may not be at the start.
				stream.Seek(0L, SeekOrigin.Begin);
				// ReadByte returns -1 for an empty stream, which leaves the result at 0.
				int flags = stream.ReadByte();
				if (flags != -1)
				{
					if ((flags & 1) != 0)
					{
						effect = 1;
					}
					else if ((flags & 2) != 0)
					{
						effect = 2;
					}
				}
			}
		}
		return effect;
	}

	/// <summary>
	/// Deletes the file named by the native wide string. A zero return from DeleteFileW means
	/// failure, and that failure is raised as a Win32Exception carrying the thread's last error
	/// code.
	/// </summary>
	internal static unsafe void delete_stream(std.NativeWideString* file)
	{
		if (DeleteFileW(GetWideStringData(file)) == 0)
		{
			throw new Win32Exception((int)GetLastError());
		}
	}

	/// <summary>
	/// Copy-assigns an optional wide string laid out as a flag byte and a string 4 bytes in. The
	/// target is marked empty first. If rhs holds a value, that value is copy-constructed into the
	/// target's storage, and only then is the flag set.
	/// </summary>
	internal static unsafe boost.FileFlagBox* CopyFrom(boost.FileFlagBox* self, boost.FileFlagBox* rhs)
	{
		*(byte*)self = 0;
		if (*(byte*)rhs != 0)
		{
			void* storage = (byte*)self + 4;
			bool constructed = false;
			try
			{
				if (storage != null)
				{
					CopyConstructWideString((std.NativeWideString*)storage, (std.NativeWideString*)((byte*)rhs + 4));
				}
				constructed = true;
			}
			finally
			{
				// If copy construction throws, the flag stays 0, so the target is never treated as
				// holding a half-built string.
				if (!constructed)
				{
					delete(storage, storage);
				}
			}
			*(byte*)self = 1;
		}
		return self;
	}

	/// <summary>
	/// Returns a pointer to element _Pos of a list of 56-byte path records. The element count is
	/// (last - first) / 56, using ints 4 and 3. For example, first 1000 and last 1112 give 2
	/// elements, so _Pos 2 goes to the invalid-parameter handler.
	/// </summary>
	internal static unsafe AbsolutePath* GetItemAt(std.ShortcutFileList* list, uint _Pos)
	{
		int* fields = (int*)list;
		if (_Pos >= (uint)((fields[4] - fields[3]) / 56))
		{
			_invalid_parameter_noinfo();
		}
		return (AbsolutePath*)(fields[3] + (int)(_Pos * 56u));
	}

	/// <summary>
	/// Builds a begin iterator, storing the container identity (int 0) and the first pointer. A
	/// vector whose first lies past its last goes to the invalid-parameter handler.
	/// </summary>
	internal static unsafe std.ItemIdIteratorAlt* GetBeginIterator(std.ItemIdVectorAlt* vector, std.ItemIdIteratorAlt* result)
	{
		int* fields = (int*)vector;
		int* iterator = (int*)result;
		int first = fields[3];
		iterator[0] = 0;
		if (!((uint)first <= (uint)fields[4]))
		{
			_invalid_parameter_noinfo();
		}
		iterator[0] = fields[0];
		iterator[1] = first;
		return result;
	}

	/// <summary>
	/// Builds the matching end iterator, storing the vector's last pointer instead of its first.
	/// </summary>
	internal static unsafe std.ItemIdIteratorAlt* GetEndIterator(std.ItemIdVectorAlt* vector, std.ItemIdIteratorAlt* result)
	{
		int* fields = (int*)vector;
		int* iterator = (int*)result;
		int last = fields[4];
		iterator[0] = 0;
		if (!((uint)fields[3] <= (uint)last))
		{
			_invalid_parameter_noinfo();
		}
		iterator[0] = fields[0];
		iterator[1] = last;
		return result;
	}

	/// <summary>
	/// Zeroes both words of the shared folder pair, leaving it with no folder pointer and no count
	/// block.
	/// </summary>
	internal static unsafe boost.SharedShellFolder* ClearPair(boost.SharedShellFolder* pair)
	{
		int* fields = (int*)pair;
		fields[0] = 0;
		fields[1] = 0;
		return pair;
	}

	internal static unsafe IShellFolder* GetFolderPointer(boost.SharedShellFolder* pair)
	{
		return (IShellFolder*)(*(int*)pair);
	}

	/// <summary>
	/// Same check as IsEqualPair: it returns true when the two positions differ.
	/// </summary>
	internal static unsafe bool IsEqualIterator(std.ItemIdConstIteratorAlt* self, std.ItemIdConstIteratorAlt* _Right)
	{
		int* left = (int*)self;
		int* right = (int*)_Right;
		if (left[0] == 0 || left[0] != right[0])
		{
			_invalid_parameter_noinfo();
		}
		return left[1] != right[1];
	}

	internal static unsafe void FreeBuffer(std.ItemIdAuxContainerHolder* holder)
	{
		// The holder's first int is the pointer being freed.
		delete((void*)(*(int*)holder));
	}

	internal static unsafe void FreeHandle(std.aiq* holder)
	{
		delete((void*)(*(int*)holder));
	}

	/// <summary>
	/// Gives the vector a fresh uninitialized buffer for _Capacity 4-byte items, with first = last,
	/// so its size is 0. A capacity of 0 leaves all three pointers null and returns false.
	/// </summary>
	internal static unsafe bool AllocateItems(std.ItemIdVectorAlt* vector, uint _Capacity)
	{
		int* fields = (int*)vector;
		fields[3] = 0;
		fields[4] = 0;
		fields[5] = 0;
		if (_Capacity == 0u)
		{
			return false;
		}
		// 1073741823 is (2^32 / 4) - 1, the largest count whose byte size fits in 32 bits. It
		// matches GetMaxSize.
		if (1073741823u < _Capacity)
		{
			ThrowItemIdsTooLong();
		}
		ItemIdList* items = AllocateItemIdBuffer((std.ItemIdAllocatorAlt*)((byte*)vector + 8), _Capacity);
		fields[3] = (int)items;
		fields[4] = (int)items;
		// End-of-capacity is first + 4 * _Capacity. For example, capacity 3 at address 2000 gives
		// 2012.
		fields[5] = (int)items + (int)_Capacity * 4;
		return true;
	}

	/// <summary>
	/// Destroys each live item in [first, last), frees the buffer, and nulls all three pointers. A
	/// vector that was never allocated just has its pointers zeroed.
	/// </summary>
	internal static unsafe void ReleaseItems(std.ItemIdVectorAlt* vector)
	{
		int* fields = (int*)vector;
		if (fields[3] != 0)
		{
			ItemIdList* last = (ItemIdList*)fields[4];
			for (ItemIdList* item = (ItemIdList*)fields[3]; item != last; item = (ItemIdList*)((byte*)item + 4))
			{
				FreeItemId(item);
			}
			delete((void*)fields[3]);
		}
		fields[3] = 0;
		fields[4] = 0;
		fields[5] = 0;
	}

	internal static unsafe std.ItemIdAuxContainerHolder* AllocateContainerAux(std.ItemIdAuxContainerHolder* holder, std.ItemIdAllocatorAlt* _Al)
	{
		void* block = @new(4u);
		std._Aux_cont* aux = null;
		bool constructed = false;
		try
		{
			if (block != null)
			{
				*(int*)block = (int)holder;
				aux = (std._Aux_cont*)block;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(block, block);
			}
		}
		*(int*)holder = (int)aux;
		return holder;
	}

	/// <summary>
	/// Allocator assignment is a no-op here. The target is returned unchanged.
	/// </summary>
	internal static unsafe std.ItemIdAllocatorAlt* AssignAllocator(std.ItemIdAllocatorAlt* self, std.ItemIdAllocatorAlt* other)
	{
		return self;
	}

	/// <summary>
	/// Writes the same pointer value *_Val into _Count consecutive slots starting at _Ptr. It
	/// returns the address just past them. For example, _Count 3 returns _Ptr + 12 bytes.
	/// </summary>
	internal static unsafe _ITEMIDLIST** CopyItemRange(std.PidlVector* allocator, _ITEMIDLIST** _Ptr, uint _Count, _ITEMIDLIST** _Val)
	{
		_ITEMIDLIST** dest = _Ptr;
		for (uint remaining = _Count; remaining > 0u; remaining--)
		{
			*(uint*)dest = *(uint*)_Val;
			dest = (_ITEMIDLIST**)((byte*)dest + 4);
		}
		return (_ITEMIDLIST**)((byte*)_Ptr + _Count * 4u);
	}

	internal static unsafe uint GetMaxSize(std.ItemIdVectorAlt* vector)
	{
		return 1073741823u;
	}

	/// <summary>
	/// Destroys each item in [_First, _Last) without freeing the buffer that holds them.
	/// </summary>
	internal static unsafe void ReleaseRange(std.ItemIdVectorAlt* vector, ItemIdList* _First, ItemIdList* _Last)
	{
		for (ItemIdList* item = _First; item != _Last; item = (ItemIdList*)((byte*)item + 4))
		{
			FreeItemId(item);
		}
	}

	internal static unsafe void FreeItemBlock(std.ItemIdAllocatorAlt* allocator, ItemIdList* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	internal static unsafe void FreeItemPointers(std.PidlAllocator* allocator, _ITEMIDLIST** _Ptr, uint count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Binds an iterator to a position, which must lie between the owner's first and last
	/// inclusive. A null owner or an out-of-range pointer goes to the invalid-parameter handler.
	/// The owner's int 0 becomes the iterator's container identity.
	/// </summary>
	internal static unsafe std.ItemIdConstIteratorAlt* InitIterator(std.ItemIdConstIteratorAlt* iterator, ItemIdList* _Ptr, std._Container_base_aux* _Pvector)
	{
		int* fields = (int*)iterator;
		int* owner = (int*)_Pvector;
		fields[0] = 0;
		if (_Pvector == null || (uint)owner[3] > (uint)_Ptr || !((uint)_Ptr <= (uint)owner[4]))
		{
			_invalid_parameter_noinfo();
		}
		fields[0] = owner[0];
		fields[1] = (int)_Ptr;
		return iterator;
	}

	/// <summary>
	/// Stores the three addresses in order, so the tuple refers to the caller's objects rather than
	/// copying them.
	/// </summary>
	internal static unsafe boost.tuples.FolderItemsTie* MakeTuple3(boost.tuples.FolderItemsTie* tuple, boost.SharedShellFolder* t1, ItemIdList* t2, std.ItemIdVectorAlt* t3)
	{
		int* fields = (int*)tuple;
		fields[0] = (int)t1;
		fields[1] = (int)t2;
		fields[2] = (int)t3;
		return tuple;
	}

	internal static unsafe boost.tuples.FolderItemsTie* AssignTuple3(boost.tuples.FolderItemsTie* tuple, boost.tuples.FolderItemsTuple* k)
	{
		AssignFolderItemItemsTie((boost.tuples.FolderItemsTieCons*)tuple, k);
		return tuple;
	}

	/// <summary>
	/// Moves the pointers in [_First, _Last) into a block starting at _Ptr and returns the end of
	/// that block. memmove_s handles overlapping ranges. An empty range returns _Ptr unchanged.
	/// </summary>
	internal static unsafe _ITEMIDLIST** MoveItemsBackward(std.PidlVector* allocator, _ITEMIDLIST** _First, _ITEMIDLIST** _Last, _ITEMIDLIST** _Ptr)
	{
		uint count = (uint)(((byte*)_Last - (byte*)_First) >> 2);
		int byteCount = (int)count * 4;
		_ITEMIDLIST** end = (_ITEMIDLIST**)((byte*)_Ptr + byteCount);
		if (count > 0u)
		{
			memmove_s(_Ptr, (uint)byteCount, _First, (uint)byteCount);
		}
		return end;
	}

	/// <summary>
	/// Moves [_First, _Last) into the block that ends at _Dest, and returns that block's start. For
	/// example, 2 pointers with _Dest at 1008 are copied to 1000, and 1000 is returned.
	/// </summary>
	internal static unsafe _ITEMIDLIST** MoveItemsForward(_ITEMIDLIST** _First, _ITEMIDLIST** _Last, _ITEMIDLIST** _Dest)
	{
		int count = (int)(((byte*)_Last - (byte*)_First) >> 2);
		int byteCount = count * 4;
		_ITEMIDLIST** start = (_ITEMIDLIST**)((byte*)_Dest - byteCount);
		if (count > 0)
		{
			memmove_s(start, (uint)byteCount, _First, (uint)byteCount);
		}
		return start;
	}

	internal static unsafe std._Nonscalar_ptr_iterator_tag GetIteratorTag(ItemIdList** first, ItemIdList** last)
	{
		return new std._Nonscalar_ptr_iterator_tag();
	}

	internal static unsafe void ReleaseItem(std.ItemIdAllocatorAlt* allocator, ItemIdList* _Ptr)
	{
		FreeItemId(_Ptr);
	}

	/// <summary>
	/// Assigns one item-id vector to another. An empty source clears the target. A source no larger
	/// than the target is assigned over the target's prefix, and the surplus is destroyed. A source
	/// that fits the capacity is assigned over the live items, and the rest is copy-constructed
	/// after them. Otherwise the target is rebuilt in a new buffer. Self-assignment does nothing.
	/// </summary>
	internal static unsafe std.ItemIdVectorAlt* AssignItemList(std.ItemIdVectorAlt* self, std.ItemIdVectorAlt* _Right)
	{
		if (self != _Right)
		{
			int* left = (int*)self;
			int* right = (int*)_Right;
			int rightFirst = right[3];
			int rightLast = right[4];
			int newSize = (rightLast - rightFirst) >> 2;
			if (newSize == 0)
			{
				ClearItemIdVector(self);
			}
			else
			{
				int oldLast = left[4];
				int oldFirst = left[3];
				int oldSize = (oldLast - oldFirst) >> 2;
				if ((uint)newSize <= (uint)oldSize)
				{
					ItemIdList* copyEnd = CopyItemsTo((ItemIdList*)rightFirst, (ItemIdList*)rightLast, (ItemIdList*)oldFirst);
					ItemIdList* end = (ItemIdList*)left[4];
					for (ItemIdList* item = copyEnd; item != end; item = (ItemIdList*)((byte*)item + 4))
					{
						FreeItemId(item);
					}
					// The new last is first + 4 * source size. For example, copying 2 items over 5
					// destroys items 2 to 4 and leaves last at first + 8.
					left[4] = ((right[4] - right[3]) >> 2) * 4 + left[3];
				}
				else
				{
					// A never-allocated vector has null pointers, so its capacity is taken as 0
					// rather than computed from them.
					int capacity = oldFirst == 0 ? 0 : (left[5] - oldFirst) >> 2;
					if ((uint)newSize <= (uint)capacity)
					{
						int first = right[3];
						// middle splits the source at the target's current size. For example,
						// target size 2 with capacity 4 and source size 3 gives two assignments
						// and one construction.
						ItemIdList* middle = (ItemIdList*)(oldSize * 4 + first);
						CopyItemsTo((ItemIdList*)first, middle, (ItemIdList*)oldFirst);
						left[4] = (int)CopyConstructItemIds(self, middle, (ItemIdList*)right[4], (ItemIdList*)left[4]);
					}
					else
					{
						// The old items must be destroyed and their buffer freed before
						// AllocateItems nulls the pointers. Otherwise the old memory would no
						// longer be reachable.
						if (oldFirst != 0)
						{
							ItemIdList* end = (ItemIdList*)oldLast;
							for (ItemIdList* item = (ItemIdList*)oldFirst; item != end; item = (ItemIdList*)((byte*)item + 4))
							{
								FreeItemId(item);
							}
							delete((void*)left[3]);
						}
						uint count = (uint)((right[4] - right[3]) >> 2);
						// The new buffer is sized exactly to the source count. That count is
						// non-zero here, so AllocateItems returns true.
						if (AllocateItems(self, count))
						{
							left[4] = (int)CopyConstructItemIds(self, (ItemIdList*)right[3], (ItemIdList*)right[4], (ItemIdList*)left[3]);
						}
					}
				}
			}
		}
		return self;
	}

	/// <summary>
	/// Returns total capacity in items, (end-of-capacity - first) / 4, not the space left after
	/// last. An unallocated vector gives 0.
	/// </summary>
	internal static unsafe uint GetFreeCapacity(std.ItemIdVectorAlt* vector)
	{
		int* fields = (int*)vector;
		if (fields[3] == 0)
		{
			return 0u;
		}
		return (uint)((fields[5] - fields[3]) >> 2);
	}

	internal static unsafe uint GetItemCount(std.ItemIdVectorAlt* vector)
	{
		int* fields = (int*)vector;
		return (uint)((fields[4] - fields[3]) >> 2);
	}

	internal static unsafe void WriteChars(std.OutStream* os, char** x)
	{
		StreamInsertWideText(os, *x);
	}

	/// <summary>
	/// Assigns each source item into the existing item at the same offset from _Dest. It returns
	/// _Dest + 4 * count, which is the end of the written range.
	/// </summary>
	internal static unsafe ItemIdList* CopyItemsTo(ItemIdList* _First, ItemIdList* _Last, ItemIdList* _Dest)
	{
		int count = (int)(((byte*)_Last - (byte*)_First) >> 2);
		ItemIdList* result = (ItemIdList*)((byte*)_Dest + count * 4);
		ItemIdList* dest = _Dest;
		for (ItemIdList* source = _First; source != _Last; source = (ItemIdList*)((byte*)source + 4))
		{
			AssignItemIdList(dest, source);
			dest = (ItemIdList*)((byte*)dest + 4);
		}
		return result;
	}

	internal static unsafe ItemIdList* DereferenceItem(ItemIdList** _It)
	{
		return *_It;
	}

	internal static unsafe std.random_access_iterator_tag* ReturnIteratorTag(std.random_access_iterator_tag* tag, ItemIdList** first, ItemIdList** last)
	{
		return tag;
	}

	/// <summary>
	/// Copy-constructs a clone of _Val at _Ptr when _Ptr is not null. If the clone throws, the
	/// memory is passed to the two-argument delete, and the exception continues.
	/// </summary>
	internal static unsafe void ConstructItem(std.ItemIdAllocatorAlt* allocator, ItemIdList* _Ptr, ItemIdList* _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				ConstructClonedItemIdList(_Ptr, _Val);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(_Ptr, _Ptr);
			}
		}
	}

	internal static unsafe void ReleaseTupleItem(boost.tuples.ItemIdValueTuple* item)
	{
		FreeItemId((ItemIdList*)item);
	}

	/// <summary>
	/// Asks the shell for the overlay index of the fixed special icon value. The result -1 throws.
	/// The raw index is then adjusted by +1 on the Vista level and by -1 otherwise. For example, a
	/// raw 2 becomes 3 on Vista and 1 before it. A result below 0 also throws.
	/// </summary>
	internal static unsafe uint GetDefaultOverlayIndex(ShellIconExtractionImpl* self, ShellOS.OS os)
	{
		int index = SHGetIconOverlayIndexW(null, 0x0FFFFFFF);
		if (index == -1)
		{
			throw new Win32Exception();
		}
		int shift = -1;
		if (os == ShellOS.OS.WindowsVista)
		{
			shift = 1;
		}
		index = shift + index;
		if (index < 0)
		{
			throw new Win32Exception();
		}
		return (uint)index;
	}

	/// <summary>
	/// Same computation as GetDefaultOverlayIndex, for a different fixed icon value.
	/// </summary>
	internal static unsafe uint GetSharedOverlayIndex(ShellIconExtractionImpl* self, ShellOS.OS os)
	{
		int index = SHGetIconOverlayIndexW(null, 0x0FFFFFFE);
		if (index == -1)
		{
			throw new Win32Exception();
		}
		int shift = -1;
		if (os == ShellOS.OS.WindowsVista)
		{
			shift = 1;
		}
		index = shift + index;
		if (index < 0)
		{
			throw new Win32Exception();
		}
		return (uint)index;
	}

	/// <summary>
	/// Same computation for a caller-supplied icon index.
	/// </summary>
	internal static unsafe uint GetOverlayIndex(ShellIconExtractionImpl* self, ShellOS.OS os, int icon_index)
	{
		int index = SHGetIconOverlayIndexW(null, icon_index);
		if (index == -1)
		{
			throw new Win32Exception();
		}
		int shift = -1;
		if (os == ShellOS.OS.WindowsVista)
		{
			shift = 1;
		}
		index = shift + index;
		if (index < 0)
		{
			throw new Win32Exception();
		}
		return (uint)index;
	}

	internal static unsafe boost.tuples.FolderItemTie* MakeTuple2(boost.tuples.FolderItemTie* tuple, boost.SharedShellFolder* t1, ItemIdList* t2)
	{
		int* fields = (int*)tuple;
		fields[0] = (int)t1;
		fields[1] = (int)t2;
		return tuple;
	}

	internal static unsafe boost.tuples.FolderItemTie* AssignTuple2(boost.tuples.FolderItemTie* tuple, boost.tuples.FolderItemTuple* k)
	{
		AssignFolderItemTie((boost.tuples.FolderItemTieCons*)tuple, k);
		return tuple;
	}

	/// <summary>
	/// The tie's single int is the address of the target item, and that target is assigned from u.
	/// </summary>
	internal static unsafe boost.tuples.ItemIdTie* AssignTuple1(boost.tuples.ItemIdTie* tuple, boost.tuples.ItemIdValueTuple* u)
	{
		AssignItemIdList((ItemIdList*)(*(int*)tuple), (ItemIdList*)u);
		return tuple;
	}

	/// <summary>
	/// Only t1 is stored. The remaining arguments are ignored.
	/// </summary>
	internal static unsafe boost.tuples.ItemIdTie* MakeTuple1(boost.tuples.ItemIdTie* tuple, ItemIdList* t1, boost.tuples.null_type* unused1, boost.tuples.null_type* unused2, boost.tuples.null_type* unused3, boost.tuples.null_type* unused4, boost.tuples.null_type* unused5, boost.tuples.null_type* unused6, boost.tuples.null_type* unused7, boost.tuples.null_type* unused8, boost.tuples.null_type* unused9)
	{
		*(int*)tuple = (int)t1;
		return tuple;
	}

	/// <summary>
	/// Accepts only three image-list id and size pairs: id 1 with 16, id 0 with 32, and id 2 with
	/// 48. For example, id 0 with size 16 is rejected.
	/// </summary>
	internal static bool IsValidImageListSize(int image_list_id, uint size)
	{
		return (image_list_id == 1 && size == 16u)
			|| (image_list_id == 0 && size == 32u)
			|| (image_list_id == 2 && size == 48u);
	}

	/// <summary>
	/// The model keeps the OS level in its first int and the implementation pointer in its second.
	/// </summary>
	internal static unsafe ShellIconExtractionModel* InitIconExtractionModel(ShellIconExtractionModel* model, ShellOS.OS os, IShellIconExtraction* impl)
	{
		int* fields = (int*)model;
		fields[0] = (int)os;
		fields[1] = (int)impl;
		return model;
	}

	/// <summary>
	/// Same three-case assignment as AssignItemList, but for plain ints. The ints are moved in bulk
	/// with memmove_s, and nothing is destroyed per element. On reallocation the old buffer is just
	/// freed.
	/// </summary>
	internal static unsafe std.IntVector* AssignVector(std.IntVector* self, std.IntVector* _Right)
	{
		if (self != _Right)
		{
			int* left = (int*)self;
			int* right = (int*)_Right;
			int rightFirst = right[3];
			int rightLast = right[4];
			int newSize = (rightLast - rightFirst) >> 2;
			if (newSize == 0)
			{
				ClearIntVector(self);
			}
			else
			{
				int oldFirst = left[3];
				int oldSize = (left[4] - oldFirst) >> 2;
				if ((uint)newSize <= (uint)oldSize)
				{
					MoveIntsBackward((int*)rightFirst, (int*)rightLast, (int*)oldFirst);
					// The new last is first + 4 * source size. Ints past it need no cleanup.
					left[4] = ((right[4] - right[3]) >> 2) * 4 + left[3];
				}
				else
				{
					int capacity = oldFirst == 0 ? 0 : (left[5] - oldFirst) >> 2;
					if ((uint)newSize <= (uint)capacity)
					{
						int first = right[3];
						int* middle = (int*)(oldSize * 4 + first);
						MoveIntsBackward((int*)first, middle, (int*)oldFirst);
						left[4] = (int)MoveIntsForward(self, middle, (int*)right[4], (int*)left[4]);
					}
					else
					{
						if (oldFirst != 0)
						{
							delete((void*)oldFirst);
						}
						uint count = (uint)((right[4] - right[3]) >> 2);
						if (AllocateBuffer(self, count))
						{
							left[4] = (int)MoveIntsForward(self, (int*)right[3], (int*)right[4], (int*)left[3]);
						}
					}
				}
			}
		}
		return self;
	}

	internal static unsafe std.IntVectorConstIterator* GetVectorBegin(std.IntVector* vector, std.IntVectorConstIterator* result)
	{
		int* fields = (int*)vector;
		int* iterator = (int*)result;
		int first = fields[3];
		iterator[0] = 0;
		if (!((uint)first <= (uint)fields[4]))
		{
			_invalid_parameter_noinfo();
		}
		iterator[0] = fields[0];
		iterator[1] = first;
		return result;
	}

	/// <summary>
	/// Same begin-iterator construction as GetBeginIterator, applied to the container of 8-byte
	/// shared pointers.
	/// </summary>
	internal static unsafe std.BlockEntryIterator* GetDequeBegin(std.PrefixImageVector* container, std.BlockEntryIterator* result)
	{
		int* fields = (int*)container;
		int* iterator = (int*)result;
		int first = fields[3];
		iterator[0] = 0;
		if (!((uint)first <= (uint)fields[4]))
		{
			_invalid_parameter_noinfo();
		}
		iterator[0] = fields[0];
		iterator[1] = first;
		return result;
	}

	internal static unsafe bool IsNotEqualIterator(std.ajp* self, std.ajp* _Right)
	{
		int* left = (int*)self;
		int* right = (int*)_Right;
		if (left[0] == 0 || left[0] != right[0])
		{
			_invalid_parameter_noinfo();
		}
		return left[1] != right[1];
	}

	internal static unsafe bool IsEqualPointer(std.IntVectorIterator* self, std.IntVectorIterator* _Right)
	{
		int* left = (int*)self;
		int* right = (int*)_Right;
		if (left[0] == 0 || left[0] != right[0])
		{
			_invalid_parameter_noinfo();
		}
		return left[1] != right[1];
	}

	internal static unsafe void FreeIteratorBuffer(std.ajz* holder)
	{
		delete((void*)(*(int*)holder));
	}

	/// <summary>
	/// Removes the last deque element by decrementing the size in int 7. When the size reaches 0,
	/// the start offset in int 6 is reset to 0. An empty deque is left unchanged.
	/// </summary>
	internal static unsafe void ReleaseDequeSlot(std.IntDeque* deque)
	{
		int* fields = (int*)deque;
		uint size = (uint)fields[7];
		if (size != 0u)
		{
			size = size - 1u;
			fields[7] = (int)size;
			if (size == 0u)
			{
				fields[6] = 0;
			}
		}
	}

	/// <summary>
	/// Like AllocateItems, but for 8-byte elements. Its limit of 536870911, which is 2^29 - 1,
	/// keeps the byte count within 32 bits.
	/// </summary>
	internal static unsafe bool AllocateDeque(std.PrefixImageVector* container, uint _Capacity)
	{
		int* fields = (int*)container;
		fields[3] = 0;
		fields[4] = 0;
		fields[5] = 0;
		if (_Capacity == 0u)
		{
			return false;
		}
		if (536870911u < _Capacity)
		{
			ThrowSharedPointersTooLong();
		}
		SharedPointer* items = AllocateSharedPointerBuffer((std.PrefixImageAllocator*)((byte*)container + 8), _Capacity);
		fields[3] = (int)items;
		fields[4] = (int)items;
		fields[5] = (int)items + (int)_Capacity * 8;
		return true;
	}

	/// <summary>
	/// Moves the ints in [_First, _Last) to _Dest and returns _Dest + count. An empty range copies
	/// nothing.
	/// </summary>
	internal static unsafe int* MoveIntsBackward(int* _First, int* _Last, int* _Dest)
	{
		int count = (int)(_Last - _First);
		int byteCount = count * 4;
		int* end = _Dest + count;
		if (count > 0)
		{
			memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
		}
		return end;
	}

	internal static unsafe int* MoveIntsForward(std.IntVector* vector, int* _First, int* _Last, int* _Ptr)
	{
		uint count = (uint)(_Last - _First);
		int byteCount = (int)count * 4;
		int* end = (int*)((byte*)_Ptr + byteCount);
		if (count > 0u)
		{
			memmove_s(_Ptr, (uint)byteCount, _First, (uint)byteCount);
		}
		return end;
	}

	internal static unsafe int** MovePointersForward(int** _First, int** _Last, int** _Dest, std.IntPointerAllocator* _Al)
	{
		uint count = (uint)(((byte*)_Last - (byte*)_First) >> 2);
		int byteCount = (int)count * 4;
		int** end = (int**)((byte*)_Dest + byteCount);
		if (count > 0u)
		{
			memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
		}
		return end;
	}

	/// <summary>
	/// Builds a begin iterator at the deque's start offset. The unsigned comparison with offset +
	/// size catches the case where that sum has wrapped past 2^32.
	/// </summary>
	internal static unsafe std.IntDequeConstIterator* GetDequeIterator(std.IntDeque* deque, std.IntDequeConstIterator* result)
	{
		int* fields = (int*)deque;
		int* iterator = (int*)result;
		uint offset = (uint)fields[6];
		iterator[0] = 0;
		if (offset > (uint)(fields[7] + (int)offset))
		{
			_invalid_parameter_noinfo();
		}
		iterator[0] = fields[0];
		iterator[1] = (int)offset;
		return result;
	}

	internal static unsafe std.IntDequeIterator* GetDequeIterator(std.IntDeque* deque, std.IntDequeIterator* result)
	{
		int* fields = (int*)deque;
		int* iterator = (int*)result;
		uint offset = (uint)fields[6];
		iterator[0] = 0;
		if (offset > (uint)(fields[7] + (int)offset))
		{
			_invalid_parameter_noinfo();
		}
		iterator[0] = fields[0];
		iterator[1] = (int)offset;
		return result;
	}

	/// <summary>
	/// Builds an end iterator at start offset + size, after the same wrap check.
	/// </summary>
	internal static unsafe std.IntDequeIterator* GetDequeIteratorBack(std.IntDeque* deque, std.IntDequeIterator* result)
	{
		int* fields = (int*)deque;
		int* iterator = (int*)result;
		uint offset = (uint)fields[6];
		uint end = (uint)fields[7] + offset;
		iterator[0] = 0;
		if (offset > end)
		{
			_invalid_parameter_noinfo();
		}
		iterator[0] = fields[0];
		iterator[1] = (int)end;
		return result;
	}

	internal static unsafe void InsertIntoDeque(std.IntDeque* deque, std.IntDequeIterator _Where, std.IntDequeIterator _First, std.IntDequeIterator _Last)
	{
		InsertDequeRange(deque, _Where, _First, _Last, new std.input_iterator_tag());
	}

	/// <summary>
	/// Removes the front deque element by advancing the start offset. The offset wraps to 0 once it
	/// reaches 4 times the map size held in int 5. For example, with a map size of 2 there are 8
	/// slots, so offset 7 advances to 8 and then wraps to 0. An emptied deque also resets its
	/// offset to 0.
	/// </summary>
	internal static unsafe void ReleaseDequeFront(std.IntDeque* deque)
	{
		int* fields = (int*)deque;
		uint size = (uint)fields[7];
		if (size != 0u)
		{
			fields[6] = fields[6] + 1;
			if ((uint)(fields[5] << 2) <= (uint)fields[6])
			{
				fields[6] = 0;
			}
			size = size - 1u;
			fields[7] = (int)size;
			if (size == 0u)
			{
				fields[6] = 0;
			}
		}
	}

	internal static unsafe bool IsEqualDequeIterator(std.IntDequeIterator* self, std.IntDequeIterator* _Right)
	{
		int* left = (int*)self;
		int* right = (int*)_Right;
		if (left[0] == 0 || left[0] != right[0])
		{
			_invalid_parameter_noinfo();
		}
		return left[1] != right[1];
	}

	internal static unsafe void InsertIntoVector(std.IntVector* vector, std.IntVectorIterator _Where, std.IntDequeConstIterator _First, std.IntDequeConstIterator _Last)
	{
		InsertDequeRangeIntoIntVector(vector, _Where, _First, _Last, new std.forward_iterator_tag());
	}

	/// <summary>
	/// Reverses the ints in place by swapping from both ends toward the middle. For example, [1, 2,
	/// 3] becomes [3, 2, 1]. An odd-length range leaves its middle element where it is.
	/// </summary>
	internal static unsafe void ReverseRange(std.IntVector* vector, int* _First, int* _Last)
	{
		while (_First != _Last)
		{
			_Last--;
			// Stops once the two ends meet, so a middle element is never swapped with itself.
			if (_First == _Last)
			{
				break;
			}
			int temp = *_First;
			*_First = *_Last;
			*_Last = temp;
			_First++;
		}
	}

	internal static unsafe int* MoveIntsAppend(std.IntVector* vector, int* _First, int* _Last, int* _Ptr)
	{
		uint count = (uint)(_Last - _First);
		int byteCount = (int)count * 4;
		int* end = (int*)((byte*)_Ptr + byteCount);
		if (count > 0u)
		{
			memmove_s(_Ptr, (uint)byteCount, _First, (uint)byteCount);
		}
		return end;
	}

	/// <summary>
	/// Copies the deque range into int storage starting at _Ptr. The vector's allocator at offset 8
	/// is passed along.
	/// </summary>
	internal static unsafe int* MoveItemsAppend(std.IntVector* vector, std.IntDequeConstIterator _First, std.IntDequeConstIterator _Last, int* _Ptr)
	{
		return CopyDequeRangeToInts(_First, _Last, _Ptr, (std.IntAllocator*)((byte*)vector + 8));
	}

	/// <summary>
	/// Compares only the second int of each object, with no container check. It returns true when
	/// they differ.
	/// </summary>
	internal static unsafe bool IsEqualStorage(std.akc* self, std.akc* _Right)
	{
		return ((int*)self)[1] != ((int*)_Right)[1];
	}
}
