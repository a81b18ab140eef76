/*
 * Holds two native pointers and releases them through Module1 on Dispose: the string list is
 * deleted, while the owner is passed to TLSOwner_RemoveIMessageFilter instead.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public partial class LSMessageFilter : IMessageFilter, IDisposable
{
    private APMPGUI.GUIDlgCryptAby FOwner;
    private unsafe TLSStringList* m_pDropStringList;
    private unsafe TLSOwner* m_pLSOwner;

    private unsafe void ReleaseNativeResources()
    {
        if (this.m_pDropStringList != null)
        {
            Module1.TLSStringList_Delete(this.m_pDropStringList);
        }
        // Nulling each pointer after release makes a repeated Dispose skip both native calls.
        this.m_pDropStringList = null;
        if (this.m_pLSOwner != null)
        {
            Module1.TLSOwner_RemoveIMessageFilter(this.m_pLSOwner);
        }
        this.m_pLSOwner = null;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // With disposing false, nothing is released.
        if (disposing)
        {
            this.ReleaseNativeResources();
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }
}
