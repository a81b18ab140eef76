/*
 * Intercepts window message 2035 so a GUIDlgSafe owner shows itself normally, and pairs Module1's
 * attach call on a native TLSOwner pointer at construction with the matching remove call on
 * Dispose.
 */
using System;
using System.Windows.Forms;

namespace APMPGUI
{
	public class LSMessageFilter : IMessageFilter, IDisposable
	{
		private GUIDlgSafe FOwner;

		private unsafe TLSOwner* m_pLSOwner;

		public unsafe LSMessageFilter(TLSOwner* pLSOwner, GUIDlgSafe aOwner)
			: base()
		{
			m_pLSOwner = pLSOwner;
			if (m_pLSOwner != null)
			{
				Module1.TLSOwner_AttachIMessageFilter(m_pLSOwner);
			}
			FOwner = aOwner;
		}

		private unsafe void ReleaseOwner()
		{
			if (m_pLSOwner != null)
			{
				Module1.TLSOwner_RemoveIMessageFilter(m_pLSOwner);
			}
			// Clearing the pointer makes any later Dispose skip the remove call.
			m_pLSOwner = null;
		}

		public virtual bool PreFilterMessage(ref Message m)
		{
			bool result = false;
			if (m.Msg == 2035)
			{
				// Returning true consumes the message so it is not dispatched further.
				result = true;
				FOwner.DoShowNormal();
			}
			return result;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				ReleaseOwner();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
