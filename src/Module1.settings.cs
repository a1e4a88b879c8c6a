/*
 * Keeps a settings record as native structures, reaching each field by a fixed byte offset and
 * each pointer as a 32-bit word, from the CustomSettings record down to its vectors, trees and
 * optional values. Each setter that takes a CustomSettings replaces one section of the record and
 * then calls SaveSettings. The getters that take a CustomSettings return pointers read from the
 * record or pointing into it. Vector helpers keep the begin, end and capacity-end words at offsets
 * 12, 16 and 20 consistent while they allocate, copy, move and free elements of 4, 8, 32, 52 and
 * 56 bytes. Managed streams are held in native slots as GCHandle words, and small XmlDocument
 * helpers build setting, group and extension nodes.
 */
using std;
internal partial class Module1
{
	/// <summary>
	/// Prepares an empty int vector with room for _Capacity elements. The three pointer words are
	/// zeroed first, so a zero request (which returns false) or a throw leaves the vector empty
	/// rather than holding stale pointers.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool AllocateBuffer(std.IntVector* vector, uint _Capacity)
	{
		*(int*)((nint)vector + 12) = 0;
		*(int*)((nint)vector + 16) = 0;
		*(int*)((nint)vector + 20) = 0;
		if (_Capacity == 0u)
		{
			return false;
		}
		// Elements are 4 bytes, so 1073741823 is the largest count whose byte size fits in 32
		// bits; larger requests go to ThrowIntVectorTooLong before any allocation.
		if (1073741823u < _Capacity)
		{
			ThrowIntVectorTooLong();
		}
		// The allocator sits at offset 8. Begin and end both take the new block, so the vector
		// starts with size 0, and capacity-end is begin + 4 * _Capacity; for example, 3 elements
		// on a block at 1000 give a capacity-end of 1012.
		int* buffer = AllocateIntBuffer((std.IntAllocator*)((nint)vector + 8), _Capacity);
		*(int*)((nint)vector + 12) = (int)buffer;
		*(int*)((nint)vector + 16) = (int)buffer;
		*(int*)((nint)vector + 20) = (int)((int)_Capacity * 4 + (nint)buffer);
		return true;
	}

	/// <summary>
	/// Releases the block whose address is the first word of holder; the word itself is not cleared
	/// afterwards.
	/// </summary>
	internal static unsafe void FreeBuffer(std.ace* holder)
	{
		delete((void*)(*(int*)holder));
	}

