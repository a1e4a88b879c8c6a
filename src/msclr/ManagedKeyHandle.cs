using System;
using Microsoft.Win32;

namespace msclr
{
    /// <summary>
    /// Owns a RegistryKey and closes it on Dispose; an empty handle holds null.
    /// </summary>
    internal class ManagedKeyHandle : IDisposable
    {
        private RegistryKey m_handle;

        public ManagedKeyHandle() { }
        public ManagedKeyHandle(RegistryKey _ptr) => m_handle = _ptr;
        public RegistryKey op_MemberSelection() => m_handle;
        public RegistryKey op_Implicit() => m_handle;

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && null != m_handle)
                m_handle.Close();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
