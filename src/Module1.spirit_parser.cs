/*
 * Low-level helpers that work on native memory through raw pointers and fixed byte offsets. They
 * read tab rectangles and flags, copy and move arrays of 4-byte pointers, and release GC handles,
 * wide strings and owned nodes. They also pass parse calls on to the sequence, alternative,
 * repeat, optional and group matchers, keep a start-offset-plus-count integer deque, and wrap
 * SAFEARRAY lifetime calls. Most methods shift a pointer by a fixed offset and forward to another
 * Module1 method, so the offsets must match the native layouts exactly. Pointers are read and
 * written as 32-bit ints throughout, so the code assumes 4-byte pointers.
 */
using System;
using System.Diagnostics;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Data.OleDb;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Drawing;
using System.Windows.Forms;

internal partial class Module1 {

   /// <summary>
   /// Builds the rectangle from four ints in the vertex: X at offset 104, Y at 108, width at 96 and
   /// height at 100. Size is stored before location, so swapping the pairs would misplace the tab.
   /// For example, if the ints at 96, 100, 104 and 108 hold 50, 20, 10 and 5, the result is at (10,
   /// 5) and is 50 by 20.
   /// </summary>
   internal static unsafe System.Drawing.Rectangle
   ReadTabRectangle (TreeTabPageTitlePositionVertex* vertex) {
      System.Drawing.Rectangle rectangle;
      System.Drawing.Point location = new System.Drawing.Point (*(int*)((nint)vertex + 104), *(int*)((nint)vertex + 108));
      System.Drawing.Size size = new System.Drawing.Size (*(int*)((nint)vertex + 96), *(int*)((nint)vertex + 100));
      rectangle = new System.Drawing.Rectangle (location, size);
      return rectangle;
   }

   /// <summary>
   /// The handle slot sits 4 bytes into the painter. Its 32-bit value is turned back into a
   /// GCHandle and freed, then the slot is set to 0 so the painter no longer refers to the released
   /// handle. A slot holding 0 does not describe an allocated handle, so the call expects a live
   /// one.
   /// </summary>
   internal static unsafe void
   FreeHandleAtOffset4 (BaseTabPainter* painter) {
      HandleSlot* slot;
      slot = (HandleSlot*)((nint)painter + 4);
      nint pointer = new System.IntPtr (*(int*)slot);
      System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
      handle.Free ();
      *(int*)slot = 0;
   }

   /// <summary>
   /// Same release pattern as FreeHandleAtOffset4, but the slot is the argument itself. The stored
   /// value becomes a GCHandle, the handle is freed and the slot is reset to 0.
   /// </summary>
   [System.Diagnostics.DebuggerStepThrough]
   internal static unsafe void
   FreeGcHandleSlot (HandleSlot* slot) {
      nint pointer = new System.IntPtr (*(int*)slot);
      System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
      handle.Free ();
      *(int*)slot = 0;
   }


   /// <summary>
   /// Same release-and-zero sequence as FreeGcHandleSlot, applied to the HandleSlotAlt layout.
   /// </summary>
   [System.Diagnostics.DebuggerStepThrough]
   internal static unsafe void
   FreeGcHandleSlotAlt (HandleSlotAlt* slot) {
      nint pointer = new System.IntPtr (*(int*)slot);
      System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
      handle.Free ();
      *(int*)slot = 0;
   }

   /// <summary>
   /// Reverses the 84-byte titles in [_First, _Last) in place, swapping the outer pair and moving
   /// inward. _Last is stepped back before each swap because it starts one past the end. With 3
   /// titles, the first and third swap; _Last then steps onto the middle one, meets _First, and the
   /// loop stops. With 2 titles there is one swap before the pointers meet. The vector argument is
   /// not read.
   /// </summary>
   internal static unsafe void
   ReverseTabTitles (std.NativeTitleVector* vector, TreeTabPageTitleInfo* _First, TreeTabPageTitleInfo* _Last) {
      if (_First != _Last) {
         do {
            _Last = (TreeTabPageTitleInfo*)((nint)_Last - 84);
            // Checking for a meeting right after the decrement handles odd counts, where the
            // middle element stays where it is.
            if (_First == _Last) {
               break;
            }
            SwapTabTitleInfos (_First, _Last);
            _First = (TreeTabPageTitleInfo*)((nint)_First + 84);
         } while (_First != _Last);
      }
   }

   /// <summary>
   /// Assigns each 84-byte title in [_First, _Last) onto the title already present at _Dest, field
   /// by field. The fields are the wide string at offset 0, the optional relative path at 28, the
   /// prefix image vector at 56 and a flag byte at 80. Returns the position just past the last
   /// element written; an empty range writes nothing and returns _Dest unchanged. The three tag
   /// arguments only pick this overload and are not read.
   /// </summary>
   internal static unsafe TreeTabPageTitleInfo*
   CopyTabTitles (TreeTabPageTitleInfo* _First, TreeTabPageTitleInfo* _Last, TreeTabPageTitleInfo* _Dest, std.forward_iterator_tag iteratorTag, std._Nonscalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag) {
      if (_First != _Last) {
         do {
            CopyAssignWideString((std.NativeWideString*)_Dest, (std.NativeWideString*)_First);
            AssignOptionalRelativePath((boost.optional_detail.OptionalPath*)((nint)_Dest + 28), (boost.OptionalRelativePath*)((nint)_First + 28));
            CopyFromVector((std.PrefixImageVector*)((nint)_Dest + 56), (std.PrefixImageVector*)((nint)_First + 56));
            *(byte*)((nint)_Dest + 80) = *(byte*)((nint)_First + 80);
            _Dest = (TreeTabPageTitleInfo*)((nint)_Dest + 84);
            _First = (TreeTabPageTitleInfo*)((nint)_First + 84);
         } while (_First != _Last);
      }
      return _Dest;
   }

   /// <summary>
   /// The element count is (end - begin) / 28, with begin at offset 12 and end at offset 16 of the
   /// list. A position at or past that count is reported through _invalid_parameter_noinfo.
   /// Otherwise the address is begin + _Pos * 28, so _Pos 2 gives begin + 56.
   /// </summary>
   internal static unsafe FileName*
   GetFileNameAt (std.FileList* files, uint _Pos) {
      if (_Pos >= (uint)((*(int*)((nint)files + 16) - *(int*)((nint)files + 12)) / 28)) {
         _invalid_parameter_noinfo();
      }
      return (FileName*)((int)(_Pos * 28u) + *(int*)((nint)files + 12));
   }

   /// <summary>
   /// Returns false for every input and reads none of its arguments.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool
   TryApplyVisitor (int which, boost.detail.variant.bnp* storage, void* visitorState, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.RawBlock.has_fallback_type_ fallbackTag, int step) {
      return false;
   }

   /// <summary>
   /// Returns false for every input and reads none of its arguments.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool
   TryApplyVisitorFallback (int which, int step, boost.detail.variant.bnp* storage, void* visitorState, boost.mpl.EmptyTag emptyTag, boost.RawBlock.has_fallback_type_ fallbackTag, boost.mpl.ReturnTag* returnTag, boost.detail.variant.VariantResultTag* resultTag) {

      return false;
   }