	/// <summary>
	/// Releases _Ptr with delete; neither the allocator nor count is read, so the block is freed
	/// the same way whatever its size.
	/// </summary>
	internal static unsafe void FreeRawBlock(std.IntAllocator* allocator, int* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Frees an int vector's block and resets begin, end and capacity-end to zero. Ints need no
	/// per-element cleanup, so only the block is released, and a vector that never allocated (begin
	/// 0) just has its words zeroed again.
	/// </summary>
	internal static unsafe void ReleaseBuffer(std.IntVector* vector)
	{
		uint buffer = (uint)(*(int*)((nint)vector + 12));
		if (buffer != 0u)
		{
			delete(buffer);
		}
		*(int*)((nint)vector + 12) = 0;
		*(int*)((nint)vector + 16) = 0;
		*(int*)((nint)vector + 20) = 0;
	}

	/// <summary>
	/// Treats the first word of the wrapper as a module handle and passes it to FreeLibrary only
	/// when it is non-zero; the word is left as it was.
	/// </summary>
	internal static unsafe void FreeImageList(SHGetImageListWrapper* wrapper)
	{
		uint module = (uint)(*(int*)wrapper);
		if (module != 0u)
		{
			FreeLibrary(module);
		}
	}

	/// <summary>
	/// Reports whether the word at offset 4 of the wrapper is non-zero; no other field is read.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool HasImageList(SHGetImageListWrapper* wrapper)
	{
		int result;
		if (*(int*)((nint)wrapper + 4) == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return ((byte)result) != 0;
	}

	/// <summary>
	/// Copies the bytes in [_First, _Last) so that they end just before _Dest, and returns the new
	/// start. memmove_s tolerates overlap, so a range can shift right within one buffer. For
	/// example, 10 bytes with _Dest at 100 land at 90 to 99 and 90 is returned; an empty range
	/// copies nothing and returns _Dest.
	/// </summary>
	internal static unsafe byte* CopyBackward(byte* _First, byte* _Last, byte* _Dest)
	{
		int count = (int)((nint)_Last - (nint)_First);
		byte* destStart = (byte*)((nint)_Dest - count);
		if (count > 0)
		{
			memmove_s(destStart, (uint)count, _First, (uint)count);
		}
		return destStart;
	}

	/// <summary>
	/// Dereferences value here and forwards the byte, so the pointer must be valid.
	/// </summary>
	internal static unsafe void WriteByte(OutStream* os, byte* value)
	{
		StreamInsertNumber(os, *value);
	}

	internal static unsafe void WriteUInt32(OutStream* os, uint* value)
	{
		StreamInsertUnsigned(os, (uint)(*(int*)value));
	}

	/// <summary>
	/// Reading the 64 bits as long and casting back to ulong keeps the bit pattern, so values above
	/// long.MaxValue reach StreamInsertNumber unchanged.
	/// </summary>
	internal static unsafe void WriteUInt64(OutStream* os, ulong* value)
	{
		StreamInsertNumber(os, (ulong)(*(long*)value));
	}

	/// <summary>
	/// Each Unsupported member throws a Win32Exception built with the parameterless constructor,
	/// which takes its code and message from the calling thread's last Win32 error. None of them
	/// reads its arguments or returns.
	/// </summary>
	internal static unsafe uint GetAttributesUnsupported(IconExtractionFakes.DoNothing* self)
	{
		throw new System.ComponentModel.Win32Exception();
	}

	internal static unsafe uint GetPathUnsupported(IconExtractionFakes.DoNothing* self, NativeWideString* path)
	{
		throw new System.ComponentModel.Win32Exception();
	}

	internal static unsafe uint GetSizeUnsupported(IconExtractionFakes.DoNothing* self, AbsolutePath* path)
	{
		throw new System.ComponentModel.Win32Exception();
	}

	internal static unsafe uint GetTimeUnsupported(IconExtractionFakes.DoNothing* self, AbsolutePath* path)
	{
		throw new System.ComponentModel.Win32Exception();
	}

	/// <summary>
	/// Both shared-pointer variants throw before touching result, so the caller's result slot keeps
	/// its prior contents.
	/// </summary>
	internal static unsafe SharedPointer* OpenUnsupported(IconExtractionFakes.DoNothing* self, SharedPointer* result, AbsolutePath* path, uint flags)
	{
		throw new System.ComponentModel.Win32Exception();
	}

	internal static unsafe SharedPointer* ReadUnsupported(IconExtractionFakes.DoNothing* self, SharedPointer* result, uint offset, int length)
	{
		throw new System.ComponentModel.Win32Exception();
	}

	internal static unsafe uint DeleteUnsupported(IconExtractionFakes.DoNothing* self, ShellOS.OS os)
	{
		throw new System.ComponentModel.Win32Exception();
	}

	internal static unsafe uint RenameUnsupported(IconExtractionFakes.DoNothing* self, ShellOS.OS os)
	{
		throw new System.ComponentModel.Win32Exception();
	}

	/// <summary>
	/// All three directory getters return the same fixed value, 125, whatever object they are
	/// given.
	/// </summary>
	internal static unsafe uint GetGenericDirCode(IconExtractionFakes.GenericDirImpl* self)
	{
		return 125u;
	}

	internal static unsafe uint GetCountingDirCode(IconExtractionFakes.CountingDirImpl* self)
	{
		return 125u;
	}

	internal static unsafe uint GetLuckyDirCode(IconExtractionFakes.LuckyCountingDirImpl* self)
	{
		return 125u;
	}

	/// <summary>
	/// Returns 15 for any path; the path is not read.
	/// </summary>
	internal static unsafe uint GetFileShilCode(IconExtractionFakes.FileShilImpl* self, AbsolutePath* path)
	{
		return 15u;
	}

	/// <summary>
	/// The two overlay getters return different fixed values, 55 and 555, and neither reads the
	/// path.
	/// </summary>
	internal static unsafe uint GetOverlayCode(IconExtractionFakes.OverlayImpl* self, AbsolutePath* path)
	{
		return 55u;
	}

	internal static unsafe uint GetOverlayAltCode(IconExtractionFakes.OverlayImpl* self, AbsolutePath* path)
	{
		return 555u;
	}

	/// <summary>
	/// The share-link pair likewise returns two distinct constants, 44 and 45, independent of os.
	/// </summary>
	internal static unsafe uint GetShareLinkCode(IconExtractionFakes.ShareLinkOverlayImpl* self, ShellOS.OS os)
	{
		return 44u;
	}

	internal static unsafe uint GetShareLinkAltCode(IconExtractionFakes.ShareLinkOverlayImpl* self, ShellOS.OS os)
	{
		return 45u;
	}

	/// <summary>
	/// Chooses the store by deployment. A network-deployed application gets the application-scoped
	/// user store, which needs the application identity such a deployment supplies; any other run
	/// gets the store scoped to the user and the assembly.
	/// </summary>
	internal static System.IO.IsolatedStorage.IsolatedStorageFile GetIsolatedStore()
	{
		System.IO.IsolatedStorage.IsolatedStorageFile store;
		if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
		{
			store = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication();
		}
		else
		{
			store = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForAssembly();
		}
		return store;
	}

	/// <summary>
	/// Maps an nCmdShow value to a form state: 3 gives Maximized, 7 gives Minimized, and every
	/// other value, such as 0 or 1, gives Normal.
	/// </summary>
	internal static System.Windows.Forms.FormWindowState ToWindowState(int nCmdShow)
	{
		System.Windows.Forms.FormWindowState state;
		if (nCmdShow != 3)
		{
			if (nCmdShow == 7)
			{
				state = System.Windows.Forms.FormWindowState.Minimized;
			}
			else
			{
				state = System.Windows.Forms.FormWindowState.Normal;
			}
		}
		else
		{
			state = System.Windows.Forms.FormWindowState.Maximized;
		}
		return state;
	}

	/// <summary>
	/// Copies source's picture tree into target through AssignPicturesMap and returns target, so
	/// calls chain like an assignment operator.
	/// </summary>
	internal static unsafe ViewsPicturesManager* AssignPictures(ViewsPicturesManager* target, ViewsPicturesManager* source)
	{
		AssignPicturesMap((std.ViewsPicturesTree*)target, (std.ViewsPicturesTree*)source);
		return target;
	}

	/// <summary>
	/// The vector part is assigned first and the 32-bit word after it, at offset 24, is copied
	/// second. If AssignVector throws, that word keeps its old value.
	/// </summary>
	internal static unsafe PresentationParametersList* AssignPresentationParameters(PresentationParametersList* target, PresentationParametersList* source)
	{
		AssignVector((std.SharedPresentationParametersVector*)target, (std.SharedPresentationParametersVector*)source);
		*(int*)((nint)target + 24) = *(int*)((nint)source + 24);
		return target;
	}

	internal static unsafe void SetGeneralSettings(CustomSettings* custom, GeneralSettings* settings)
	{
		// Each setter writes its part of the settings and then calls SaveSettings(custom), so every change
		// goes through the same follow-up step; a new setter should keep this order.
		CopyGeneralSettings((GeneralSettings*)custom, settings);
		SaveSettings(custom);
	}

	/// <summary>
	/// The favorites list lives at offset 36 of the settings record.
	/// </summary>
	internal static unsafe void SetFavorites(CustomSettings* custom, Favorites* new_favorites)
	{
		AssignFavoriteList((FavoriteList*)((nint)custom + 36), (FavoriteList*)new_favorites);
		SaveSettings(custom);
	}

	/// <summary>
	/// The startup shortcut list at offset 60 is replaced as a whole path vector.
	/// </summary>
	internal static unsafe void SetStartup(CustomSettings* custom, Startup* new_startup)
	{
		AssignPathVector((ShortcutFileList*)((nint)custom + 60), (ShortcutFileList*)new_startup);
		SaveSettings(custom);
	}

	internal static unsafe void SetPictureIconInfo(CustomSettings* custom, PicturesToIconInfo* info)
	{
		AssignPicturesToIconInfo((std.PicturesToIconInfoTree*)((nint)custom + 164), (std.PicturesToIconInfoTree*)info);
		SaveSettings(custom);
	}

	/// <summary>
	/// The priority-groups section at offset 84 is copied in three parts: the group map at its
	/// start, then the two group vectors at offsets 32 and 56 within it. SaveSettings runs only
	/// after all three are assigned.
	/// </summary>
	internal static unsafe void SetPriorityGroups(CustomSettings* custom, PriorityGroups* groups)
	{
		PriorityGroups* targetGroups = (PriorityGroups*)((nint)custom + 84);
		AssignPriorityGroupMap((std.PriorityGroupsTree*)targetGroups, (std.PriorityGroupsTree*)groups);
		AssignGroupVector((std.PriorityGroupVector*)((nint)targetGroups + 32), (std.PriorityGroupVector*)((nint)groups + 32));
		AssignGroupVector((std.PriorityGroupVector*)((nint)targetGroups + 56), (std.PriorityGroupVector*)((nint)groups + 56));
		SaveSettings(custom);
	}

	/// <summary>
	/// Returns a pointer into the settings record at offset 232, not a copy; changes made through
	/// it do not trigger SaveSettings.
	/// </summary>
	internal static unsafe PresentationParametersList* GetPresentationParameters(CustomSettings* custom)
	{
		return (PresentationParametersList*)((nint)custom + 232);
	}

	/// <summary>
	/// Passes the new list and the default index to SetPresentationParametersList, which fills the
	/// section at offset 232.
	/// </summary>
	internal static unsafe void SetPresentationParameters(CustomSettings* custom, NativeViewList* new_parameters, uint default_parameters_index)
	{
		SetPresentationParametersList((PresentationParametersList*)((nint)custom + 232), new_parameters, default_parameters_index);
		SaveSettings(custom);
	}

	/// <summary>
	/// Returns a pointer into the record at offset 200, the same section SetBitmaps replaces; edits
	/// through it skip SaveSettings.
	/// </summary>
	internal static unsafe ViewsPicturesManager* GetPicturesManager(CustomSettings* custom)
	{
		return (ViewsPicturesManager*)((nint)custom + 200);
	}

	internal static unsafe void SetBitmaps(CustomSettings* custom, NativeViewIconList* new_bitmaps)
	{
		ReplaceViewPictures((ViewsPicturesManager*)((nint)custom + 200), new_bitmaps);
		SaveSettings(custom);
	}

	/// <summary>
	/// Loads the file into custom first, so the SaveSettings call that follows works on the newly
	/// loaded values.
	/// </summary>
	internal static unsafe void SetFile(CustomSettings* custom, AbsolutePath* file)
	{
		LoadSettingsFile(custom, file);
		SaveSettings(custom);
	}

	/// <summary>
	/// Offset 196 holds a pointer to the columns manager rather than the manager itself, so the
	/// word is dereferenced; a zero word yields null.
	/// </summary>
	internal static unsafe ColumnsManager* GetColumnsManager(CustomSettings* custom)
	{
		return (ColumnsManager*)(*(int*)((nint)custom + 196));
	}

	/// <summary>
	/// Copy-assigns a vector of 8-byte shared pointers from _Right into target, reusing the
	/// target's block when it is big enough. The address check skips self-assignment, which would
	/// otherwise release elements that are still to be read.
	/// </summary>
	internal static unsafe std.SharedPresentationParametersVector* AssignVector(std.SharedPresentationParametersVector* target, std.SharedPresentationParametersVector* _Right)
	{
		if (target != _Right)
		{
			int sourceEnd = *(int*)((nint)_Right + 16);
			int sourceBegin = *(int*)((nint)_Right + 12);
			int sourceCount = sourceEnd - sourceBegin >> 3;
			// An empty source clears the target through ClearSharedPointerVector.
			if (sourceCount == 0)
			{
				ClearSharedPointerVector(target);
			}
			else
			{
				int targetEnd = *(int*)((nint)target + 16);
				int targetBegin = *(int*)((nint)target + 12);
				int targetCount = targetEnd - targetBegin >> 3;
				// When the source fits within the target's current size, it is copied over the
				// front, surplus elements are destroyed one by one with ReleaseSharedView, and end is set to
				// begin + 8 * sourceCount.
				if ((uint)sourceCount <= (uint)targetCount)
				{
					// AssignSharedPointerRange returns the end of the overwritten prefix, and
					// everything from there to the old end is surplus. For example, with a target
					// of 5 and a source of 3, elements 3 and 4 are released and end becomes begin
					// + 24.
					boost.SharedPresentationParameters* copiedEnd = AssignSharedPointerRange(sourceBegin, sourceEnd, targetBegin);
					boost.SharedPresentationParameters* oldEnd = (boost.SharedPresentationParameters*)(*(int*)((nint)target + 16));
					boost.SharedPresentationParameters* element = copiedEnd;
					if (copiedEnd != oldEnd)
					{
						do
						{
							ReleaseSharedView(element);
							element = (boost.SharedPresentationParameters*)((nint)element + 8);
						} while (element != oldEnd);
					}
					*(int*)((nint)target + 16) = (*(int*)((nint)_Right + 16) - *(int*)((nint)_Right + 12) >> 3) * 8 + *(int*)((nint)target + 12);
				}
				else
				{
					int capacity;
					// A vector with no block has capacity 0, so it always takes the reallocation
					// path.
					if (targetBegin == 0)
					{
						capacity = 0;
					}
					else
					{
						capacity = *(int*)((nint)target + 20) - targetBegin >> 3;
					}
					// When the source fits within the capacity, the first targetCount elements are
					// assigned over existing ones and the rest are constructed past the old end by
					// CopyConstructSharedPointers.
					if ((uint)sourceCount <= (uint)capacity)
					{
						int rightBegin = *(int*)((nint)_Right + 12);
						// sourceMiddle splits the source at the target's current size. For
						// example, with a target of 2, a capacity of 6 and a source of 4, two
						// elements are assigned and two are constructed at the old end, and end
						// becomes the pointer CopyConstructSharedPointers returns.
						boost.SharedPresentationParameters* sourceMiddle = (boost.SharedPresentationParameters*)(targetCount * 8 + rightBegin);
						AssignSharedPointerRange(rightBegin, sourceMiddle, targetBegin);
						*(int*)((nint)target + 16) = CopyConstructSharedPointers(target, sourceMiddle, *(int*)((nint)_Right + 16), *(int*)((nint)target + 16));
					}
					else
					{
						// When the source exceeds capacity, every target element is released and
						// the old block freed before AllocatePictureBuffer zeroes the words and
						// allocates exactly the source count. If that allocation throws, target is
						// left empty instead of pointing at freed memory. For example, a target of
						// 2 with capacity 2 and a source of 5 gets a new block holding 5
						// copy-constructed elements.
						if (targetBegin != 0)
						{
							boost.SharedPresentationParameters* destroyEnd = (boost.SharedPresentationParameters*)targetEnd;
							boost.SharedPresentationParameters* current = (boost.SharedPresentationParameters*)targetBegin;
							if (current != destroyEnd)
							{
								do
								{
									ReleaseSharedView(current);
									current = (boost.SharedPresentationParameters*)((nint)current + 8);
								} while (current != destroyEnd);
							}
							delete(*(int*)((nint)target + 12));
						}
						uint newCount = (uint)(*(int*)((nint)_Right + 16) - *(int*)((nint)_Right + 12) >> 3);
						if (AllocatePictureBuffer(target, newCount))
						{
							*(int*)((nint)target + 16) = CopyConstructSharedPointers(target, *(int*)((nint)_Right + 12), *(int*)((nint)_Right + 16), *(int*)((nint)target + 12));
						}
					}
				}
			}
		}
		return target;
	}

	/// <summary>
	/// Byte 0 of the optional flags whether a value is constructed at offset 4. The payload is
	/// destroyed only when the flag is set, and the flag is cleared afterwards, so a second reset
	/// does nothing; the three Reset methods that follow share this pattern.
	/// </summary>
	internal static unsafe void ResetGeneralSettings(boost.OptionalGeneralSettings* optional)
	{
		if (*(byte*)optional != 0)
		{
			DestroyGeneralSettings((GeneralSettings*)((nint)optional + 4));
			*(sbyte*)optional = 0;
		}
	}

	internal static unsafe void ResetPriorityGroups(boost.OptionalPriorityGroups* optional)
	{
		if (*(byte*)optional != 0)
		{
			DestroyPriorityGroups((PriorityGroups*)((nint)optional + 4));
			*(sbyte*)optional = 0;
		}
	}

	internal static unsafe void ResetPicturesToIconInfo(boost.OptionalPicturesToIconInfo* optional)
	{
		if (*(byte*)optional != 0)
		{
			DestroyPicturesToIconInfo((PicturesToIconInfo*)((nint)optional + 4));
			*(sbyte*)optional = 0;
		}
	}

	internal static unsafe void ResetPicturesManager(boost.OptionalViewsPicturesManager* optional)
	{
		if (*(byte*)optional != 0)
		{
			DestroyPicturesManager((ViewsPicturesManager*)((nint)optional + 4));
			*(sbyte*)optional = 0;
		}
	}

	internal static unsafe void FreeBlock(std.ala* holder)
	{
		delete((void*)(*(int*)holder));
	}

	/// <summary>
	/// Builds a checked iterator at the first group, with the container word taken from the
	/// vector's first word and the position set to begin. The container word is zeroed before the
	/// check, and a begin beyond end is reported through _invalid_parameter_noinfo before the
	/// iterator is filled.
	/// </summary>
	internal static unsafe std.PriorityGroupIterator* GetFirstRange(std.PriorityGroupVector* vector, std.PriorityGroupIterator* range)
	{
		PriorityGroups.Group* first = (PriorityGroups.Group*)(*(int*)((nint)vector + 12));
		*(int*)range = 0;
		if (!((uint)first <= (uint)(*(int*)((nint)vector + 16))))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)range = *(int*)vector;
		*(int*)((nint)range + 4) = (int)first;
		return range;
	}

	/// <summary>
	/// Same check from the other side; the position is end, one past the last group, not the last
	/// group itself.
	/// </summary>
	internal static unsafe std.PriorityGroupIterator* GetLastRange(std.PriorityGroupVector* vector, std.PriorityGroupIterator* range)
	{
		PriorityGroups.Group* last = (PriorityGroups.Group*)(*(int*)((nint)vector + 16));
		*(int*)range = 0;
		if (!((uint)(*(int*)((nint)vector + 12)) <= (uint)last))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)range = *(int*)vector;
		*(int*)((nint)range + 4) = (int)last;
		return range;
	}

