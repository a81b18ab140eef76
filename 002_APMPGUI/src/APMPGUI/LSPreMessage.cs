/*
 * Links a native TLSOwner to a WaitFrm: the constructor registers this filter with the owner,
 * message 2035 makes the form show normally, and Dispose unregisters the filter.
 */
using System;
using System.Windows.Forms;

namespace APMPGUI
{
	public unsafe class LSPreMessage : IMessageFilter, IDisposable
	{
		private TLSOwner* m_pLSOwner;

		private WaitFrm m_pOwner;
		public LSPreMessage(TLSOwner* pLSOwner, WaitFrm pOwner)
		{
			this.m_pLSOwner = pLSOwner;
			if (this.m_pLSOwner != null)
			{
				Module1.TLSOwner_AttachIMessageFilter(this.m_pLSOwner);
			}
			this.m_pOwner = pOwner;
		}
		private void ReleaseOwner()
		{
			if (this.m_pLSOwner != null)
			{
				Module1.TLSOwner_RemoveIMessageFilter(this.m_pLSOwner);
			}
			// Clearing the pointer makes a later Dispose skip the native removal call.
			this.m_pLSOwner = null;
		}
		public virtual bool PreFilterMessage(ref Message m)
		{
			bool handled = false;
			// Returning true consumes message 2035, so it is not dispatched any further.
			if (m.Msg == 2035)
			{
				handled = true;
				this.m_pOwner.DoShowNormal();
			}
			return handled;
		}
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.ReleaseOwner();
			}
		}
		public void Dispose()
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
