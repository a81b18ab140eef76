/*
 * Intercepts a custom window message, 2035, before dispatch and has the wait form show itself
 * normally. The constructor attaches this filter through Module1 to the given TLSOwner, and
 * Dispose detaches it again.
 */
using System;
using Microsoft.Win32.SafeHandles;
using System.Windows.Forms;

namespace APMPGUI
{
    public class LSPreMessage : IMessageFilter, IDisposable
    {
        const int WM_SHOWLS = 2035;

        unsafe TLSOwner* m_pLSOwner;
        WaitFrm m_pOwner;

        public unsafe LSPreMessage(TLSOwner* pLSOwner, WaitFrm pOwner)
        {
            m_pLSOwner = pLSOwner;
            // A null owner pointer skips attaching, and cleanup applies the same check before
            // removing.
            if (m_pLSOwner != null)
            {
                Module1.TLSOwner_AttachIMessageFilter(m_pLSOwner);
            }
            m_pOwner = pOwner;
        }

        unsafe void CleanupUnmanagedResources()
        {
            if (m_pLSOwner != null)
            {
                Module1.TLSOwner_RemoveIMessageFilter(m_pLSOwner);
            }
            // Clearing the pointer makes any later cleanup call skip the removal.
            m_pLSOwner = null;
        }

        public virtual bool PreFilterMessage(ref Message m)
        {
            bool Result = false;

            switch (m.Msg)
            {
                case WM_SHOWLS:
                    {

                        // Returning true consumes the message; every other message returns false
                        // and is dispatched as usual.
                        Result = true;

                        m_pOwner.DoShowNormal();

                        break;
                    }
            };
            return Result;

        }

        protected virtual void Dispose(bool disposing)
        {
            // Detaching happens only on the disposing path.
            if (disposing)
            {
                CleanupUnmanagedResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }; // END class
};
