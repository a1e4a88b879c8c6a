using System;

internal class TimerDelayHandle : IDisposable
{
    private unsafe TimerDelay* m_ptr;

    /// <summary>
    /// Cleans up the native delay object before deleting it; the pointer is reset so a second call
    /// does nothing.
    /// </summary>
    private unsafe void release() { if (null != m_ptr) { Module1.DestroyTimerDelay(m_ptr); Module1.delete(m_ptr); m_ptr = null; } }
    protected virtual unsafe void Dispose(bool disposing) { if (disposing) {  if (null != m_ptr) { Module1.DestroyTimerDelay(m_ptr); Module1.delete(m_ptr); m_ptr = null; } } }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    public unsafe TimerDelayHandle(TimerDelay* ptr) => m_ptr = ptr;
    public unsafe TimerDelay* op_MemberSelection() => m_ptr;
}
