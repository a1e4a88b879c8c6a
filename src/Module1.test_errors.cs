/*
 * Dispatches visits over a path variant, compares file names, server names and relative paths with
 * StrCmpLogicalW, times code with the C clock, collects test errors under a stack of prefixes, and
 * compares two files byte for byte through read-only memory mappings. It also runs a circular
 * doubly linked list of wide strings whose iterators are checked. The variant getters read the
 * internal index from the variant's first four bytes and pass the storage at offset 4 to index
 * switches. In those switches only logical indexes 0 and 1 reach a visit routine; every other
 * index goes to a routine that returns a fixed empty or null result. A list keeps its head
 * sentinel pointer at offset 20, its element count at offset 24, and allocators at offsets 8, 12
 * and 16, while each node holds its next link at 0, its previous link at 4 and its string at 8.
 * Iterators store their node at offset 4, and dereferencing or stepping rejects the sentinel
 * through _invalid_parameter_noinfo.
 */
using System;
using System.Runtime.InteropServices;

// -------------------------------------

internal partial class Module1
{
/// <summary>
/// Maps a logical alternative index to a handler. Indexes 0 and 1 go to the two server-name visit
/// routines. Indexes 2 through 19, and any other value including negatives, go to
/// CreateEmptyServerName or its by-index form, and both return ReturnNullServerName's result. For
/// example, logical_which 5, 19 and 42 all give that same result, and internal_which is passed on
/// unchanged in every case.
/// </summary>
internal static unsafe ServerName* VisitServerNameByIndex(int internal_which, int logical_which, boost.detail.variant.ServerVisitor* visitor, void* storage, boost.mpl.ObjectTag objectTag, boost.PathVariant.has_fallback_type_ no_backup_flag, boost.mpl.UnusedTagB* unusedTagB, boost.detail.variant.UnusedTagC* unusedTagC)
{
  ServerName* result;
  switch (logical_which)
  {
    case 0:
      // Slots 0 and 1 differ only in which visit routine gets the arguments; the trailing null and
      // 1 fill the same positions as the tag and flag parameters of CreateEmptyServerName.
      result = VisitServerNameFirst(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 1:
      result = VisitServerNameSecond(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 2:
      // Indexes 2 through 19 all repeat this same call, so a change to the empty result made
      // inside CreateEmptyServerName reaches every one of them at once.
      result = CreateEmptyServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 3:
      result = CreateEmptyServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 4:
      result = CreateEmptyServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 5:
      result = CreateEmptyServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 6:
      result = CreateEmptyServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 7:
      result = CreateEmptyServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 8:
      result = CreateEmptyServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 9:
      result = CreateEmptyServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 10:
      result = CreateEmptyServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 11:
      result = CreateEmptyServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 12:
      result = CreateEmptyServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 13:
      result = CreateEmptyServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 14:
      result = CreateEmptyServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 15:
      result = CreateEmptyServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 16:
      result = CreateEmptyServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 17:
      result = CreateEmptyServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 18:
      result = CreateEmptyServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 19:
      result = CreateEmptyServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    default:
      boost.mpl.EmptyTag logical_backup;
      // Indexes above 19 or below 0 land here and go to the by-index form, which ignores all its
      // extra arguments and returns the same ReturnNullServerName result as the numbered slots.
      result = CreateEmptyServerNameByIndex(internal_which, logical_which, visitor, storage, logical_backup, no_backup_flag, null, null);                                                                                     /* Default */
      break;
    }
  // Every branch of the switch assigns result, so the returned pointer is exactly what the chosen
  // handler produced.
  return result;
}
// --------------------------------------------------------------
internal static unsafe void ForwardUnusedVisitor(int which, boost.detail.variant.MutableVisitor* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* tag, boost.PathVariant.has_fallback_type_ fallback, int flag)
{
  // Takes the full visitor argument list but passes none of it on; its only action is the
  // DoNothing call.
  DoNothing();
}

// --------------------------------------------------------------
internal static unsafe void ForwardUnusedVisitorByIndex(int internalWhich, int logicalWhich, boost.detail.variant.MutableVisitor* visitor, void* storage, boost.mpl.EmptyTag emptyTag, boost.PathVariant.has_fallback_type_ fallback, boost.mpl.ReturnTag* returnTag, boost.detail.variant.VariantResultTag* resultTag)
{
  // Same as ForwardUnusedVisitor but for the by-index call shape with a logical index and tag
  // pointers; every argument is dropped.
  DoNothing();
}

// --------------------------------------------------------------
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool TryVisitAbsolutePath(int internal_which, boost.detail.variant.ConstVisitor* visitor, void* storage, AbsolutePath* typeTag, boost.mpl.ObjectTag objectTag)
{
  bool result;
  // A non-negative internal_which reads the storage through GetAbsolutePath. A negative one reads
  // it through GetGcStorage and CompareAbsolutePathWrapper, which converts it with
  // ReadAbsolutePath and then calls the same CompareAbsolutePathSlot, so both branches end in one
  // comparison rule.
  if ((internal_which >= 0))
  {
    result = CompareAbsolutePathSlot(visitor, GetAbsolutePath(storage), 1);
  }
  else
  {
    result = CompareAbsolutePathWrapper(visitor, GetGcStorage(storage), 1);
  }
  return result;
}

// --------------------------------------------------------------
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool TryVisitServerName(int internal_which, boost.detail.variant.ConstVisitor* visitor, void* storage, ServerName* typeTag, boost.mpl.ObjectTag objectTag)
{
  bool result;
  // Server names use the same split on the sign of internal_which: 0 or above goes through
  // GetServerName, and below 0 goes through GetServerNameStorage and the wrapper, which reads the
  // value with ReadServerName before the shared slot comparison.
  if ((internal_which >= 0))
  {
    result = CompareServerNameSlot(visitor, GetServerName(storage), 1);
  }
  else
  {
    result = CompareServerNameWrapper(visitor, GetServerNameStorage(storage), 1);
  }
  return result;
}

// --------------------------------------------------------------
internal static unsafe AbsolutePath* CreateEmptyAbsolutePath(int which, boost.detail.variant.PathVisitor* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* tag, boost.PathVariant.has_fallback_type_ fallback, int flag)
{
  // Ignores every argument. This method and the by-index form below both return
  // ReturnNullAbsolutePath's result, so unhandled slots cannot be told apart by their return
  // value.
  return ReturnNullAbsolutePath();
}

// --------------------------------------------------------------
internal static unsafe AbsolutePath* CreateEmptyAbsolutePathByIndex(int internalWhich, int logicalWhich, boost.detail.variant.PathVisitor* visitor, void* storage, boost.mpl.EmptyTag emptyTag, boost.PathVariant.has_fallback_type_ fallback, boost.mpl.ReturnTag* returnTag, boost.detail.variant.VariantResultTag* resultTag)
{
  return ReturnNullAbsolutePath();
}

// --------------------------------------------------------------
internal static unsafe ServerName* CreateEmptyServerName(int which, boost.detail.variant.ServerVisitor* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* tag, boost.PathVariant.has_fallback_type_ fallback, int flag)
{
  // Ignores every argument and returns ReturnNullServerName's result, the same value the by-index
  // form gives for out-of-range indexes.
  return ReturnNullServerName();
}

// --------------------------------------------------------------
internal static unsafe ServerName* CreateEmptyServerNameByIndex(int internalWhich, int logicalWhich, boost.detail.variant.ServerVisitor* visitor, void* storage, boost.mpl.EmptyTag emptyTag, boost.PathVariant.has_fallback_type_ fallback, boost.mpl.ReturnTag* returnTag, boost.detail.variant.VariantResultTag* resultTag)
{
  return ReturnNullServerName();
}

// --------------------------------------------------------------
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool CompareAbsolutePathSlot(boost.detail.variant.ConstVisitor* visitor, AbsolutePath* operand, int flag)
{
  // Reads the visitor as a bare int from its first four bytes, and that int, not the visitor
  // pointer, is what CompareAbsolutePath checks the operand against; the flag argument is never
  // read.
  return CompareAbsolutePath(*((int*) visitor), operand);
}

// --------------------------------------------------------------
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool CompareAbsolutePathWrapper(boost.detail.variant.ConstVisitor* visitor, boost.detail.variant.AbsolutePathStorage* operand, int flag)
{
  // Converts the wrapped storage with ReadAbsolutePath and reuses the slot comparison, so direct
  // and wrapped values are judged by one rule.
  return CompareAbsolutePathSlot(visitor, ReadAbsolutePath(operand), 1);
}

// --------------------------------------------------------------
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool CompareServerNameSlot(boost.detail.variant.ConstVisitor* visitor, ServerName* operand, int flag)
{
  // As for absolute paths, the visitor's first int is compared with the server-name operand
  // through CompareServerName, and flag is unused.
  return CompareServerName(*((int*) visitor), operand);
}

// --------------------------------------------------------------
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool CompareServerNameWrapper(boost.detail.variant.ConstVisitor* visitor, boost.detail.variant.ServerNameStorage* operand, int flag)
{
  // Unwraps with ReadServerName and delegates to CompareServerNameSlot, so a wrapped server name
  // compares exactly like a direct one.
  return CompareServerNameSlot(visitor, ReadServerName(operand), 1);
}

// --------------------------------------------------------------
internal static unsafe AbsolutePath* GetAbsolutePathFromVariant(boost.PathVariant* variant, boost.detail.variant.AbsolutePathGetter* visitor)
{
  // The variant's first int is passed as the internal index and ToOrdinal supplies the logical
  // index. The payload starts four bytes in, and GetStoragePointer turns that address into the
  // storage pointer handed to the index switch.
  return VisitAbsolutePathVariant(*((int*) variant), ToOrdinal(variant), visitor, GetStoragePointer((boost.VariantStorage*) ((nint) variant + 4)));
}

// --------------------------------------------------------------
internal static unsafe ServerName* GetServerNameFromVariant(boost.PathVariant* variant, boost.detail.variant.ServerNameGetter* visitor)
{
  // Uses the same layout as the absolute-path getter: index at offset 0, payload at offset 4,
  // logical index from ToOrdinal.
  return VisitServerNameVariant(*((int*) variant), ToOrdinal(variant), visitor, GetStoragePointer((boost.VariantStorage*) ((nint) variant + 4)));
}

// --------------------------------------------------------------
internal static unsafe AbsolutePath* VisitAbsolutePathByIndex(int internal_which, int logical_which, boost.detail.variant.AbsolutePathGetter* visitor, void* storage, boost.mpl.ObjectTag objectTag, boost.PathVariant.has_fallback_type_ no_backup_flag, boost.mpl.UnusedTagB* unusedTagB, boost.detail.variant.UnusedTagC* unusedTagC)
{
  AbsolutePath* result;
  // Mirrors the server-name switch for absolute paths. Logical 0 goes to VisitAbsolutePathFirst
  // and 1 to VisitAbsolutePathSecond, while 2 to 19 and the default go to
  // CreateDefaultAbsolutePath or its by-index form, both returning NullAbsolutePath's result. For
  // example, 0 yields the first visit routine's pointer and 3 yields the default.
  switch (logical_which)
  {
    case 0:
      result = VisitAbsolutePathFirst(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 1:
      result = VisitAbsolutePathSecond(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 2:
      // Every index from 2 through 19 repeats this call, so all of them return the same default
      // value.
      result = CreateDefaultAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 3:
      result = CreateDefaultAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 4:
      result = CreateDefaultAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 5:
      result = CreateDefaultAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 6:
      result = CreateDefaultAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 7:
      result = CreateDefaultAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 8:
      result = CreateDefaultAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 9:
      result = CreateDefaultAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 10:
      result = CreateDefaultAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 11:
      result = CreateDefaultAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 12:
      result = CreateDefaultAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 13:
      result = CreateDefaultAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 14:
      result = CreateDefaultAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 15:
      result = CreateDefaultAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 16:
      result = CreateDefaultAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 17:
      result = CreateDefaultAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 18:
      result = CreateDefaultAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 19:
      result = CreateDefaultAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    default:
      boost.mpl.EmptyTag logical_backup;
      // Out-of-range logical indexes, negative ones included, end here with the by-index default,
      // which ignores its arguments.
      result = CreateDefaultAbsolutePathByIndex(internal_which, logical_which, visitor, storage, logical_backup, no_backup_flag, null, null);                                                                                     /* Default */
      break;
    }
  return result;
}

// --------------------------------------------------------------
internal static unsafe ServerName* VisitServerNameByIndexWithFallback(int internal_which, int logical_which, boost.detail.variant.ServerNameGetter* visitor, void* storage, boost.mpl.ObjectTag objectTag, boost.PathVariant.has_fallback_type_ no_backup_flag, boost.mpl.UnusedTagB* unusedTagB, boost.detail.variant.UnusedTagC* unusedTagC)
{
  ServerName* result;
  // Server-name getter switch with the same shape: slots 0 and 1 use the fallback-aware visit
  // routines, and every other index returns NullServerName's result through
  // CreateDefaultServerName or its by-index form.
  switch (logical_which)
  {
    case 0:
      result = VisitServerNameFirstWithFallback(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 1:
      result = VisitServerNameSecondWithFallback(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 2:
      // Indexes 2 through 19 share this default call.
      result = CreateDefaultServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 3:
      result = CreateDefaultServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 4:
      result = CreateDefaultServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 5:
      result = CreateDefaultServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 6:
      result = CreateDefaultServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 7:
      result = CreateDefaultServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 8:
      result = CreateDefaultServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 9:
      result = CreateDefaultServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 10:
      result = CreateDefaultServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 11:
      result = CreateDefaultServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 12:
      result = CreateDefaultServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 13:
      result = CreateDefaultServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 14:
      result = CreateDefaultServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 15:
      result = CreateDefaultServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 16:
      result = CreateDefaultServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 17:
      result = CreateDefaultServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 18:
      result = CreateDefaultServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    case 19:
      result = CreateDefaultServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
      break;
    default:
      boost.mpl.EmptyTag logical_backup;
      // Any index outside 0 to 19 reaches the by-index default, which returns the same
      // NullServerName result.
      result = CreateDefaultServerNameByIndex(internal_which, logical_which, visitor, storage, logical_backup, no_backup_flag, null, null);                                                                                     /* Default */
      break;
    }
  return result;
}

// --------------------------------------------------------------
internal static unsafe AbsolutePath* CreateDefaultAbsolutePath(int which, boost.detail.variant.AbsolutePathGetter* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* tag, boost.PathVariant.has_fallback_type_ fallback, int flag)
{
  // Both default creators for absolute paths drop all arguments and return NullAbsolutePath's
  // result.
  return NullAbsolutePath();
}

// --------------------------------------------------------------
internal static unsafe AbsolutePath* CreateDefaultAbsolutePathByIndex(int internalWhich, int logicalWhich, boost.detail.variant.AbsolutePathGetter* visitor, void* storage, boost.mpl.EmptyTag emptyTag, boost.PathVariant.has_fallback_type_ fallback, boost.mpl.ReturnTag* returnTag, boost.detail.variant.VariantResultTag* resultTag)
{
  return NullAbsolutePath();
}

// --------------------------------------------------------------
internal static unsafe ServerName* CreateDefaultServerName(int which, boost.detail.variant.ServerNameGetter* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* tag, boost.PathVariant.has_fallback_type_ fallback, int flag)
{
  // Both default creators for server names drop all arguments and return NullServerName's result.
  return NullServerName();
}

// --------------------------------------------------------------
internal static unsafe ServerName* CreateDefaultServerNameByIndex(int internalWhich, int logicalWhich, boost.detail.variant.ServerNameGetter* visitor, void* storage, boost.mpl.EmptyTag emptyTag, boost.PathVariant.has_fallback_type_ fallback, boost.mpl.ReturnTag* returnTag, boost.detail.variant.VariantResultTag* resultTag)
{
  return NullServerName();
}

// --------------------------------------------------------------
internal static unsafe RelativePath* AssignRelativePathName(RelativePath* path, FileName* name)
{
  // Treats the relative path as its file list and hands it to AssignFileList with a count of 1 and
  // the given name. The same path pointer is returned so calls can be chained.
  AssignFileList(((std.FileList*) path), 1, name);
  return path;
}

// --------------------------------------------------------------
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool RelativePathEquals(RelativePath* path, RelativePath* rhs)
{
  // Equality, inequality and less-than on relative paths all forward to the file-list operations,
  // so two paths compare as their file lists do.
  return FileListEquals(((std.FileList*) path), ((std.FileList*) rhs));
}

// --------------------------------------------------------------
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool RelativePathNotEquals(RelativePath* path, RelativePath* rhs)
{
  // Forwards to FileListNotEquals, which is the negation of FileListEquals, so this is always the
  // opposite of RelativePathEquals for the same pair.
  return FileListNotEquals(((std.FileList*) path), ((std.FileList*) rhs));
}

// --------------------------------------------------------------
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool RelativePathLess(RelativePath* path, RelativePath* rhs)
{
  // Ordering of relative paths is the ordering of their file lists as decided by FileListLess.
  return FileListLess(((std.FileList*) path), ((std.FileList*) rhs));
}

// --------------------------------------------------------------
internal static unsafe FileName* ToFileName(std.ArrayIterator* iterator)
{
  // Returns the FileName the array iterator refers to, via DereferenceArrayIterator.
  return DereferenceArrayIterator(iterator);
}

// --------------------------------------------------------------
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool FileListNotEquals(std.FileList* _Left, std.FileList* _Right)
{
  // Defined as the exact negation of FileListEquals, so the two never agree for the same pair.
  return !FileListEquals(_Left, _Right);
}

// --------------------------------------------------------------
internal static unsafe std.random_access_iterator_tag* ReturnIteratorTag(std.random_access_iterator_tag* tag, std.ArrayIterator* iterator)
{
  // Iterator-category helpers like this one return the tag pointer they are given and ignore their
  // iterator arguments.
  return tag;
}

// --------------------------------------------------------------
internal static unsafe std.random_access_iterator_tag* ReturnIteratorTagPair(std.random_access_iterator_tag* tag, std.ArrayIterator* first, std.ArrayIterator* last)
{
  return tag;
}

// --------------------------------------------------------------
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool CompareFileNameRanges(FileName* _First1, FileName* _Last1, FileName* _First2, FileName* _Last2)
{
  // Compares two ranges of FileName records lexicographically, stepping each pointer by the
  // 28-byte record size, and the first position where one name sorts before the other decides the
  // result. For example, ["a","b"] against ["a","c"] returns true at the second step. ["a"]
  // against ["a","b"] runs out of the first range and returns true from the final check.
  while (((_First1 != _Last1) && (_First2 != _Last2)))
  {
    // Both directions are tested because FileNameLess is strict. When neither holds, the names are
    // equal under StrCmpLogicalW and the loop moves on.
    if ((FileNameLess(_First1, _First2)))
    {
      return true;
    }
    if ((FileNameLess(_First2, _First1)))
    {
      return false;
    }
    _First1 = (FileName*) ((nint) _First1 + 28);
    _First2 = (FileName*) ((nint) _First2 + 28);
  }
  // After an equal shared prefix, the first range is less only if it ended while the second still
  // has names. Equal lengths, or a longer first range, give false.
  return ((_First1 == _Last1) && (_First2 != _Last2));
}

// --------------------------------------------------------------
internal static unsafe std.random_access_iterator_tag* ReturnIteratorTagWithChars(std.random_access_iterator_tag* tag, std.IterCursor* cursor, char** chars)
{
  // Returns the tag unchanged; the cursor and character pointer are not read.
  return tag;
}

// --------------------------------------------------------------
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool FileNameRangesEqual(FileName* _First1, FileName* _Last1, FileName* _First2, std.forward_iterator_tag iteratorTag, std._Range_checked_iterator_tag checkedTag)
{
  // Walks only the first range and steps the second in lockstep, so the second range must hold at
  // least as many names as the first. The first mismatch returns false, and an empty first range
  // returns true without reading the second.
  while ((_First1 != _Last1))
  {
    if (!(FileNameEquals(_First1, _First2)))
    {
      return false;
    }
    _First1 = (FileName*) ((nint) _First1 + 28);
    _First2 = (FileName*) ((nint) _First2 + 28);
  }
  return true;
}

// --------------------------------------------------------------
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool FileNameEquals(FileName* name, FileName* rhs)
{
  // Two names are equal when StrCmpLogicalW returns 0. That function ignores letter case and
  // treats runs of digits as numbers, so "File2" and "file2" are equal.
  return (StrCmpLogicalW(GetWideChars(((std.NativeWideString*) name)), GetWideChars(((std.NativeWideString*) rhs))) == 0);
}

// --------------------------------------------------------------
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool FileNameNotEquals(FileName* name, FileName* rhs)
{
  // Inequality uses the same natural comparison, so it is true exactly when FileNameEquals is
  // false.
  return (StrCmpLogicalW(GetWideChars(((std.NativeWideString*) name)), GetWideChars(((std.NativeWideString*) rhs))) != 0);
}

// --------------------------------------------------------------
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool FileNameLess(FileName* name, FileName* rhs)
{
  // Less is tested against exactly -1, StrCmpLogicalW's result when the left string sorts first.
  // For example, "file2" against "file10" gives -1 because 2 is less than 10 as a number, so this
  // returns true.
  return (StrCmpLogicalW(GetWideChars(((std.NativeWideString*) name)), GetWideChars(((std.NativeWideString*) rhs))) == -1);
}

// --------------------------------------------------------------
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool ServerNameEquals(ServerName* name, ServerName* other)
{
  // Server names use the same natural, case-insensitive comparison, so names differing only in
  // letter case are equal.
  return (StrCmpLogicalW(GetWideChars(((std.NativeWideString*) name)), GetWideChars(((std.NativeWideString*) other))) == 0);
}

// --------------------------------------------------------------
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool ServerNameNotEquals(ServerName* name, ServerName* other)
{
  // Negation of the server-name equality test under the same StrCmpLogicalW rule.
  return (StrCmpLogicalW(GetWideChars(((std.NativeWideString*) name)), GetWideChars(((std.NativeWideString*) other))) != 0);
}

// --------------------------------------------------------------
internal static unsafe boost.timer* RestartTimer(boost.timer* timer)
{
  {
    *((int*) timer) = clock();
    // The current clock() value was just stored in the timer's first int, and ElapsedSeconds
    // measures from it; calling this again replaces the earlier start.
    return timer;
  }
}
// --------------------------------------------------------------
internal static unsafe double ElapsedSeconds(boost.timer* timer)
{
  {
    // Elapsed clock ticks are divided by 1000 to give the returned value. For example, a start of
    // 1200 and a current clock of 3700 yields 2.5.
    return ((double) (clock() - *((int*) timer)) / 1000);
  }
}
// --------------------------------------------------------------
internal static unsafe int MessageBox(HWND__* hWnd, char* lpText, char* lpCaption, uint uType)
{
  // Forwards unchanged to the wide-character MessageBoxW and returns its result code.
  return MessageBoxW(hWnd, lpText, lpCaption, uType);
}

// ---------------------------- Testing ----------------------------
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool HasErrors(TestErrors* errors)
{
  // A TestErrors value begins with its error text as a wide string, so it has errors exactly when
  // that string has text. The info string at offset 28 and the prefix list at offset 56 play no
  // part in this check.
  return WideStringHasText(((std.NativeWideString*) errors));
}
// --------------------------------------------------------------
internal static unsafe void AppendErrors(TestErrors* errors, TestErrors* other)
{
  // Appends only the other collector's error text at offset 0; its info text and prefixes are not
  // copied.
  AppendWideString(((std.NativeWideString*) errors), ((std.NativeWideString*) other));
}
// --------------------------------------------------------------
internal static unsafe void AddErrorIfFailed(TestErrors* errors, [MarshalAs(UnmanagedType.U1)] bool ok, std.NativeWideString* error)
{
  // Only a false ok records the error; true leaves the collector unchanged, so each assertion can
  // be a single call.
  if ((!(ok)))
  {
    AddError(errors, error);
  }
}
// --------------------------------------------------------------
internal static unsafe void SetErrorPrefix(TestErrors* errors, std.NativeWideString* prefix)
{
  // Pushes the prefix onto the list at offset 56, where it stays until RemoveErrorPrefix takes it
  // off. BeginAutoPrefix pairs one such push with the removal in EndAutoPrefix.
  PushBackPrefix(((std.NodeList*) ((nint) errors + 56)), prefix);
}
// --------------------------------------------------------------
internal static unsafe void AppendInfo(TestErrors* errors, std.NativeWideString* info)
{
  // Appends to the info string at offset 28, which HasErrors never reads, so info text does not
  // mark a test as failed.
  AppendWideString(((std.NativeWideString*) ((nint) errors + 28)), info);
}
// --------------------------------------------------------------
internal static unsafe TestErrors.AutoPrefix* BeginAutoPrefix(TestErrors.AutoPrefix* autoPrefix, TestErrors* errors, std.NativeWideString* prefix)
{
  {
    *((int*) autoPrefix) = (int) errors;
    // The collector's address is saved as an int in the guard's first four bytes before the prefix
    // is pushed, so EndAutoPrefix later pops from the same collector.
    SetErrorPrefix(errors, prefix);
    return autoPrefix;
  }
}
// --------------------------------------------------------------
internal static unsafe void EndAutoPrefix(TestErrors.AutoPrefix* autoPrefix)
{
  // Hands the address stored by BeginAutoPrefix to RemoveErrorPrefix, so the guard must have been
  // started by that call first.
  RemoveErrorPrefix(*((int*) autoPrefix));
}

// -------------------- Compare files --------------------
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool compareFiles(std.NativeWideString* fileName1, std.NativeWideString* fileName2)
{
  void* handle2;
  // Opened with GENERIC_READ, share mode 3 (read and write), OPEN_EXISTING and
  // FILE_ATTRIBUTE_NORMAL, so a file that does not exist fails here rather than being created.
  void* fileHandle1 = CreateFileW(GetWideChars(fileName1), 2147483648, 3, null, 3, 128, null);
  // The second file is opened with the same read-only, share-all, must-exist flags as the first.
  handle2 = CreateFileW(GetWideChars(fileName2), 2147483648, 3, null, 3, 128, null);
  // CreateFileW signals failure with INVALID_HANDLE_VALUE, which is -1. If either open failed,
  // whichever handle did open is closed and the files are reported as different.
  if ((((nint) fileHandle1 == -1) || ((nint) handle2 == -1)))
  {
    if (((nint) fileHandle1 != -1)) CloseHandle(fileHandle1);
    if (((nint) handle2 != -1)) CloseHandle(handle2);
    return false;
  }
  void* fileMapping1;
  void* mappingHandle2;
  void* viewOfFile1;
  void* viewOfFile2;
  // GetFileSize is called without a high-word pointer, so only the low 32 bits of each size are
  // compared.
  uint fileSize1 = GetFileSize(fileHandle1, null);
  bool result;
  uint fileSize2 = GetFileSize(handle2, null);
  // Different sizes settle the answer without reading any content. A zero size on either side also
  // returns false, so two empty files are reported as different.
  if ((((fileSize1 == 0) || (fileSize2 == 0)) || (fileSize1 != fileSize2)))
  {
    CloseHandle(fileHandle1);
    CloseHandle(handle2);
    return false;
  }
  // Protection value 2 is PAGE_READONLY, and maximum sizes of 0 map the whole file.
  fileMapping1 = CreateFileMappingW(fileHandle1, null, 2, 0, 0, null);
  mappingHandle2 = CreateFileMappingW(handle2, null, 2, 0, 0, null);
  // CreateFileMappingW reports failure with null, not -1. Only the mapping that was created is
  // closed, then both file handles.
  if (((fileMapping1 == null) || (mappingHandle2 == null)))
  {
    if ((fileMapping1 != null)) CloseHandle(fileMapping1);
    if ((mappingHandle2 != null)) CloseHandle(mappingHandle2);
    CloseHandle(fileHandle1);
    CloseHandle(handle2);
    return false;
  }
  // Access value 4 is FILE_MAP_READ, and a length of 0 maps the whole file from offset 0.
  viewOfFile1 = MapViewOfFile(fileMapping1, 4, 0, 0, 0);
  viewOfFile2 = MapViewOfFile(mappingHandle2, 4, 0, 0, 0);
  // If either view failed, resources are released in reverse order of creation: views, then
  // mappings, then file handles.
  if (((viewOfFile1 == null) || (viewOfFile2 == null)))
  {
    if ((viewOfFile1 != null)) UnmapViewOfFile(viewOfFile1);
    if ((viewOfFile2 != null)) UnmapViewOfFile(viewOfFile2);
    CloseHandle(fileMapping1);
    CloseHandle(mappingHandle2);
    CloseHandle(fileHandle1);
    CloseHandle(handle2);
    return false;
  }
  // memcmp runs over fileSize1 bytes, which equals fileSize2 here, so neither view is read past
  // its end. Any differing byte makes result false.
  result = (memcmp(viewOfFile1, viewOfFile2, fileSize1) == 0);
  // Both files are torn down in reverse order of creation before the saved result is returned.
  UnmapViewOfFile(viewOfFile1);
  UnmapViewOfFile(viewOfFile2);
  CloseHandle(fileMapping1);
  CloseHandle(mappingHandle2);
  CloseHandle(fileHandle1);
  CloseHandle(handle2);
  return result;
}

// --------------------------------------------------------------
internal static unsafe TestsAutoDeleteFile* InitAutoDeleteFile(TestsAutoDeleteFile* file, std.NativeWideString* path)
{
  // The auto-delete record starts with its path string, filled by copying the given path; the
  // record pointer is returned for chaining.
  CopyWideString(((std.NativeWideString*) file), path);
  return file;
}

// --------------------------------------------------------------
internal static unsafe std.NodeList.ListIteratorBase* InsertBeforeEnd(std.NodeList* list, std.NodeList.ListIteratorBase* iterator)
{
  {
    // Builds an iterator at the node the head sentinel's next link points to. That is the first
    // element, or the sentinel itself when the list is empty. InsertNodeIntoList only sets up the
    // iterator, so no node is added to the list.
    InsertNodeIntoList(iterator, (std.ListNodeBase._Node*) *((int*) GetNextNodeLink((std.ListNodeBase._Node*) *((int*) ((nint) list + 20)))), list);
    return iterator;
  }
}
// --------------------------------------------------------------
internal static unsafe std.NodeList.ListIteratorBase* InsertAfterHead(std.NodeList* list, std.NodeList.ListIteratorBase* iterator)
{
  {
    // Builds an iterator on the head sentinel itself, the position one past the last element.
    InsertNodeIntoList(iterator, (std.ListNodeBase._Node*) *((int*) ((nint) list + 20)), list);
    return iterator;
  }
}
// --------------------------------------------------------------
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool IsListEmpty(std.NodeList* list)
{
  {
    // The element count lives at offset 24, and zero means the list is empty; FreeAllNodes resets
    // it to zero.
    return ((*((int*) ((nint) list + 24)) == 0));
  }
}
// --------------------------------------------------------------
internal static unsafe std.NativeWideString* GetIteratorValue(std.NodeList.ListIterator* iterator)
{
  // Dereferencing first checks that the iterator is valid. It then checks that the iterator is not
  // on its container's head sentinel, read at offset 20. Either failure goes to
  // _invalid_parameter_noinfo before the string at node offset 8 is returned.
  if ((!(IsIteratorBaseValid(((std._Iterator_base_aux*) iterator)))))
  {
    _invalid_parameter_noinfo();
  }
  if ((*((int*) ((nint) iterator + 4)) == *((int*) ((nint) GetIteratorContainer(((std._Iterator_base_aux*) iterator)) + 20))))
  {
    _invalid_parameter_noinfo();
  }
  {
    return GetListNodeValue((std.ListNodeBase._Node*) *((int*) ((nint) iterator + 4)));
  }
}
// --------------------------------------------------------------
internal static unsafe std.NodeList.ListIterator* AdvanceIterator(std.NodeList.ListIterator* iterator)
{
  // Advancing makes the same two checks as dereferencing, so stepping past the sentinel is
  // reported.
  if ((!(IsIteratorBaseValid(((std._Iterator_base_aux*) iterator)))))
  {
    _invalid_parameter_noinfo();
  }
  if ((*((int*) ((nint) iterator + 4)) == *((int*) ((nint) GetIteratorContainer(((std._Iterator_base_aux*) iterator)) + 20))))
  {
    _invalid_parameter_noinfo();
  }
  *((int*) ((nint) iterator + 4)) = *((int*) GetNextNodeLink((std.ListNodeBase._Node*) *((int*) ((nint) iterator + 4))));
  {
    // The stored node was replaced by its own next link just above. After the last element the
    // iterator lands on the sentinel, so the next advance is rejected.
    return iterator;
  }
}
// --------------------------------------------------------------
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool IteratorNotEquals(std.NodeList.ListIterator* iterator, std.NodeList.ListIterator* _Right)
{
  {
    // Negation of IteratorsEqual, so it makes that method's checks on both iterators.
    return ((!(IteratorsEqual(iterator, _Right))));
  }
}
// --------------------------------------------------------------
internal static unsafe void DestroyTreeRoot(std.ListValueBase* list)
{
  // This destruction chain passes the list down through its base views and does no work except the
  // final FreeContainerProxy call; node memory is released by ClearList and FreeAllNodes.
  DestroyTreeNodes(((std.ListPointerBase*) list));
}

// --------------------------------------------------------------
internal static unsafe void DestroyTreeNodes(std.ListPointerBase* list)
{
  DestroyTreeHead(((std.ListNodeBase*) list));
}

// --------------------------------------------------------------
internal static unsafe void DestroyTreeHead(std.ListNodeBase* list)
{
  FreeContainerProxy(((std.ContainerBase*) list));
}
// --------------------------------------------------------------
internal static unsafe std.ListNodeBase._Node** GetNextNodeLink(std.ListNodeBase._Node* _Pnode)
{
  {
    // A node's next link is its first field, so the node address itself is the link address.
    return checked(((std.ListNodeBase._Node**) _Pnode));
  }
}
// --------------------------------------------------------------
internal static unsafe std.NativeWideString* GetListNodeValue(std.ListNodeBase._Node* _Pnode)
{
  {
    // The string value sits 8 bytes into the node, after the next and previous links.
    return checked(((std.NativeWideString*) ((nint) _Pnode + 8)));
  }
}
// --------------------------------------------------------------
internal static unsafe void ClearList(std.NodeList* list)
{
  // Order matters here. FreeAllNodes reads and relinks the sentinel, so it runs before the
  // sentinel's links are destroyed and its memory freed. The head pointer at offset 20 is then
  // zeroed.
  FreeAllNodes(list);
  DestroyNodeLinks(((std.NodeLinkAllocator*) ((nint) list + 12)), GetNextNodeLink((std.ListNodeBase._Node*) *((int*) ((nint) list + 20))));
  DestroyNodeLinks(((std.NodeLinkAllocator*) ((nint) list + 12)), GetPreviousNodeLink((std.ListNodeBase._Node*) *((int*) ((nint) list + 20))));
  FreeNodeMemory(((std.NodeAllocator*) ((nint) list + 8)), (std.ListNodeBase._Node*) *((int*) ((nint) list + 20)), 1);
  *((int*) ((nint) list + 20)) = 0;
}
// --------------------------------------------------------------
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool IteratorsEqual(std.NodeList.ListIterator* iterator, std.NodeList.ListIterator* _Right)
{
  {
    // The first iterator must be valid and both must pass IteratorBaseEquals, otherwise
    // _invalid_parameter_noinfo is reported. Equality is then decided by identical node pointers
    // at offset 4.
    if ((((!(IsIteratorBaseValid(((std._Iterator_base_aux*) iterator)))) || (!(IteratorBaseEquals(((std._Iterator_base_aux*) iterator), ((std._Iterator_base_aux*) _Right)))))))
    {
      _invalid_parameter_noinfo();
    }
    return ((*((int*) ((nint) iterator + 4)) == *((int*) ((nint) _Right + 4))));
  }
}
// --------------------------------------------------------------
internal static unsafe std.NodeList.ListIteratorBase* InsertNodeIntoList(std.NodeList.ListIteratorBase* iterator, std.ListNodeBase._Node* _Pnode, std.NodeList* _Plist)
{
  {
    // Only initialises the iterator with the given node and list through InitIterator; no links
    // are changed.
    InitIterator(((std.NodeList.ListIterator*) iterator), _Pnode, _Plist);
    return iterator;
  }
}
// --------------------------------------------------------------
internal static unsafe std.NodeList.ListIteratorBase* StepIteratorBack(std.NodeList.ListIteratorBase* iterator)
{
  {
    // Steps to the previous node through DecrementIterator, which makes the validity checks.
    DecrementIterator(((std.NodeList.ListIterator*) iterator));
    return checked((iterator));
  }
}
// --------------------------------------------------------------
internal static unsafe std.ListNodeBase._Node** GetPreviousNodeLink(std.ListNodeBase._Node* _Pnode)
{
  {
    // The previous link is the node's second field, 4 bytes past the next link.
    return checked(((std.ListNodeBase._Node**) ((nint) _Pnode + 4)));
  }
}
// --------------------------------------------------------------
internal static unsafe void FreeAllNodes(std.NodeList* list)
{
  {
    // The first real node is saved before the sentinel is pointed at itself in both directions and
    // the count is set to 0, so the list is already empty when the walk begins.
    std.ListNodeBase._Node* at = (std.ListNodeBase._Node*) *((int*) GetNextNodeLink((std.ListNodeBase._Node*) *((int*) ((nint) list + 20))));
    *((int*) GetNextNodeLink((std.ListNodeBase._Node*) *((int*) ((nint) list + 20)))) = *((int*) ((nint) list + 20));
    *((int*) GetPreviousNodeLink((std.ListNodeBase._Node*) *((int*) ((nint) list + 20)))) = *((int*) ((nint) list + 20));
    *((int*) ((nint) list + 24)) = 0;
    // The walk stops on reaching the sentinel again. Each node's next link is read before the node
    // is destroyed and freed. For example, with elements A and B the walk visits A, then B, then
    // meets the sentinel after two frees.
    while (!((nint) at == *((int*) ((nint) list + 20))))
    {
      std.ListNodeBase._Node* nextAt = (std.ListNodeBase._Node*) *((int*) GetNextNodeLink(at));
      FreeNode(((std.NodeAllocator*) ((nint) list + 8)), at);
      FreeNodeMemory(((std.NodeAllocator*) ((nint) list + 8)), at, 1);
      at = nextAt;
    }
  }
}
// --------------------------------------------------------------
internal static unsafe void FreeNodeMemory(std.NodeAllocator* allocator, std.ListNodeBase._Node* _Ptr, uint count)
{
    // The count argument is ignored and the single node pointer is deleted.
    delete((_Ptr));
}
// --------------------------------------------------------------
internal static unsafe std.ListNodeBase._Node* AllocateNodes(std.NodeAllocator* allocator, uint _Count)
{
  {
    // Forwards the requested count to AllocateNodeArray with 0 as its second argument.
    return AllocateNodeArray(_Count, 0);
  }
}
// --------------------------------------------------------------
internal static unsafe void FreeNode(std.NodeAllocator* allocator, std.ListNodeBase._Node* _Ptr)
{
  // Destroys the node's string but not its memory, because FreeNodeValue passes flag 0;
  // FreeAllNodes follows with FreeNodeMemory to release it.
  FreeNodeValue(_Ptr);
}
// --------------------------------------------------------------
internal static unsafe void ConstructNodeLinks(std.NodeLinkAllocator* allocator, std.ListNodeBase._Node** _Ptr, std.ListNodeBase._Node** _Val)
{
  // Constructs the link in place through ConstructNodeLink; the allocator argument is not used.
  ConstructNodeLink(_Ptr, _Val);
}
// --------------------------------------------------------------
internal static unsafe void DestroyNodeLinks(std.NodeLinkAllocator* allocator, std.ListNodeBase._Node** _Ptr)
{
  // Destroying a link does nothing, since a link is only a pointer value.
  NoOpDestroyLink(_Ptr);
}
// --------------------------------------------------------------
internal static unsafe std.NodeList.ListIterator* InitIterator(std.NodeList.ListIterator* iterator, std.ListNodeBase._Node* _Pnode, std.NodeList* _Plist)
{
  {
    // Resets the base, stores the node at offset 4, and then requires a non-null list before
    // binding the iterator to it. A null list is reported through _invalid_parameter_noinfo.
    InitIteratorBase(((std.IteratorBase*) iterator));
    *((int*) ((nint) iterator + 4)) = (int) _Pnode;
    if ((_Plist == null))
    {
      _invalid_parameter_noinfo();
    }
    CopyIteratorBaseFrom(((std._Iterator_base_aux*) iterator), ((std._Container_base_aux*) _Plist));
    return iterator;
  }
}
// --------------------------------------------------------------
internal static unsafe std.NodeList.ListIterator* DecrementIterator(std.NodeList.ListIterator* iterator)
{
  if ((!(IsIteratorBaseValid(((std._Iterator_base_aux*) iterator)))))
  {
    _invalid_parameter_noinfo();
  }
  *((int*) ((nint) iterator + 4)) = *((int*) GetPreviousNodeLink((std.ListNodeBase._Node*) *((int*) ((nint) iterator + 4))));
  // After stepping back, landing on the sentinel means the iterator was already on the first
  // element, and that is reported as an error.
  if ((*((int*) ((nint) iterator + 4)) == *((int*) ((nint) GetIteratorContainer(((std._Iterator_base_aux*) iterator)) + 20))))
  {
    _invalid_parameter_noinfo();
  }
  {
    return checked((iterator));
  }
}
// --------------------------------------------------------------
internal static unsafe std.ListNodeBase._Node* GetIteratorNode(std.NodeList.ListIterator* iterator)
{
  {
    // Reads the node pointer at offset 4 with no validity check.
    return checked(((std.ListNodeBase._Node*) *((int*) ((nint) iterator + 4))));
  }
}
// --------------------------------------------------------------
internal static unsafe uint GetListSize(std.NodeList* list)
{
  {
    // Returns GetMaxElementCount for the value allocator at offset 16.
    return GetMaxElementCount(((std.ValueAllocator*) ((nint) list + 16)));
  }
}

// --------------------------------------------------------------
internal static int ConvertToInt(double arg)
{
  // Converts through ConvertDoubleChecked, which validates the value before truncating it.
  return ConvertDoubleChecked(arg);
}

// --------------------------------------------------------------
internal static unsafe boost.BoostPathBuilder* FeedFormatDouble(boost.BoostPathBuilder* builder, double* x)
{
  // Forwards to FeedFormatDoubleValue and returns its result.
  return FeedFormatDoubleValue(builder, x);
}
// --------------------------------------------------------------
internal static unsafe boost.DoubleConverter* FeedWideFormatDouble(boost.DoubleConverter* converter, double* x)
{
  // Forwards to FeedWideFormatDoubleValue and returns its result.
  return FeedWideFormatDoubleValue(converter, x);
}

// --------------------------------------------------------------
internal static unsafe std.NodeLinkAllocator* ReturnNodeLinks(std.NodeLinkAllocator* allocator, std.ValueAllocator* other)
{
  // Returns the given link allocator unchanged; the other allocator is ignored.
  return allocator;
}
// --------------------------------------------------------------
internal static unsafe void FreeNodeValue(std.ListNodeBase._Node* _Ptr)
{
  // Passes flag 0, so the node's string is destroyed but its memory is kept for the caller to
  // free.
  FreeNodeWithFlag(_Ptr, 0);
}
// --------------------------------------------------------------
internal static unsafe void ConstructNodeLink(std.ListNodeBase._Node** _Ptr, std.ListNodeBase._Node** _Val)
{
  {
    void* _Ptr2 = _Ptr;
    // PlacementAllocate is asked for 4 bytes at _Ptr. When it yields a non-null slot, the pointer
    // value at _Val is copied into it as a 32-bit int.
    std.ListNodeBase._Node** _Ptr_cast2 = checked(((std.ListNodeBase._Node**) PlacementAllocate(4, _Ptr2)));
    std.ListNodeBase._Node** _Result;
    if ((_Ptr_cast2 != null))
    {
      *((int*) _Ptr_cast2) = *((int*) _Val);
      _Result = _Ptr_cast2;
    }
    else
    {
      _Result = null;
    }
  }
}
// --------------------------------------------------------------
internal static unsafe void NoOpDestroyLink(std.ListNodeBase._Node** _Ptr)
{
}
// --------------------------------------------------------------
internal static unsafe std.NodeAllocator* ReturnNodeAllocator(std.NodeAllocator* allocator, std.ValueAllocator* other)
{
  // Returns the given node allocator unchanged; the other allocator is ignored.
  return allocator;
}

// --------------------------------------------------------------
internal static unsafe void* FreeNodeWithFlag(std.ListNodeBase._Node* node, uint flags)
{
  // The string at offset 8 is always destroyed. Bit 1 of flags decides whether the node's memory
  // is deleted as well, and the node pointer is returned either way.
  DestroyNodeValue(node);
  if (((flags & 1) != 0))
  {
    delete((node));
  }
  return node;
}
// --------------------------------------------------------------
internal static unsafe void DestroyNodeValue(std.ListNodeBase._Node* node)
{
  // The node's string sits at offset 8 and is destroyed there.
  DestroyWideString(((std.NativeWideString*) ((nint) node + 8)));
}
// --------------------------------------------------------------
internal static int ConvertDoubleChecked(double s)
{
  // ValidateConversion runs before any cast. The value is then truncated toward zero and cast, so
  // 3.9 gives 3 and -2.7 gives -2.
  ValidateConversion(s);
  return TruncateToInt(TruncateTowardZero(s));
}
// --------------------------------------------------------------
internal static int TruncateToInt(double s)
{
  // Plain cast to int.
  return ((int) s);
}
// --------------------------------------------------------------
internal static boost.numeric.range_check_result CheckDoubleRange(double s)
{
  // Delegates to CheckDoubleRangeDetailed.
  return CheckDoubleRangeDetailed(s);
}
// --------------------------------------------------------------
internal static boost.numeric.range_check_result CheckDoubleRangeDetailed(double s)
{
  boost.numeric.range_check_result _Result = CheckDoubleBelowMax(s);
  // The second check runs only when the first reports cInRange, so the first result that is not in
  // range is the one returned.
  _Result = (_Result == boost.numeric.range_check_result.cInRange) ? CheckRange(s) : _Result;
  return _Result;
}
// --------------------------------------------------------------
internal static boost.numeric.range_check_result CheckDoubleBelowMax(double s)
{
  return (s <= (GetCurrentSize() - 1d)) ? boost.numeric.range_check_result.cNegOverflow : boost.numeric.range_check_result.cInRange;
}
}
