/*
 * Wraps a Graphics object and disposes it along with the wrapper. op_MemberSelection and
 * GetGraphics return the same object, and valid reports whether one is held.
 */
using System;
using System.Drawing;

namespace msclr
{
    internal class GraphicsHandle : IDisposable
    {
        private Graphics m_handle;

        public GraphicsHandle(Graphics _ptr) => m_handle = _ptr;
        public Graphics op_MemberSelection() => m_handle;

        private void release()
        {
            // A null Graphics is skipped, so wrapping null is allowed.
            if (null != m_handle)
                m_handle.Dispose();
        }

        private bool valid() => null != m_handle;

        protected virtual void Dispose(bool disposing)
        {
            // Dispose(false) leaves the Graphics alone.
            if (disposing)
                release();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public Graphics GetGraphics() => m_handle;
    }
}