   /// <summary>
   /// Hands the 32-bit value stored at the start of the buffer object to delete.
   /// </summary>
   internal static unsafe void
   DeleteIntBuffer (std.bnu* buffer) {
      delete(*(int*)buffer);
   }

   /// <summary>
   /// Writes the single pointer value *_Val into _Count consecutive 4-byte slots starting at _Ptr.
   /// This fills the slots with one value; it does not copy a range. With _Count 3, all three slots
   /// get the same vertex pointer and the result is _Ptr plus 12 bytes. With _Count 0 nothing is
   /// written and _Ptr is returned. The allocator is not read.
   /// </summary>
   internal static unsafe TreeTabPageTitlePositionVertex**
   CopyTabPointers (std.PositionVertexPointerVector* allocator, TreeTabPageTitlePositionVertex** _Ptr, uint _Count, TreeTabPageTitlePositionVertex** _Val) {
      TreeTabPageTitlePositionVertex** cursor;
      uint remaining = _Count;
      cursor = _Ptr;
      if (0u < _Count) {
         do {
            *(int*)cursor = *(int*)_Val;
            remaining -= 1u;
            cursor = (TreeTabPageTitlePositionVertex**)((nint)cursor + 4);
         } while (remaining > 0u);
      }
      return (TreeTabPageTitlePositionVertex**)((int)(_Count * 4u) + (nint)_Ptr);
   }

   /// <summary>
   /// Releases the pointer array with delete; the allocator and the count are not read.
   /// </summary>
   internal static unsafe void
   FreeTabPointerBuffer (std.PositionVertexPointerAllocator* allocator, TreeTabPageTitlePositionVertex** _Ptr, uint count) {
      delete(_Ptr);
   }

   /// <summary>
   /// Copies the pointers in [_First, _Last) to _Ptr with memmove_s, so the ranges may overlap, and
   /// returns the end of the written block. The count is the byte distance shifted right by 2. A
   /// 20-byte range is therefore 5 pointers, written to _Ptr through _Ptr + 20. memmove_s is
   /// skipped for an empty range, and the returned end then equals _Ptr.
   /// </summary>
   internal static unsafe TreeTabPageTitlePositionVertex**
   MoveTabPointersForward (std.PositionVertexPointerVector* allocator, TreeTabPageTitlePositionVertex** _First, TreeTabPageTitlePositionVertex** _Last, TreeTabPageTitlePositionVertex** _Ptr) {
      int byteCount;
      uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
      byteCount = (int)count * 4;
      nint end = byteCount + (nint)_Ptr;
      if (count > 0u) {
         memmove_s(_Ptr, (uint)byteCount, _First, (uint)byteCount);
      }
      return (TreeTabPageTitlePositionVertex**)end;
   }

   /// <summary>
   /// Places [_First, _Last) so that it ends at _Dest and returns its new start, for shifting
   /// elements toward the back of a buffer. memmove_s handles overlap with the source. For 3
   /// pointers the start is _Dest minus 12 bytes; an empty range returns _Dest itself.
   /// </summary>
   internal static unsafe TreeTabPageTitlePositionVertex**
   MoveTabPointersBackward (TreeTabPageTitlePositionVertex** _First, TreeTabPageTitlePositionVertex** _Last, TreeTabPageTitlePositionVertex** _Dest) {
      int byteCount;
      TreeTabPageTitlePositionVertex** start;
      int count = (int)((nint)_Last - (nint)_First >> 2);
      byteCount = count * 4;
      start = (TreeTabPageTitlePositionVertex**)((nint)_Dest - byteCount);
      if (count > 0) {
         memmove_s(start, (uint)byteCount, _First, (uint)byteCount);
      }
      return start;
   }

   /// <summary>
   /// True only when both the vertex byte at offset 88 and the title info byte at offset 80 are
   /// nonzero.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool
   AreTabFlagsSet (TreeTabPageTitlePositionVertex* v, TreeTabPageTitleInfo* info) {
      int result;
      if (*(byte*)((nint)v + 88) != 0 && *(byte*)((nint)info + 80) != 0) {
         result = 1;
      } else {
         result = 0;
      }
      return (byte)result != 0;
   }

   /// <summary>
   /// Drops the fractional part toward zero, using Ceiling for negative values and Floor otherwise.
   /// For example, -2.7 gives -2 and 2.7 gives 2, the same as Math.Truncate for finite input.
   /// </summary>
   internal static double
   TruncateTowardZero (double s) {
      double result;
      if (s < 0d) {
         result = System.Math.Ceiling(s);
      } else {
         result = System.Math.Floor(s);
      }
      return result;
   }

   internal static System.Drawing.Color
   AdjustColorBrightness (System.Drawing.Color c, byte amount) {
      // Each channel is raised by amount but capped at MaxColorChannel(). Any channel at or above max - amount
      // goes straight to max. With max 255 and amount 40, B = 230 gives 255 and B = 100 gives 140.
      // Alpha is not carried over, so the result is opaque.
      byte max = MaxColorChannel();
      // When amount is larger than max, limit is negative. Every channel then compares as at or
      // above it, and all three channels become max.
      int limit = max - amount;
      int green, blue;
      if (c.B >= limit) {
         blue = max;
      } else {
         blue = c.B + amount;
      }

      if (c.G >= limit) {
         green = max;
      } else {
         green = c.G + amount;
      }

      uint red;
      if (c.R >= limit) {
         red = max;
      } else {
         red = (uint)c.R + amount;
      }

      return System.Drawing.Color.FromArgb((int)red, green, blue);
   }

