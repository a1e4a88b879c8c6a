/*
 * Wraps a GC handle kept as a 32-bit integer inside a native object. Copying allocates a second
 * handle to the same managed target, so each copy frees its own handle; destroying frees the
 * handle and zeroes the slot.
 */
using System;
using System.Windows.Forms;
using boost;
using Microsoft.VisualC;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[StructLayout(LayoutKind.Sequential, Size = 4)]
[DebugInfoInPDB]
[NativeCppClass]
[MiscellaneousBits(65)]
internal struct GcHandleWrapper
{
  [SpecialName]
  public static unsafe void CopyAssign(GcHandleWrapper* self, GcHandleWrapper* param1)
  {
    IntPtr hglobal1 = new IntPtr(*(int*) param1);
    GCHandle hglobal2 = (GCHandle) hglobal1;
    IntPtr handle = (IntPtr) GCHandle.Alloc(hglobal2.Target);
    *(int*) self = handle.ToInt32();
  }

  [SpecialName]
  public static unsafe void Destroy(GcHandleWrapper* self)
  {
    IntPtr hglobal = new IntPtr(*(int*) self);
    GCHandle gcHandle = (GCHandle) hglobal;
    gcHandle.Free();
    *(int*) self = 0;
  }
}
