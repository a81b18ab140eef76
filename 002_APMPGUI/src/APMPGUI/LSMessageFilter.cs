using System;
using System.Windows.Forms;
using CG.Animation;

namespace APMPGUI
{
  public class LSMessageFilter : IMessageFilter, IDisposable
  {
    private GUIDlgSafe FOwner;
    private unsafe TLSOwner* m_pLSOwner;

    public unsafe LSMessageFilter(TLSOwner* pLSOwner, GUIDlgSafe aOwner)
    {
      this.m_pLSOwner = pLSOwner;
      // A null owner is accepted and never passed to TLSOwner_AttachIMessageFilter or
      // TLSOwner_RemoveIMessageFilter.
      if (this.m_pLSOwner != null)
      {
        Module1.TLSOwner_AttachIMessageFilter(this.m_pLSOwner);
      }
      this.FOwner = aOwner;
    }

    public virtual bool PreFilterMessage(ref Message m)
    {
      bool result;
      if (m.Msg == 2035)
      {
        // Returning true consumes message 2035, so it is not dispatched further.
        result = true;
        this.FOwner.DoShowNormal();
      }
      else
      {
        result = false;
      }
      return result;
    }

    private unsafe void ReleaseOwner()
    {
      if (this.m_pLSOwner != null)
      {
        Module1.TLSOwner_RemoveIMessageFilter(this.m_pLSOwner);
      }
      // Clearing the pointer makes a repeated Dispose skip TLSOwner_RemoveIMessageFilter, so each
      // TLSOwner_AttachIMessageFilter gets at most one TLSOwner_RemoveIMessageFilter.
      this.m_pLSOwner = null;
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
      GC.SuppressFinalize(this);
    }

  }

}