   /// <summary>
   /// Draws s inside rect with the system window text color. The tab keeps its base font as a
   /// GCHandle at offset 8 and its string format at offset 12. A new Font is derived from the base
   /// font with the chosen style, used for one DrawString call, and disposed in the inner finally.
   /// The brush is disposed in the outer finally. Only the derived font and the brush are disposed;
   /// the base font and format stay with the tab's handles. The state argument is not read.
   /// </summary>
   internal static unsafe void
   DrawTabText (NonThemedTab* tab, std.NativeWideString* s, System.Drawing.Rectangle rect, BaseTabPainter.State state, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bold, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool underlined) {
      System.Drawing.FontStyle style;
      System.Drawing.Font font = null;
      System.Drawing.StringFormat format;
      nint formatPointer;
      System.Drawing.RectangleF layout;
      System.Drawing.Font styledFont;
      nint fontPointer;
      System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.WindowText);
      try {
         style = System.Drawing.FontStyle.Regular;
         // Bold and underline combine, so both flags true give Bold | Underline, and both false
         // leave Regular.
         if (bold) {
            style = System.Drawing.FontStyle.Bold;
         }

         if (underlined) {
            style = style | System.Drawing.FontStyle.Underline;
         }

         fontPointer = new System.IntPtr(*(int*)((nint)tab + 8));
         System.Runtime.InteropServices.GCHandle fontHandle = (System.Runtime.InteropServices.GCHandle)fontPointer;
         styledFont = new System.Drawing.Font((System.Drawing.Font)fontHandle.Target, style);
         try {
            font = styledFont;
            layout = (System.Drawing.RectangleF)rect;
            formatPointer = new System.IntPtr(*(int*)((nint)tab + 12));
            System.Runtime.InteropServices.GCHandle formatHandle = (System.Runtime.InteropServices.GCHandle)formatPointer;
            format = (System.Drawing.StringFormat)formatHandle.Target;
            // The native wide string becomes a managed string through wstring_to_cli before it is
            // drawn on the graphics that GetPainterGraphics returns for this tab.
            GetPainterGraphics((BaseTabPainter*)tab).DrawString(wstring_to_cli(s), font, brush, layout, format);
         } finally {
            font.Dispose();
         }
      } finally {
         brush.Dispose();
      }
   }

   /// <summary>
   /// The themed painter lives 16 bytes into the selector. It is returned when IsThemeEnabled finds
   /// its flag set; otherwise the selector itself is returned as the base painter.
   /// </summary>
   internal static unsafe BaseTabPainter*
   SelectTabPainter (TabPainterSelector* selector) {
      TabPainterSelector* themed = (TabPainterSelector*)((nint)selector + 16);
      if (IsThemeEnabled((ThemedTab*)themed))
         return (BaseTabPainter*)themed;
      return (BaseTabPainter*)selector;
   }

   /// <summary>
   /// Undoes a font selection. The previously selected object at offset 4 is selected back into the
   /// device context at offset 0, and the created font at offset 8 is then deleted. The restore
   /// comes first because a GDI object should not be deleted while it is still selected into a
   /// device context. A zero value skips its step.
   /// </summary>
   internal static unsafe void
   ReleaseSelectedFont (GdiHelpers.AutoFont* font) {
      uint createdFont;
      uint previousFont = (uint)(*(int*)((nint)font + 4));
      if (previousFont != 0u) {
         SelectObject(*(int*)font, previousFont);
      }

      createdFont = (uint)(*(int*)((nint)font + 8));
      if (createdFont != 0u) {
         DeleteObject(createdFont);
      }
   }

   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool
   IsThemeEnabled (ThemedTab* tab) {
      return *(byte*)((nint)tab + 100) != 0;
   }

   /// <summary>
   /// Same release-and-zero sequence as FreeGcHandleSlot, applied to the HandleSlotRef layout.
   /// </summary>
   [System.Diagnostics.DebuggerStepThrough]
   internal static unsafe void
   FreeGcHandleRef (HandleSlotRef* slot) {
      nint pointer = new System.IntPtr(*(int*)slot);
      System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
      handle.Free ();
      *(int*)slot = 0;
   }

   /// <summary>
   /// Stores *val in the optional and returns the optional. The engaged byte at offset 0 is
   /// cleared, the 64-bit value is written at offset 8, and the byte is then set to 1. Any value
   /// already held is overwritten.
   /// </summary>
   internal static unsafe boost.OptionalUInt64*
   AssignOptionalValue (boost.OptionalUInt64* optional, ulong* val) {
      *(sbyte *)optional = 0;
      ulong *storage = (ulong *)((nint)optional + 8);
      if (storage != null) {
	 *(long *)storage = *(long *)val;
      }
      *(sbyte *)optional = 1;
      return optional;
   }

   /// <summary>
   /// lower_string writes a lowercased copy of mask into target, and the same target pointer is
   /// returned.
   /// </summary>
   internal static unsafe FileNameMask*
   ToLowerMask (FileNameMask* target, std.NativeWideString* mask) {
      lower_string((std.NativeWideString*)target, mask);
      return target;
   }

   /// <summary>
   /// Hands the 32-bit value stored at the start of the buffer object to delete.
   /// </summary>
   internal static unsafe void
   DeleteOwnedIntBuffer (std.bog* buffer) {
      delete(*(int *)buffer);
   }

   /// <summary>
   /// Forwards to FreeParserBufferBlock, with the holder reinterpreted as the owner type.
   /// </summary>
   internal static unsafe void
   DisposeSpiritBuffer (boost.spirit.impl.ParserBufferHolder* buffer) {
      FreeParserBufferBlock((boost.ParserBufferOwner *)buffer);
   }

   /// <summary>
   /// Hands the 32-bit value stored in the pointer object to delete.
   /// </summary>
   internal static unsafe void
   DeleteIntPointer (std.bol* pointer) {
      delete(*(int*)pointer);
   }

   /// <summary>
   /// Releases the array with delete; the allocator and count are not read.
   /// </summary>
   internal static unsafe void
   FreeSpiritArray (std.SpiritImplPointerAllocator* allocator, boost.spirit.impl.GrammarHelperBase** _Ptr, uint count) {
      delete(_Ptr);
   }

   /// <summary>
   /// Same memmove_s block copy as MoveTabPointersForward, over an array of bool pointers. It
   /// returns _Dest plus the byte count and does not read the allocator.
   /// </summary>
   internal static unsafe bool**
   MoveBoolRange (bool** _First, bool** _Last, bool** _Dest, std.BoolPointerAllocator* _Al) {
      int byteCount;
      uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
      byteCount = (int)count * 4;
      nint end = byteCount + (nint)_Dest;
      if (count > 0u) {
	 memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
      }
      return (bool**)end;
   }

   /// <summary>
   /// The owned node pointer sits at offset 12 of the holder. When it is set, DestroyGrammarHelper
   /// tears down the node's contents before delete releases its memory. A null pointer is skipped.
   /// </summary>
   internal static unsafe void
   DestroyOwnedSpiritNode (boost.detail.SpiritNodeHolder* owner) {
      boost.spirit.impl.GrammarHelper *node = (boost.spirit.impl.GrammarHelper *)*(int *)((nint)owner + 12);
      if (node != null) {
	 DestroyGrammarHelper(node);
	 delete(node);
      }
   }

   /// <summary>
   /// Returns null whatever type is asked for.
   /// </summary>
   internal static unsafe void*
   GetSpiritTypeIdStub (boost.detail.SpiritNodeHolder* owner, type_info* type) {
      return null;
   }

   /// <summary>
   /// Same two-step teardown as DestroyOwnedSpiritNode, but on the node pointer itself; null is
   /// ignored.
   /// </summary>
   internal static unsafe void
   DestroySpiritNode (boost.spirit.impl.GrammarHelper* x) {
      if (x != null) {
	 DestroyGrammarHelper(x);
	 delete(x);
      }
   }

   /// <summary>
   /// The node pointer is the holder's first field. ReleaseGrammarNodeName runs before delete so
   /// the name's storage is released while the node is still valid. A null node does nothing.
   /// </summary>
   internal static unsafe void
   DestroyGrammarNode (std.GrammarNodeOwner* holder) {
      NameEvaluation.Grammar.GrammarNode* node = (NameEvaluation.Grammar.GrammarNode*)*(int*)holder;
      if (node != null) {
	 ReleaseGrammarNodeName(node);
	 delete(node);
      }
   }

   /// <summary>
   /// Hands the 32-bit value stored at the start of the buffer object to delete.
   /// </summary>
   internal static unsafe void
   DeleteGrammarBuffer (std.bpl* buffer) {
      delete(*(int*)buffer);
   }

   /// <summary>
   /// The owner is reinterpreted as a wide string at offset 0 and freed.
   /// </summary>
   internal static unsafe void
   ReleaseStringOwner (boost.spirit.bpm* owner) {
      FreeWideString((std.NativeWideString*)owner);
   }

   /// <summary>
   /// The name's wide string starts 4 bytes in, past the leading field, and only that string is
   /// freed.
   /// </summary>
   internal static unsafe void
   ReleaseEvalName (NameEvaluation.EvalName* name) {
      FreeWideString((std.NativeWideString *)((nint)name + 4));
   }

   /// <summary>
   /// Forwards to ReleaseSequenceLiterals, with the holder viewed as the sequence parser.
   /// </summary>
   internal static unsafe void
   ReleaseSpiritParser (boost.spirit.SequenceParserHolder* parser) {
      ReleaseSequenceLiterals((boost.spirit.SequenceParser*)parser);
   }

   /// <summary>
   /// The slot is reinterpreted as a wide string and freed.
   /// </summary>
   internal static unsafe void
   ReleaseSpiritSlot (boost.spirit.bpp* slot) {
      FreeWideString((std.NativeWideString*)slot);
   }

   /// <summary>
   /// Fills _Count slots with the one value *_Val and returns _Ptr plus _Count * 4 bytes, as
   /// CopyTabPointers does.
   /// </summary>
   internal static unsafe boost.spirit.impl.GrammarHelperBase**
   CopySpiritImplPointers (std.SpiritImplPointerVector* allocator, boost.spirit.impl.GrammarHelperBase** _Ptr, uint _Count, boost.spirit.impl.GrammarHelperBase** _Val) {
      boost.spirit.impl.GrammarHelperBase** cursor;
      uint remaining = _Count;
      cursor = _Ptr;
      if (0u < _Count) {
	 do {
	    *(int *)cursor = *(int *)_Val;
	    remaining -= 1u;
	    cursor = (boost.spirit.impl.GrammarHelperBase**)((nint)cursor + 4);
	 } while (remaining > 0u);
      }
      return (boost.spirit.impl.GrammarHelperBase**)((int)(_Count * 4u) + (nint)_Ptr);
   }

   /// <summary>
   /// Releases the array with delete; the allocator and count are not read.
   /// </summary>
   internal static unsafe void
   FreeGrammarPointers (std.GrammarNodePointerAllocator* allocator, NameEvaluation.Grammar.GrammarNode** _Ptr, uint count) {
      delete(_Ptr);
   }

   /// <summary>
   /// Fills _Count slots with the one node pointer *_Val and returns the end of the filled block; a
   /// count of 0 returns _Ptr.
   /// </summary>
   internal static unsafe NameEvaluation.Grammar.GrammarNode**
   CopyGrammarNodePointers (std.GrammarNodePointerVector* allocator, NameEvaluation.Grammar.GrammarNode** _Ptr, uint _Count, NameEvaluation.Grammar.GrammarNode** _Val) {
      NameEvaluation.Grammar.GrammarNode** cursor;
      uint remaining = _Count;
      cursor = _Ptr;
      if (0u < _Count) {
	 do {
	    *(int *)cursor = *(int *)_Val;
	    remaining -= 1u;
	    cursor = (NameEvaluation.Grammar.GrammarNode**)((nint)cursor + 4);
	 } while (remaining > 0u);
      }
      return (NameEvaluation.Grammar.GrammarNode**)((int)(_Count * 4u) + (nint)_Ptr);
   }

   /// <summary>
   /// Overlap-tolerant copy of [_First, _Last) to _Ptr, returning _Ptr plus the byte count.
   /// </summary>
   internal static unsafe NameEvaluation.Grammar.GrammarNode**
   MoveGrammarNodesForward (std.GrammarNodePointerVector* allocator, NameEvaluation.Grammar.GrammarNode** _First, NameEvaluation.Grammar.GrammarNode** _Last, NameEvaluation.Grammar.GrammarNode** _Ptr) {
      int byteCount;
      uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
      byteCount = (int)count * 4;
      nint end = byteCount + (nint)_Ptr;
      if (count > 0u) {
         memmove_s(_Ptr, (uint)byteCount, _First, (uint)byteCount);
      }
      return (NameEvaluation.Grammar.GrammarNode**)end;
   }

   /// <summary>
   /// Places [_First, _Last) so it ends at _Dest and returns the new start, _Dest minus 4 bytes per
   /// pointer.
   /// </summary>
   internal static unsafe NameEvaluation.Grammar.GrammarNode**
   MoveGrammarNodesBackward (NameEvaluation.Grammar.GrammarNode** _First, NameEvaluation.Grammar.GrammarNode** _Last, NameEvaluation.Grammar.GrammarNode** _Dest) {
      int byteCount;
      NameEvaluation.Grammar.GrammarNode** start;
      int count = (int)((nint)_Last - (nint)_First >> 2);
      byteCount = count * 4;
      start = (NameEvaluation.Grammar.GrammarNode**)((nint)_Dest - byteCount);
      if (count > 0) {
	 memmove_s(start, (uint)byteCount, _First, (uint)byteCount);
      }
      return start;
   }

   /// <summary>
   /// Overlap-tolerant copy of [_First, _Last) to _Ptr, returning the end of the written block.
   /// </summary>
   internal static unsafe boost.spirit.impl.GrammarHelperBase**
   MoveSpiritImplForward (std.SpiritImplPointerVector* allocator, boost.spirit.impl.GrammarHelperBase** _First, boost.spirit.impl.GrammarHelperBase** _Last, boost.spirit.impl.GrammarHelperBase** _Ptr) {
      int byteCount;
      uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
      byteCount = (int)count * 4;
      nint end = byteCount + (nint)_Ptr;
      if (count > 0u) {
         memmove_s(_Ptr, (uint)byteCount, _First, (uint)byteCount);
      }
      return (boost.spirit.impl.GrammarHelperBase**)end;
   }

   /// <summary>
   /// Places the range so it ends at _Dest and returns its start; an empty range returns _Dest.
   /// </summary>
   internal static unsafe boost.spirit.impl.GrammarHelperBase**
   MoveSpiritImplBackward (boost.spirit.impl.GrammarHelperBase** _First, boost.spirit.impl.GrammarHelperBase** _Last, boost.spirit.impl.GrammarHelperBase** _Dest) {
      int byteCount;
      boost.spirit.impl.GrammarHelperBase** start;
      int count = (int)((nint)_Last - (nint)_First >> 2);
      byteCount = count * 4;
      start = (boost.spirit.impl.GrammarHelperBase**)((nint)_Dest - byteCount);
      if (count > 0) {
	 memmove_s(start, (uint)byteCount, _First, (uint)byteCount);
      }
      return start;
   }

   /// <summary>
   /// Skips the 4-byte header of the concrete parser to reach the embedded sequence parser, then
   /// lets MatchSequenceLiterals fill result. scan is passed twice, once as the scanner and once as
   /// its base type. The same result pointer is returned.
   /// </summary>
   internal static unsafe boost.spirit.ParseMatch*
   ScanSpiritSequence (boost.spirit.impl.ConcreteSequenceParser* parser, boost.spirit.ParseMatch* result, boost.spirit.Scanner* scan) {
      MatchSequenceLiterals(result, (boost.spirit.SequenceParser *)((nint)parser + 4), scan, (boost.spirit.ScannerBase *)scan);
      return result;
   }

   /// <summary>
   /// The alternative parser is embedded 4 bytes in. The parser is passed before result here,
   /// unlike the sequence case.
   /// </summary>
   internal static unsafe boost.spirit.ParseMatch*
   ScanSpiritAlternative (boost.spirit.impl.ConcreteAlternativeParser* parser, boost.spirit.ParseMatch* result, boost.spirit.Scanner* scan) {
      MatchAlternativeLiterals((boost.spirit.AlternativeParser*)((nint)parser + 4), result, scan);
      return result;
   }

   /// <summary>
   /// The repeat parser is embedded 4 bytes in, and MatchRepeatedLiteral writes the match into
   /// result.
   /// </summary>
   internal static unsafe boost.spirit.ParseMatch*
   ScanSpiritRepeat (boost.spirit.impl.ConcreteRepeatParser* parser, boost.spirit.ParseMatch* result, boost.spirit.Scanner* scan) {
      MatchRepeatedLiteral((boost.spirit.RepeatParser*)((nint)parser + 4), result, scan);
      return result;
   }

   /// <summary>
   /// Returns null whatever type is asked for.
   /// </summary>
   internal static unsafe void*
   GetSpiritTypeId (boost.detail.bqi* owner, type_info* type) {
      return null;
   }

   /// <summary>
   /// Clears the flag byte at offset 4 if it is set. An already-zero byte is left as it is, which
   /// gives the same end state.
   /// </summary>
   internal static unsafe void
   ResetSpiritFlag (boost.spirit.bql* holder) {
      boost.bqm* flag = (boost.bqm*)((nint)holder + 4);
      if (*(byte*)flag != 0) {
         *(sbyte*)flag = 0;
      }
   }

   /// <summary>
   /// Reports whether the text parses as a DateTime with DateTime.Parse under the current culture;
   /// the parsed value is discarded. Only FormatException is turned into false; other exception
   /// types are not caught here.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool
   TryParseDateTime (std.NativeWideString* time) {
      try {
         System.DateTime parsed = System.DateTime.Parse(wstring_to_cli(time));
         return true;
      } catch (System.FormatException) {
      }

      return false;
   }

   /// <summary>
   /// The bound state sits 8 bytes into the holder, and its text is released through
   /// ReleaseBoundStateText.
   /// </summary>
   internal static unsafe void
   DisposeBindHolder (boost._bi.TextBindHolder* holder) {
      boost._bi.TextBindState* state = (boost._bi.TextBindState*)((nint)holder + 8);
      ReleaseBoundStateText((boost._bi.BoundTextState*)state);
   }

   /// <summary>
   /// The text buffer is nested two levels deep: the target is at offset 4 of the binder and the
   /// text at offset 4 of the target. The string freed is therefore at binder + 8.
   /// </summary>
   internal static unsafe void
   ReleaseBindMember (boost._bi.TextBinder* bind) {
      boost._bi.NestedTextBuffer* text;
      boost._bi.TextBindTarget* target = (boost._bi.TextBindTarget*)((nint)bind + 4);
      text = (boost._bi.NestedTextBuffer*)((nint)target + 4);
      FreeWideString((std.NativeWideString*)text);
   }

   /// <summary>
   /// Releases the state's text through ReleaseBoundStateText.
   /// </summary>
   internal static unsafe void
   DisposeBindState (boost._bi.TextBindState* state) {
      ReleaseBoundStateText((boost._bi.BoundTextState *)state);
   }

   /// <summary>
   /// The text buffer sits 4 bytes into the target.
   /// </summary>
   internal static unsafe void
   ReleaseBindTarget (boost._bi.TextBindTarget* target) {
      boost._bi.NestedTextBuffer* text = (boost._bi.NestedTextBuffer*)((nint)target + 4);
      FreeWideString((std.NativeWideString*)text);
   }

   /// <summary>
   /// The text buffer sits 8 bytes into the argument.
   /// </summary>
   internal static unsafe void
   ReleaseBindArgument (boost._bi.TextBindArgument* argument) {
      boost._bi.NestedTextBuffer* text = (boost._bi.NestedTextBuffer*)((nint)argument + 8);
      FreeWideString((std.NativeWideString*)text);
   }

   /// <summary>
   /// Forwards to DestroyDimensionalSize, with the bound size viewed as a DimensionalSize.
   /// </summary>
   internal static unsafe void
   ReleaseDimensionalSize (boost._bi.BoundDimensionalSize* size) {
      DestroyDimensionalSize((DimensionalSize*)size);
   }

   /// <summary>
   /// The text buffer sits 4 bytes into the value.
   /// </summary>
   internal static unsafe void
   ReleaseBindValue (boost._bi.TextBindValue* value) {
      boost._bi.NestedTextBuffer* text = (boost._bi.NestedTextBuffer*)((nint)value + 4);
      FreeWideString((std.NativeWideString*)text);
   }

   /// <summary>
   /// Returns the address of the value stored 4 bytes into the optional. The flag byte is not read.
   /// </summary>
   internal static unsafe FilterParsing.ParsedExpression*
   GetParsedExpression (boost.OptionalParsedExpression* optional) {
      return (FilterParsing.ParsedExpression*)((nint)optional + 4);
   }

   /// <summary>
   /// Marks the optional empty by clearing its flag byte; only that byte is written.
   /// </summary>
   internal static unsafe boost.OptionalDimensionalSize* ResetOptional(boost.OptionalDimensionalSize* optional) {
      *(sbyte*)optional = 0;
      return optional;
   }

   /// <summary>
   /// The flag stays 0 while CopyConstructDimensionalSize constructs the value. If CopyConstructDimensionalSize throws, the storage is released and
   /// the exception is passed on, so the optional is left empty.
   /// </summary>
   internal static unsafe boost.OptionalDimensionalSize* ResetOptional(boost.OptionalDimensionalSize* optional, boost.DimensionalSizeValue* val) {
      *(sbyte*)optional = 0;
      // The value storage begins 8 bytes in, after the flag byte and padding.
      boost.DimensionalSizeValue* v = (boost.DimensionalSizeValue*)((nint)optional + 8);
      if (v != null) {
         try {
            CopyConstructDimensionalSize(v, val);
         } catch	{
            delete(v, v);
            throw;
         }
      }

      *(sbyte*)optional = 1;
      return optional;
   }

   /// <summary>
   /// Hands the 32-bit value stored in the block object to delete.
   /// </summary>
   internal static unsafe void
   DeleteSpiritBlock (std.bsg* block) {
      delete(*(int*)block);
   }

   /// <summary>
   /// Hands the 32-bit value stored in the pointer object to delete.
   /// </summary>
   internal static unsafe void
   DeleteSpiritPointer (std.bsj* pointer) {
      delete(*(int*)pointer);
   }

   /// <summary>
   /// The deque keeps its element count at offset 28 and its start offset at 24. Removing from the
   /// back only lowers the count. When the count reaches 0 the start offset is reset to 0, so the
   /// next insertion begins at the front. An empty deque is left unchanged, and the removed slot
   /// itself is not written.
   /// </summary>
   internal static unsafe void
   RemoveLastElement (std.IntDequeAlt* deque) {
      uint newSize;
      uint size = (uint)(*(int*)((nint)deque + 28));
      if ((byte)(size == 0u ? 1 : 0) == 0) {
	 newSize = size - 1u;
         *(int*)((nint)deque + 28) = (int)newSize;
         if (newSize == 0u) {
	    *(int*)((nint)deque + 24) = 0;
	 }
      }
   }

   /// <summary>
   /// Releases the array with delete; the allocator and count are not read.
   /// </summary>
   internal static unsafe void
   FreeSpiritPointers (std.FilterGrammarHelperPointerAllocator* allocator, boost.spirit.impl.FilterGrammarHelperBase** _Ptr, uint count) {
      delete(_Ptr);
   }

   /// <summary>
   /// Overlap-tolerant copy of the char-pointer-pointer range to _Dest, returning _Dest plus the
   /// byte count.
   /// </summary>
   internal static unsafe char***
   MoveCharPointerRange (char*** _First, char*** _Last, char*** _Dest, std.CharPointerPointerAllocator* _Al) {
      int byteCount;
      uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
      byteCount = (int)count * 4;
      nint end = byteCount + (nint)_Dest;
      if (count > 0u) {
         memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
      }
      return (char***)end;
   }

   /// <summary>
   /// Builds a const iterator to the first element. The container pointer is copied from offset 0
   /// of the deque and the position is set to the start offset. The check compares start with start
   /// + count as a 32-bit sum. For example, start 5 and count 3 pass and give position 5.
   /// </summary>
   internal static unsafe std.IntDequeConstIteratorAlt*
   GetSubrange (std.IntDequeAlt* deque, std.IntDequeConstIteratorAlt* result) {
      uint start;
      uint offset = (uint)(*(int*)((nint)deque + 24));
      start = offset;
      *(int*)result = 0;
      if (start > (uint)(*(int*)((nint)deque + 28) + (int)offset)) {
	 _invalid_parameter_noinfo();
      }
      *(int*)result = *(int*)deque;
      *(int*)((nint)result + 4) = (int)start;
      return result;
   }

   /// <summary>
   /// Same as the const overload, but produces a mutable iterator.
   /// </summary>
   internal static unsafe std.IntDequeIteratorAlt*
   GetSubrange (std.IntDequeAlt* deque, std.IntDequeIteratorAlt* result) {
      uint start;
      uint offset = (uint)(*(int*)((nint)deque + 24));
      start = offset;
      *(int*)result = 0;
      if (start > (uint)(*(int*)((nint)deque + 28) + (int)offset)) {
         _invalid_parameter_noinfo();
      }
      *(int*)result = *(int*)deque;
      *(int*)((nint)result + 4) = (int)start;
      return result;
   }

   /// <summary>
   /// The position is start offset plus count, one past the last element, so start 5 and count 3
   /// give 8. It is a logical index and is not wrapped against the map size here.
   /// </summary>
   internal static unsafe std.IntDequeIteratorAlt*
   GetSubrangeEnd (std.IntDequeAlt* deque, std.IntDequeIteratorAlt* result) {
      uint end;
      uint offset = (uint)(*(int *)((nint)deque + 24));
      end = (uint)(*(int*)((nint)deque + 28)) + offset;
      *(int*)result = 0;
      if (offset > end) {
	 _invalid_parameter_noinfo();
      }
      *(int*)result = *(int*)deque;
      *(int*)((nint)result + 4) = (int)end;
      return result;
   }

   /// <summary>
   /// Forwards to InsertIntDequeRange; the default input_iterator_tag selects that overload.
   /// </summary>
   internal static unsafe void
   InsertRange (std.IntDequeAlt* deque, std.IntDequeIteratorAlt _Where, std.IntDequeIteratorAlt _First, std.IntDequeIteratorAlt _Last) {
      std.input_iterator_tag tag = default;
      InsertIntDequeRange(deque, _Where, _First, _Last, tag);
   }

   /// <summary>
   /// Removing from the front advances the start offset at 24 by one. When the offset reaches the
   /// value at offset 20 times 4, it wraps to 0: with 2 there, an offset of 7 becomes 8 and resets
   /// to 0. The count at 28 then drops by one, and an emptied deque also resets the offset to 0. An
   /// empty deque is left untouched.
   /// </summary>
   internal static unsafe void
   PopFront (std.IntDequeAlt* deque) {
      uint remaining;
      uint size = (uint)(*(int*)((nint)deque + 28));
      if ((byte)(size == 0u ? 1 : 0) == 0) {
         *(int*)((nint)deque + 24) = *(int*)((nint)deque + 24) + 1;
         uint offset = (uint)(*(int*)((nint)deque + 24));
         if ((uint)(*(int*)((nint)deque + 20) << 2) <= offset) {
	    *(int*)((nint)deque + 24) = 0;
	 }
         remaining = size - 1u;
         *(int*)((nint)deque + 28) = (int)remaining;
         if (remaining == 0u) {
	    *(int*)((nint)deque + 24) = 0;
	 }
      }
   }

   /// <summary>
   /// Both iterators must refer to the same nonzero container, stored at offset 0; otherwise
   /// _invalid_parameter_noinfo is called. The result is true when the positions at offset 4
   /// differ, so positions 3 and 3 give false.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool
   IsNotEqualIterator (std.IntDequeIteratorAlt* iterator, std.IntDequeIteratorAlt* _Right) {
      uint container = (uint)(*(int *)iterator);
      int valid;
      if (container == 0u) {
         valid = 0;
      } else {
         valid = 1;
      }
      if ((byte)valid == 0 || (byte)((int)container == *(int *)_Right ? 1 : 0) == 0) {
	 _invalid_parameter_noinfo();
      }
      return (byte)((byte)(*(int*)((nint)iterator + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) == 0 ? 1 : 0) != 0;
   }

   /// <summary>
   /// Frees the nested text at binder + 8 and, when bit 0 of flags is set, also deletes the binder
   /// itself. The binder pointer is returned either way. With flags 1 it then addresses released
   /// memory and must not be dereferenced.
   /// </summary>
   internal static unsafe void*
   ReleaseBindBuffer (boost._bi.TextBinder* bind, uint flags) {
      boost._bi.NestedTextBuffer* text;
      boost._bi.TextBindTarget* target = (boost._bi.TextBindTarget*)((nint)bind + 4);
      text = (boost._bi.NestedTextBuffer*)((nint)target + 4);
      FreeWideString((std.NativeWideString*)text);
      if ((flags & 1u) != 0u) {
	 delete(bind);
      }
      return bind;
   }

   /// <summary>
   /// Forwards to InsertDequeRangeIntoVector; the default forward_iterator_tag selects that
   /// overload.
   /// </summary>
   internal static unsafe void
   InsertRangeAtPosition (std.VectorBase* vector, std.IntVectorIteratorAlt _Where, std.IntDequeConstIteratorAlt _First, std.IntDequeConstIteratorAlt _Last) {
      std.forward_iterator_tag tag = default;
      InsertDequeRangeIntoVector(vector, _Where, _First, _Last, tag);
   }

   /// <summary>
   /// The node pointer is the holder's first field. ReleaseFilterNodeText runs before delete, and
   /// null is skipped.
   /// </summary>
   internal static unsafe void
   DestroyFilterNode (std.FilterNodeOwner* holder) {
      FilterParsing.FilterGrammar.FilterNode* node = (FilterParsing.FilterGrammar.FilterNode*)*(int*)holder;
      if (node != null) {
         ReleaseFilterNodeText(node);
         delete(node);
      }
   }

   /// <summary>
   /// Hands the 32-bit value stored in the buffer object to delete.
   /// </summary>
   internal static unsafe void
   DeleteFilterBuffer (std.bsx* buffer) {
      delete(*(int*)buffer);
   }

   /// <summary>
   /// Forwards to ReleaseOptionalParserLiteral, with the holder viewed as the optional parser.
   /// </summary>
   internal static unsafe void
   DisposeSpiritNode (boost.spirit.OptionalParserHolder* node) {
      ReleaseOptionalParserLiteral((boost.spirit.OptionalParser*)node);
   }

   /// <summary>
   /// The target is reinterpreted as a wide string and freed.
   /// </summary>
   internal static unsafe void
   ReleaseSpiritTarget (boost.spirit.bta* target) {
      FreeWideString((std.NativeWideString*)target);
   }

   /// <summary>
   /// Fills _Count slots with the one value *_Val and returns _Ptr plus _Count * 4 bytes.
   /// </summary>
   internal static unsafe boost.spirit.impl.FilterGrammarHelperBase**
   CopySpiritNodePointers (std.FilterGrammarHelperPointerVector* allocator, boost.spirit.impl.FilterGrammarHelperBase** _Ptr, uint _Count, boost.spirit.impl.FilterGrammarHelperBase** _Val) {
      boost.spirit.impl.FilterGrammarHelperBase** cursor;
      uint remaining = _Count;
      cursor = _Ptr;
      if (0u < _Count) {
	 do {
            *(int *)cursor = *(int *)_Val;
	    remaining -= 1u;
	    cursor = (boost.spirit.impl.FilterGrammarHelperBase**)((nint)cursor + 4);
	 } while (remaining > 0u);
      }
      return (boost.spirit.impl.FilterGrammarHelperBase**)((int)(_Count * 4u) + (nint)_Ptr);
   }

   /// <summary>
   /// Releases the array with delete; the allocator and count are not read.
   /// </summary>
   internal static unsafe void
   FreeFilterNodePointers (std.FilterNodePointerAllocator* allocator, FilterParsing.FilterGrammar.FilterNode** _Ptr, uint count) {
      delete(_Ptr);
   }

   /// <summary>
   /// Fills _Count slots with the one node pointer *_Val; a count of 0 writes nothing and returns
   /// _Ptr.
   /// </summary>
   internal static unsafe FilterParsing.FilterGrammar.FilterNode**
   CopyFilterNodePointers (std.FilterNodePointerVector* allocator, FilterParsing.FilterGrammar.FilterNode** _Ptr, uint _Count, FilterParsing.FilterGrammar.FilterNode** _Val) {
      FilterParsing.FilterGrammar.FilterNode** cursor;
      uint remaining = _Count;
      cursor = _Ptr;
      if (0u < _Count) {
	 do {
	    *(int *)cursor = *(int *)_Val;
	    remaining -= 1u;
	    cursor = (FilterParsing.FilterGrammar.FilterNode**)((nint)cursor + 4);
	 } while (remaining > 0u);
      }
      return (FilterParsing.FilterGrammar.FilterNode**)((int)(_Count * 4u) + (nint)_Ptr);
   }

   /// <summary>
   /// Forwards to UninitializedCopyDequeRange with the allocator found 8 bytes into the vector,
   /// passing the range and destination through and returning its result.
   /// </summary>
   internal static unsafe std.NativeWideString*
   FindInRange (std.VectorBase* vector, std.IntDequeConstIteratorAlt _First, std.IntDequeConstIteratorAlt _Last, std.NativeWideString* _Ptr) {
      return UninitializedCopyDequeRange(_First, _Last, _Ptr, (std.IntAllocatorAlt*)((nint)vector + 8));
   }

   /// <summary>
   /// Overlap-tolerant copy of [_First, _Last) to _Ptr, returning _Ptr plus the byte count.
   /// </summary>
   internal static unsafe FilterParsing.FilterGrammar.FilterNode**
   MoveFilterNodesForward (std.FilterNodePointerVector* allocator, FilterParsing.FilterGrammar.FilterNode** _First, FilterParsing.FilterGrammar.FilterNode** _Last, FilterParsing.FilterGrammar.FilterNode** _Ptr) {
      int byteCount;
      uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
      byteCount = (int)count * 4;
      nint end = byteCount + (nint)_Ptr;
      if (count > 0u) {
         memmove_s(_Ptr, (uint)byteCount, _First, (uint)byteCount);
      }
      return (FilterParsing.FilterGrammar.FilterNode**)end;
   }

   /// <summary>
   /// Places the range so it ends at _Dest and returns its start.
   /// </summary>
   internal static unsafe FilterParsing.FilterGrammar.FilterNode**
   MoveFilterNodesBackward (FilterParsing.FilterGrammar.FilterNode** _First, FilterParsing.FilterGrammar.FilterNode** _Last, FilterParsing.FilterGrammar.FilterNode** _Dest) {
      int byteCount;
      FilterParsing.FilterGrammar.FilterNode** start;
      int count = (int)((nint)_Last - (nint)_First >> 2);
      byteCount = count * 4;
      start = (FilterParsing.FilterGrammar.FilterNode**)((nint)_Dest - byteCount);
      if (count > 0) {
	 memmove_s(start, (uint)byteCount, _First, (uint)byteCount);
      }
      return start;
   }

   /// <summary>
   /// Overlap-tolerant copy of [_First, _Last) to _Ptr, returning the end of the written block.
   /// </summary>
   internal static unsafe boost.spirit.impl.FilterGrammarHelperBase**
   MoveSpiritNodesForward (std.FilterGrammarHelperPointerVector* allocator, boost.spirit.impl.FilterGrammarHelperBase** _First, boost.spirit.impl.FilterGrammarHelperBase** _Last, boost.spirit.impl.FilterGrammarHelperBase** _Ptr) {
      int byteCount;
      uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
      byteCount = (int)count * 4;
      nint end = byteCount + (nint)_Ptr;
      if (count > 0u) {
         memmove_s(_Ptr, (uint)byteCount, _First, (uint)byteCount);
      }
      return (boost.spirit.impl.FilterGrammarHelperBase**)end;
   }

   /// <summary>
   /// Places the range so it ends at _Dest and returns its start; an empty range returns _Dest.
   /// </summary>
   internal static unsafe boost.spirit.impl.FilterGrammarHelperBase**
   MoveSpiritNodesBackward (boost.spirit.impl.FilterGrammarHelperBase** _First, boost.spirit.impl.FilterGrammarHelperBase** _Last, boost.spirit.impl.FilterGrammarHelperBase** _Dest) {
      int byteCount;
      boost.spirit.impl.FilterGrammarHelperBase** start;
      int count = (int)((nint)_Last - (nint)_First >> 2);
      byteCount = count * 4;
      start = (boost.spirit.impl.FilterGrammarHelperBase**)((nint)_Dest - byteCount);
      if (count > 0) {
	 memmove_s(start, (uint)byteCount, _First, (uint)byteCount);
      }
      return start;
   }

   /// <summary>
   /// Here the embedded optional parser starts 8 bytes in, not 4 as for the other concrete parsers.
   /// </summary>
   internal static unsafe boost.spirit.ParseMatch*
   ScanSpiritOptional (boost.spirit.impl.ConcreteOptionalParser* parser, boost.spirit.ParseMatch* result, boost.spirit.Scanner* scan) {
      MatchOptionalLiteral(result, (boost.spirit.OptionalParser*)((nint)parser + 8), scan, (boost.spirit.ScannerBase*)scan);
      return result;
   }

   /// <summary>
   /// The group parser is embedded 4 bytes in, and MatchGroupLiteral writes the match into result.
   /// </summary>
   internal static unsafe boost.spirit.ParseMatch*
   ScanSpiritGroup (boost.spirit.impl.ConcreteGroupParser* parser, boost.spirit.ParseMatch* result, boost.spirit.Scanner* scan) {
      MatchGroupLiteral((boost.spirit.GroupParser*)((nint)parser + 4), result, scan);
      return result;
   }

   /// <summary>
   /// Returns null whatever type is asked for.
   /// </summary>
   internal static unsafe void*
   GetSpiritTypeIdStubAlt (boost.detail.bth* owner, type_info* type) {
      return null;
   }

   /// <summary>
   /// Compares only the 32-bit values at offset 4 of each key and returns true when they differ.
   /// Unlike IsNotEqualIterator, it makes no container check.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static unsafe bool
   IsDifferentKey (std.bti* key, std.bti* _Right) {
      return (byte)((byte)(*(int*)((nint)key + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) == 0 ? 1 : 0) != 0;
   }

   /// <summary>
   /// The locale is held 4 bytes into the predicate and is released through ReleaseLocale.
   /// </summary>
   internal static unsafe void
   ReleaseLocaleFacet (boost.algorithm.detail.is_classifiedF* predicate) {
      ReleaseLocale((std.locale*)((nint)predicate + 4));
   }

   internal static unsafe void
   RegisterExitHandler () {
      // Registers EmptyExitHandler to run at process exit.
      _atexit_m((delegate*<void>)(&EmptyExitHandler));
   }

   /// <summary>
   /// Converts a 64-bit time value to local broken-down time with the CRT _localtime64. The
   /// returned tm lives in a CRT-owned buffer that later calls reuse.
   /// </summary>
   internal static unsafe tm*
   ToLocalTime2 (long* _Time) {
      return _localtime64(_Time);
   }

   /// <summary>
   /// Converts a 64-bit time value to UTC broken-down time with the CRT _gmtime64, which uses the
   /// same kind of shared result buffer.
   /// </summary>
   internal static unsafe tm*
   ToUniversalTime2 (long* _Time) {
      return _gmtime64(_Time);
   }

   /// <summary>
   /// Unlocks and then destroys the held SAFEARRAY; unlocking comes first because a locked array
   /// cannot be destroyed. The field is cleared only when both calls succeed with a nonnegative
   /// HRESULT, so after a failure it still holds the array. A zero field is left alone.
   /// </summary>
   internal static unsafe void
   DestroySafeArray (ATL.SafeArrayAccessor* accessor) {
      uint array = (uint)(*(int *)accessor);
      if (array != 0u && SafeArrayUnlock(array) >= 0 && SafeArrayDestroy(*(int*)accessor) >= 0) {
	 *(int *)accessor = 0;
      }
   }

   /// <summary>
   /// Returns the raw array pointer stored as the holder's first field.
   /// </summary>
   internal static unsafe ATL.SafeArrayElement*
   GetSafeArrayHandle (ATL.SafeArrayHolder* holder) {
      return (ATL.SafeArrayElement*)*(int*)holder;
   }

   /// <summary>
   /// Starts the wrapper empty, then copies psaSrc into it with CopyFromSafeArray. A negative
   /// HRESULT is turned into an exception through ThrowHResult; on success the wrapper is returned.
   /// </summary>
   internal static unsafe ATL.SafeArrayWrapper*
   CopySafeArray (ATL.SafeArrayWrapper* wrapper, tagSAFEARRAY* psaSrc) {
      *(int *)wrapper = 0;
      int result = CopyFromSafeArray(wrapper, psaSrc);
      if (result < 0) {
	 ThrowHResult(result);
      }
      return wrapper;
   }

   /// <summary>
   /// Same unlock-then-destroy sequence as DestroySafeArray; the field is cleared only when both
   /// steps succeed.
   /// </summary>
   internal static unsafe void
   ReleaseSafeArray (ATL.SafeArrayWrapper* wrapper) {
      uint array = (uint)(*(int *)wrapper);
      if (array != 0u && SafeArrayUnlock(array) >= 0 && SafeArrayDestroy(*(int*)wrapper) >= 0) {
	 *(int *)wrapper = 0;
      }
   }

   /// <summary>
   /// Same sequence, but the first failing HRESULT is returned. An empty wrapper returns 0, and on
   /// success the destroy result is returned with the field cleared.
   /// </summary>
   internal static unsafe int
   TryDestroySafeArray (ATL.SafeArrayWrapper* wrapper) {
      int result = 0;
      uint array = (uint)(*(int *)wrapper);
      if (array != 0u) {
         result = SafeArrayUnlock(array);
	 if (result >= 0) {
            result = SafeArrayDestroy(*(int*)wrapper);
	    if (result >= 0) {
               *(int*)wrapper = 0;
	    }
	 }
      }
      return result;
   }

   /// <summary>
   /// Reads the element type with SafeArrayGetVartype and returns any failure code unchanged. On
   /// success, a type of 13 becomes 9 when the feature flags at offset 2 have both bits 64 and 1024
   /// set. Any other type, a null pvtType or a null array leaves the reported value as it is.
   /// </summary>
   internal static unsafe int
   GetSafeArrayVartype (tagSAFEARRAY* psaArray, ushort* pvtType) {
      int result = SafeArrayGetVartype(psaArray, pvtType);
      if (result < 0) {
         return result;
      }
      if (pvtType != null) {
         if (*pvtType == 13) {
            if (psaArray != null) {
               ushort features = *(ushort *)((nint)psaArray + 2);
               if ((ushort)(features & 64) != 0 && (ushort)(features & 1024) != 0) {
                  *(short*)pvtType = 9;
               }
            }
         }
      }
      return result;
   }
}