	/// <summary>
	/// The 8-byte counterpart of AllocateBuffer: 536870911 is the largest count whose byte size, 8
	/// × count, still fits in 32 bits.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool AllocatePictureBuffer(std.SharedPresentationParametersVector* vector, uint _Capacity)
	{
		*(int*)((nint)vector + 12) = 0;
		*(int*)((nint)vector + 16) = 0;
		*(int*)((nint)vector + 20) = 0;
		if (_Capacity == 0u)
		{
			return false;
		}
		if (536870911u < _Capacity)
		{
			ThrowSharedPointerVectorTooLong();
		}
		// For example, a capacity of 4 on a block at 2000 gives begin = end = 2000 and a
		// capacity-end of 2032.
		boost.SharedPresentationParameters* buffer = AllocateSharedPointers((std.SharedPresentationParametersAllocator*)((nint)vector + 8), _Capacity);
		*(int*)((nint)vector + 12) = (int)buffer;
		*(int*)((nint)vector + 16) = (int)buffer;
		*(int*)((nint)vector + 20) = (int)((int)_Capacity * 8 + (nint)buffer);
		return true;
	}

	/// <summary>
	/// Releases the block with delete; count and the allocator are not read.
	/// </summary>
	internal static unsafe void FreeSettingValues(std.SettingValueAllocator* allocator, SettingValue* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Each Has*Value check reads only the flag byte at the start of its optional, and non-zero
	/// means a value is present.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool HasAlbValue(boost.optional_detail.alb* optional)
	{
		return *(byte*)optional != 0;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool HasAlcValue(boost.optional_detail.alc* optional)
	{
		return *(byte*)optional != 0;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool HasAldValue(boost.optional_detail.ald* optional)
	{
		return *(byte*)optional != 0;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool HasAleValue(boost.optional_detail.ale* optional)
	{
		return *(byte*)optional != 0;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool HasAlfValue(boost.optional_detail.alf* optional)
	{
		return *(byte*)optional != 0;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool HasAlgValue(boost.optional_detail.alg* optional)
	{
		return *(byte*)optional != 0;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool HasPresentationParametersListValue(boost.optional_detail.OptionalPresentationParametersListBase* optional)
	{
		return *(byte*)optional != 0;
	}

	/// <summary>
	/// Wraps the native manager in a SerializableViewsPicturesManager and passes it, with title and
	/// file, to SavePicturesToIsolatedStore.
	/// </summary>
	internal static unsafe void SavePictures(ViewsPicturesManager* settings, NativeWideString* title, NativeWideString* file)
	{
		SavePicturesToIsolatedStore(new SerializableViewsPicturesManager(settings), title, file);
	}

	/// <summary>
	/// Copies val into the storage at offset 4 to make an engaged optional. The flag is cleared
	/// before the copy and set to 1 only after it succeeds, so a throwing copy leaves an empty
	/// optional. In that case the finally block runs the placement delete on the storage, and the
	/// exception continues to the caller.
	/// </summary>
	internal static unsafe boost.OptionalPicturesToIconInfo* ConstructOptionalIconInfo(boost.OptionalPicturesToIconInfo* optional, PicturesToIconInfo* val)
	{
		*(sbyte*)optional = 0;
		void* storage = (void*)((nint)optional + 4);
		PicturesToIconInfo* info = (PicturesToIconInfo*)storage;
		bool constructed = false;
		try
		{
			if (storage != null)
			{
				CopyConstructPicturesToIconInfo((std.PicturesToIconInfoTree*)storage, (std.PicturesToIconInfoTree*)val);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(info, storage);
			}
		}
		*(sbyte*)optional = 1;
		return optional;
	}

	/// <summary>
	/// Follows the same order for a pictures manager, so the flag never reads 1 while the tree at
	/// offset 4 is only partly built.
	/// </summary>
	internal static unsafe boost.OptionalViewsPicturesManager* ConstructOptionalPictures(boost.OptionalViewsPicturesManager* optional, ViewsPicturesManager* val)
	{
		*(sbyte*)optional = 0;
		void* storage = (void*)((nint)optional + 4);
		ViewsPicturesManager* pictures = (ViewsPicturesManager*)storage;
		bool constructed = false;
		try
		{
			if (storage != null)
			{
				CopyConstructPictures((std.ViewsPicturesTree*)storage, (std.ViewsPicturesTree*)val);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(pictures, storage);
			}
		}
		*(sbyte*)optional = 1;
		return optional;
	}

	/// <summary>
	/// Allocates a normal GCHandle to the stream and stores its value in the holder's first word.
	/// The handle keeps the stream reachable until GCHandle.Free is called on it.
	/// </summary>
	internal static unsafe IsolatedStreamHandle* StoreStreamHandle(IsolatedStreamHandle* holder, System.IO.IsolatedStorage.IsolatedStorageFileStream t)
	{
		System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc(t);
		*(int*)holder = (int)handle.ToPointer();
		return holder;
	}

	/// <summary>
	/// Retargets the existing handle rather than allocating a new one. A different, non-null old
	/// stream is closed first; passing the same stream closes nothing; passing null closes the old
	/// stream and leaves the handle empty. The holder word must already hold a handle from
	/// StoreStreamHandle.
	/// </summary>
	internal static unsafe void SetStreamHandle(IsolatedStreamHandle* holder, System.IO.IsolatedStorage.IsolatedStorageFileStream t)
	{
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)holder);
		if (t != handle.Target)
		{
			if (handle.Target != null)
			{
				((System.IO.Stream)handle.Target).Close();
			}
		}
		handle.Target = t;
	}

	/// <summary>
	/// Returns the stream the handle currently targets, which is null after it has been retargeted
	/// to null.
	/// </summary>
	internal static unsafe System.IO.IsolatedStorage.IsolatedStorageFileStream GetStreamHandle(IsolatedStreamHandle* holder)
	{
		nint pointer = new System.IntPtr(*(int*)holder);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
		return (System.IO.IsolatedStorage.IsolatedStorageFileStream)handle.Target;
	}

	/// <summary>
	/// Frees the GCHandle and zeroes the slot word, so the handle no longer keeps the stream alive;
	/// the stream itself is not closed here.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeStreamHandle(StreamHandleSlot* holder)
	{
		nint pointer = new System.IntPtr(*(int*)holder);
		System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
		handle.Free();
		*(int*)holder = 0;
	}

	/// <summary>
	/// Reinterprets the same address as the list type; no data is converted.
	/// </summary>
	internal static unsafe FavoriteList* AsSettingsBase(Favorites* favorites)
	{
		return (FavoriteList*)favorites;
	}

	/// <summary>
	/// Parses value into *target only when actualKey equals targetKey. Any parse error, such as
	/// "abc", an empty string or "-1" (an overflow for uint), is caught and leaves *target
	/// unchanged, while "42" stores 42.
	/// </summary>
	internal static unsafe void ParseUIntSetting(uint* target, NativeWideString* targetKey, NativeWideString* actualKey, NativeWideString* value)
	{
		if (AreWideStringsEqual(actualKey, targetKey))
		{
			try
			{
				*(int*)target = (int)uint.Parse(wstring_to_cli(value));
			}
			catch (System.Exception)
			{
			}
		}
	}

	/// <summary>
	/// Fills every 56-byte SettingValue in [_First, _Last) with _Val's two strings, at offsets 0
	/// and 28, each copied by CopyAssignWideString. An empty range copies nothing.
	/// </summary>
	internal static unsafe void UninitCopySettingValues(SettingValue* _First, SettingValue* _Last, SettingValue* _Val)
	{
		SettingValue* current = _First;
		if (_First != _Last)
		{
			SettingValue* valueField = (SettingValue*)((nint)_Val + 28);
			do
			{
				CopyAssignWideString((NativeWideString*)current, (NativeWideString*)_Val);
				CopyAssignWideString((NativeWideString*)((nint)current + 28), (NativeWideString*)valueField);
				current = (SettingValue*)((nint)current + 56);
			} while (current != _Last);
		}
	}

	/// <summary>
	/// Copies 56-byte SettingValues so that they end at _Dest, walking back from the last element,
	/// and returns the start of the destination. offset is the fixed distance _Dest − _Last, so
	/// source + offset is each element's target, and the backward order stays correct for
	/// overlapping ranges shifted right. For example, 3 elements with _Dest = _Last + 56 return
	/// _First + 56.
	/// </summary>
	internal static unsafe SettingValue* MoveBackwardSettingValues(SettingValue* _First, SettingValue* _Last, SettingValue* _Dest, std.random_access_iterator_tag iteratorCategory, std._Nonscalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeCategory)
	{
		SettingValue* source;
		SettingValue* valueField;
		SettingValue* offset;
		SettingValue* destFirst = (SettingValue*)((nint)_Dest - ((nint)_Last - (nint)_First) / 56 * 56);
		source = _Last;
		if (_First != _Last)
		{
			offset = (SettingValue*)((nint)_Dest - (nint)_Last);
			do
			{
				source = (SettingValue*)((nint)source - 56);
				CopyAssignWideString((NativeWideString*)((nint)offset + (nint)source), (NativeWideString*)source);
				valueField = (SettingValue*)((nint)source + 28);
				CopyAssignWideString((NativeWideString*)((nint)offset + (nint)valueField), (NativeWideString*)valueField);
			} while (source != _First);
		}
		return destFirst;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool HasAlrValue(boost.optional_detail.alr* optional)
	{
		return *(byte*)optional != 0;
	}

	/// <summary>
	/// Two entries match only when their strings are equal and the ints at offset 28 are equal; a
	/// difference in either gives false.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ArePictureIconInfoEqual(PictureIconInfo* lhs, PictureIconInfo* rhs)
	{
		int result;
		if (AreWideStringsEqual((NativeWideString*)lhs, (NativeWideString*)rhs) && *(int*)((nint)lhs + 28) == *(int*)((nint)rhs + 28))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return ((byte)result) != 0;
	}

	/// <summary>
	/// Node keys start 12 bytes into the tree node, and the two other tree key getters further down
	/// use the same offset.
	/// </summary>
	internal static unsafe NativeWideString* GetNodeKey(std.PicturesToIconInfoTreeNodes._Node* _Pnode)
	{
		return (NativeWideString*)((nint)_Pnode + 12);
	}

	/// <summary>
	/// The comparer object is not read; the order comes entirely from WideStringOrdinalLess.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool CompareKeys(std.WideStringLess* comparer, NativeWideString* _Left, NativeWideString* _Right)
	{
		return WideStringOrdinalLess(_Left, _Right);
	}

	internal static unsafe NativeWideString* AsStringPointer(std.PicturesToIconInfoTreeValue* _Val)
	{
		return (NativeWideString*)_Val;
	}

	/// <summary>
	/// Advances the iterator in place and returns the same pointer, like a prefix increment.
	/// </summary>
	internal static unsafe std.PicturesToIconInfoTree.const_iterator* AdvanceConstIterator2(std.PicturesToIconInfoTree.const_iterator* iterator)
	{
		IncrementIconInfoIterator(iterator);
		return iterator;
	}

	/// <summary>
	/// Backward copy of 32-byte entries, in which the string is copy-assigned and the int at offset
	/// 28 is copied directly. The &gt;&gt; 5 divides the byte length by 32, so 2 entries (64 bytes)
	/// give _Dest − 64.
	/// </summary>
	internal static unsafe PictureIconInfo* MoveBackwardPictureIconInfo(PictureIconInfo* _First, PictureIconInfo* _Last, PictureIconInfo* _Dest)
	{
		PictureIconInfo* source;
		PictureIconInfo* offset;
		PictureIconInfo* destFirst = (PictureIconInfo*)((nint)_Dest - ((nint)_Last - (nint)_First >> 5) * 32);
		source = _Last;
		if (_First != _Last)
		{
			offset = (PictureIconInfo*)((nint)_Dest - (nint)_Last);
			do
			{
				source = (PictureIconInfo*)((nint)source - 32);
				CopyAssignWideString((NativeWideString*)((nint)offset + (nint)source), (NativeWideString*)source);
				*(int*)((nint)offset + ((nint)source + 28)) = *(int*)((nint)source + 28);
			} while (source != _First);
		}
		return destFirst;
	}

	/// <summary>
	/// Masking the byte length with −8 drops the low three bits, so the vector counts as empty when
	/// it spans fewer than 8 bytes, that is, no whole element; begin and end both zero also gives
	/// true.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsEmptyVector(std.SharedPresentationParametersVector* vector)
	{
		return (byte)((*(int*)((nint)vector + 16) - *(int*)((nint)vector + 12) & -8) == 0 ? 1 : 0) != 0;
	}

	/// <summary>
	/// Reads the owned pointer at offset 12 of the counted holder. When it is non-null,
	/// DestroyViewParameters runs before delete releases the memory; a null pointer does nothing.
	/// </summary>
	internal static unsafe void DestroyPresentationParameters(boost.detail.PresentationParametersHolder* counted)
	{
		PresentationParameters* parameters = (PresentationParameters*)(*(int*)((nint)counted + 12));
		if (parameters != null)
		{
			DestroyViewParameters(parameters);
			delete(parameters);
		}
	}

	/// <summary>
	/// Returns null whatever type is asked for.
	/// </summary>
	internal static unsafe void* GetNullPointer(boost.detail.PresentationParametersHolder* counted, type_info* type)
	{
		return null;
	}

	internal static unsafe void DestroyPresentationParametersPtr(PresentationParameters* parameters)
	{
		if (parameters != null)
		{
			DestroyViewParameters(parameters);
			delete(parameters);
		}
	}

	internal static unsafe NativeWideString* GetNodeValue(std.PriorityGroupsTreeNodes._Node* _Pnode)
	{
		return (NativeWideString*)((nint)_Pnode + 12);
	}

	internal static unsafe NativeWideString* AsKeyPointer(std.PriorityGroupsTreeValue* _Val)
	{
		return (NativeWideString*)_Val;
	}

	internal static unsafe std.PriorityGroupsTree.const_iterator* AdvanceListConstIterator(std.PriorityGroupsTree.const_iterator* iterator)
	{
		IncrementPriorityMapIterator(iterator);
		return iterator;
	}

	/// <summary>
	/// Fills each 52-byte group in the range with _Val's name string (offset 0) and extensions
	/// vector (offset 28), assigning both.
	/// </summary>
	internal static unsafe void UninitCopyPriorityGroups(PriorityGroups.Group* _First, PriorityGroups.Group* _Last, PriorityGroups.Group* _Val)
	{
		PriorityGroups.Group* current = _First;
		if (_First != _Last)
		{
			PriorityGroups.Group* extensionsField = (PriorityGroups.Group*)((nint)_Val + 28);
			do
			{
				CopyAssignWideString((NativeWideString*)current, (NativeWideString*)_Val);
				AssignVector((VectorBase*)((nint)current + 28), (VectorBase*)extensionsField);
				current = (PriorityGroups.Group*)((nint)current + 52);
			} while (current != _Last);
		}
	}

	/// <summary>
	/// Backward copy of 52-byte groups using the same offset arithmetic as
	/// MoveBackwardSettingValues, with the vector at offset 28 going through AssignVector.
	/// </summary>
	internal static unsafe PriorityGroups.Group* MoveBackwardPriorityGroups(PriorityGroups.Group* _First, PriorityGroups.Group* _Last, PriorityGroups.Group* _Dest, std.random_access_iterator_tag iteratorCategory, std._Nonscalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeCategory)
	{
		PriorityGroups.Group* source;
		PriorityGroups.Group* extensionsField;
		PriorityGroups.Group* offset;
		PriorityGroups.Group* destFirst = (PriorityGroups.Group*)((nint)_Dest - ((nint)_Last - (nint)_First) / 52 * 52);
		source = _Last;
		if (_First != _Last)
		{
			offset = (PriorityGroups.Group*)((nint)_Dest - (nint)_Last);
			do
			{
				source = (PriorityGroups.Group*)((nint)source - 52);
				CopyAssignWideString((NativeWideString*)((nint)offset + (nint)source), (NativeWideString*)source);
				extensionsField = (PriorityGroups.Group*)((nint)source + 28);
				AssignVector((VectorBase*)((nint)offset + (nint)extensionsField), (VectorBase*)extensionsField);
			} while (source != _First);
		}
		return destFirst;
	}

	/// <summary>
	/// Appends absolute_path through AppendStartupPath; unlike SetStartup, it does not call
	/// SaveSettings.
	/// </summary>
	internal static unsafe void SetStartupPath(Startup* startup, AbsolutePath* absolute_path)
	{
		AppendStartupPath((ShortcutFileList*)startup, absolute_path);
	}

	internal static unsafe void FreeHeapBlock(std.amh* holder)
	{
		delete((void*)(*(int*)holder));
	}

	/// <summary>
	/// Moves (_Last − _First) / 4 pointers to _Dest with memmove_s and returns the end of the
	/// destination; for example, 3 pointers give _Dest + 12. An empty range copies nothing and
	/// returns _Dest.
	/// </summary>
	internal static unsafe AbsolutePath** MoveAbsolutePaths(AbsolutePath** _First, AbsolutePath** _Last, AbsolutePath** _Dest, std.AbsolutePathPointerAllocator* _Al)
	{
		int byteCount;
		uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
		byteCount = (int)count * 4;
		nint destEnd = byteCount + (nint)_Dest;
		if (count > 0u)
		{
			memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
		}
		return (AbsolutePath**)destEnd;
	}

	/// <summary>
	/// The position is the deque's word at offset 24, checked against that word plus the word at
	/// offset 28. The iterator's container word is zeroed until the check has passed.
	/// </summary>
	internal static unsafe std.AbsolutePathDequeConstIterator* GetSubrange(std.AbsolutePathDeque* container, std.AbsolutePathDequeConstIterator* iterator)
	{
		uint position;
		uint offset = (uint)(*(int*)((nint)container + 24));
		position = offset;
		*(int*)iterator = 0;
		if (position > (uint)(*(int*)((nint)container + 28) + offset))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)container;
		*(int*)((nint)iterator + 4) = (int)position;
		return iterator;
	}

	/// <summary>
	/// The non-const overload builds the same iterator in the same way.
	/// </summary>
	internal static unsafe std.AbsolutePathDequeIterator* GetSubrange(std.AbsolutePathDeque* container, std.AbsolutePathDequeIterator* iterator)
	{
		uint position;
		uint offset = (uint)(*(int*)((nint)container + 24));
		position = offset;
		*(int*)iterator = 0;
		if (position > (uint)(*(int*)((nint)container + 28) + offset))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)container;
		*(int*)((nint)iterator + 4) = (int)position;
		return iterator;
	}

	/// <summary>
	/// Sets the position to the word at offset 24 plus the word at offset 28; for example, 5 and 3
	/// give 8.
	/// </summary>
	internal static unsafe std.AbsolutePathDequeIterator* GetTailSubrange(std.AbsolutePathDeque* container, std.AbsolutePathDequeIterator* iterator)
	{
		uint position;
		uint offset = (uint)(*(int*)((nint)container + 24));
		position = (uint)(*(int*)((nint)container + 28)) + offset;
		*(int*)iterator = 0;
		if (offset > position)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)container;
		*(int*)((nint)iterator + 4) = (int)position;
		return iterator;
	}

	/// <summary>
	/// Passes a default input_iterator_tag, which selects the input-iterator overload of
	/// InsertPathDequeRange.
	/// </summary>
	internal static unsafe void InsertRange(std.AbsolutePathDeque* container, std.AbsolutePathDequeIterator _Where, std.AbsolutePathDequeIterator _First, std.AbsolutePathDequeIterator _Last)
	{
		std.input_iterator_tag category = default(std.input_iterator_tag);
		InsertPathDequeRange(container, _Where, _First, _Last, category);
	}

	/// <summary>
	/// Both iterators must name the same non-null container, or _invalid_parameter_noinfo is
	/// called. The result is true when the position words at offset 4 differ and false when they
	/// match.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool AreIteratorsEqual(std.AbsolutePathDequeIterator* iterator, std.AbsolutePathDequeIterator* _Right)
	{
		uint container = (uint)(*(int*)iterator);
		int hasContainer;
		if (container == 0u)
		{
			hasContainer = 0;
		}
		else
		{
			hasContainer = 1;
		}
		if ((byte)hasContainer == 0 || (byte)((int)container == *(int*)_Right ? 1 : 0) == 0)
		{
			_invalid_parameter_noinfo();
		}
		return (byte)((byte)(*(int*)((nint)iterator + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) == 0 ? 1 : 0) != 0;
	}

	/// <summary>
	/// Passes a forward_iterator_tag, which selects the forward-iterator overload of
	/// InsertPathsFromDeque.
	/// </summary>
	internal static unsafe void InsertRangeForward(ShortcutFileList* list, std.ShortcutFileListIterator _Where, std.AbsolutePathDequeConstIterator _First, std.AbsolutePathDequeConstIterator _Last)
	{
		std.forward_iterator_tag category = default(std.forward_iterator_tag);
		InsertPathsFromDeque(list, _Where, _First, _Last, category);
	}

	/// <summary>
	/// Reverses 56-byte paths in place by swapping from both ends inward. With 4 elements it swaps
	/// 0↔3 and 1↔2; with 3 it swaps 0↔2 and leaves the middle one in place. list is not read.
	/// </summary>
	internal static unsafe void ReverseAbsolutePaths(ShortcutFileList* list, AbsolutePath* _First, AbsolutePath* _Last)
	{
		if (_First != _Last)
		{
			do
			{
				_Last = (AbsolutePath*)((nint)_Last - 56);
				if (_First == _Last)
				{
					break;
				}
				SwapAbsolutePaths(_First, _Last);
				_First = (AbsolutePath*)((nint)_First + 56);
			} while (_First != _Last);
		}
	}

	/// <summary>
	/// Passes the list's allocator, at offset 8, to CopyPathsFromDeque and returns the end of the
	/// copied range.
	/// </summary>
	internal static unsafe AbsolutePath* UninitCopyPaths(ShortcutFileList* list, std.AbsolutePathDequeConstIterator _First, std.AbsolutePathDequeConstIterator _Last, AbsolutePath* _Ptr)
	{
		return CopyPathsFromDeque(_First, _Last, _Ptr, (std.ShortcutFileListAllocator*)((nint)list + 8));
	}

	/// <summary>
	/// Returns true when the position words at offset 4 differ; the container words are not
	/// compared.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsNotEqualIterator(std.amk* iterator, std.amk* _Right)
	{
		return (byte)((byte)(*(int*)((nint)iterator + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) == 0 ? 1 : 0) != 0;
	}

	/// <summary>
	/// Appends an element named setting, with name and value attributes, to main_node. SetNamedItem
	/// replaces any attribute of the same name, so each element carries exactly one of each.
	/// </summary>
	internal static void AppendSettingElement(System.Xml.XmlDocument xml, System.Xml.XmlNode main_node, string name, string value)
	{
		System.Xml.XmlNode settingNode = xml.CreateNode(System.Xml.XmlNodeType.Element, "setting", null);
		System.Xml.XmlNode valueAttribute;
		System.Xml.XmlNode nameAttribute = xml.CreateNode(System.Xml.XmlNodeType.Attribute, "name", null);
		nameAttribute.Value = name;
		settingNode.Attributes.SetNamedItem(nameAttribute);
		valueAttribute = xml.CreateNode(System.Xml.XmlNodeType.Attribute, "value", null);
		valueAttribute.Value = value;
		settingNode.Attributes.SetNamedItem(valueAttribute);
		main_node.AppendChild(settingNode);
	}

	/// <summary>
	/// Reads the bool as a byte, so any non-zero byte counts as true before it is forwarded.
	/// </summary>
	internal static unsafe void WriteBool(OutStream* os, bool* value)
	{
		StreamInsertNumber(os, *(byte*)value != 0);
	}

	/// <summary>
	/// Creates a group element with a name attribute converted from the native string, but does not
	/// attach it; the caller must append it and can add children with AppendExtensionNode.
	/// </summary>
	internal static unsafe System.Xml.XmlNode CreateGroupNode(System.Xml.XmlDocument xml, NativeWideString* name)
	{
		System.Xml.XmlNode nameAttribute;
		System.Xml.XmlNode groupNode = xml.CreateNode(System.Xml.XmlNodeType.Element, "group", null);
		nameAttribute = xml.CreateNode(System.Xml.XmlNodeType.Attribute, "name", null);
		nameAttribute.Value = wstring_to_cli(name);
		groupNode.Attributes.SetNamedItem(nameAttribute);
		return groupNode;
	}

	/// <summary>
	/// Adds an extension child whose text is the converted string; setting InnerText escapes any
	/// XML special characters.
	/// </summary>
	internal static unsafe void AppendExtensionNode(System.Xml.XmlDocument xml, System.Xml.XmlNode node, NativeWideString* extension)
	{
		System.Xml.XmlNode extensionNode = xml.CreateNode(System.Xml.XmlNodeType.Element, "extension", null);
		extensionNode.InnerText = wstring_to_cli(extension);
		node.AppendChild(extensionNode);
	}

	/// <summary>
	/// Fills target by copy-constructing the picture tree from pictures with CopyConstructPictures,
	/// as ConstructOptionalPictures does, and returns target.
	/// </summary>
	internal static unsafe ViewsPicturesManager* AssignPicturesFromViewsPicturesMap(ViewsPicturesManager* target, std.ViewsPicturesMap* pictures)
	{
		CopyConstructPictures((std.ViewsPicturesTree*)target, (std.ViewsPicturesTree*)pictures);
		return target;
	}

	internal static unsafe NativeWideString* GetViewsPicturesNodeKey(std.ViewsPicturesTreeNodes._Node* _Pnode)
	{
		return (NativeWideString*)((nint)_Pnode + 12);
	}

	internal static unsafe NativeWideString* AsViewsPicturesTreeValuePointer(std.ViewsPicturesTreeValue* _Val)
	{
		return (NativeWideString*)_Val;
	}

	internal static unsafe std.ViewsPicturesTree.const_iterator* AdvancePicturesConstIterator(std.ViewsPicturesTree.const_iterator* iterator)
	{
		IncrementPicturesIterator(iterator);
		return iterator;
	}

	/// <summary>
	/// Passes the exception as its std.exception base to RaiseSurfException.
	/// </summary>
	internal static unsafe void ThrowSurfException(SurfException* exception)
	{
		RaiseSurfException((std.exception*)exception);
	}

	/// <summary>
	/// Bounds-checked access over 8-byte elements. The count is (end − begin) &gt;&gt; 3, and _Pos
	/// must be below it, or _invalid_parameter_noinfo is called; position 2 yields begin + 16.
	/// </summary>
	internal static unsafe PointerElement* GetAtPosition(NativeColumnList* list, uint _Pos)
	{
		if (_Pos >= (uint)(*(int*)((nint)list + 16) - *(int*)((nint)list + 12) >> 3))
		{
			_invalid_parameter_noinfo();
		}
		return (PointerElement*)((int)(_Pos * 8u) + *(int*)((nint)list + 12));
	}

	/// <summary>
	/// Same bounds check and address arithmetic for the shared presentation-parameters vector.
	/// </summary>
	internal static unsafe boost.SharedPresentationParameters* GetSharedPresentationParametersAt(std.SharedPresentationParametersVector* vector, uint _Pos)
	{
		if (_Pos >= (uint)(*(int*)((nint)vector + 16) - *(int*)((nint)vector + 12) >> 3))
		{
			_invalid_parameter_noinfo();
		}
		return (boost.SharedPresentationParameters*)((int)(_Pos * 8u) + *(int*)((nint)vector + 12));
	}

	/// <summary>
	/// Forwards to the base optional's assignment and returns optional for chaining.
	/// </summary>
	internal static unsafe boost.OptionalPresentationParametersList* AssignOptionalPresentation(boost.OptionalPresentationParametersList* optional, PresentationParametersList* val)
	{
		AssignOptionalPresentationParameters((boost.optional_detail.OptionalPresentationParametersListBase*)optional, val);
		return optional;
	}

	/// <summary>
	/// The FileStream counterpart of StoreStreamHandle: the stored GCHandle keeps the stream
	/// reachable until it is freed.
	/// </summary>
	internal static unsafe FileStreamHandle* StoreFileStreamHandle(FileStreamHandle* holder, System.IO.FileStream t)
	{
		System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc(t);
		*(int*)holder = (int)handle.ToPointer();
		return holder;
	}
}
