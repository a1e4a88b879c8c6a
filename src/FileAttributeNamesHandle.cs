using System;

internal partial class FileAttributeNamesHandle : IDisposable
{
    private unsafe FileAttributesNames* m_ptr;

    /// <summary>
    /// The attribute names are released only when Dispose is called explicitly.
    /// </summary>
    protected virtual void Dispose(bool disposing) { if (disposing) { release(); } }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    public unsafe FileAttributeNamesHandle(FileAttributesNames* ptr) => m_ptr = ptr;
    public unsafe FileAttributesNames* op_MemberSelection() => m_ptr;
}

internal partial class FileAttributeNamesHandle
{
    private unsafe void release()
    {
        throw new NotImplementedException();
    }
}
