/*
 * Owns a native block that may hold an AbsolutePath at +4, present when its byte at +0 is nonzero.
 * Dispose(true) destroys that path only when present, clears the flag, frees the block and nulls
 * the pointer.
 */
using System;

internal class OwnedBoostHandle : IDisposable
{
    private unsafe boost.BoostNativeObject* m_ptr;

    /// <summary>
    /// The flag is checked so that an unset path is never destroyed.
    /// </summary>
    private unsafe void release() { if (null != m_ptr) { if (0 != *(byte*)m_ptr) { Module1.DestroyAbsolutePath((AbsolutePath*)((byte*)m_ptr + 4)); *(sbyte*)m_ptr = 0; } Module1.delete(m_ptr); m_ptr = null; } }
    protected virtual void Dispose(bool disposing) { if (disposing) { release(); } }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    public unsafe OwnedBoostHandle(boost.BoostNativeObject* ptr) => m_ptr = ptr;
    public unsafe boost.BoostNativeObject* op_PointerDereference() => m_ptr;
    public unsafe boost.BoostNativeObject* op_MemberSelection() => m_ptr;
}
