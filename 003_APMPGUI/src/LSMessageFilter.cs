/*
 * Windows Forms message filter holding two native pointers, which are released through the
 * standard dispose pattern.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

public partial class LSMessageFilter: System.Windows.Forms.IMessageFilter, System.IDisposable
{
    private APMPGUI.GUIDlgCryptAby FOwner;
    private unsafe TLSStringList* m_pDropStringList;
    private unsafe TLSOwner* m_pLSOwner;

    private unsafe void ReleaseNativeResources()
    {
        if (m_pDropStringList != null)
        {
            Module1.TLSStringList_Delete(m_pDropStringList);
        }
        // Nulling each pointer after release makes a repeated call skip the native delete and
        // removal.
        m_pDropStringList = null;
        if (m_pLSOwner != null)
        {
            Module1.TLSOwner_RemoveIMessageFilter(m_pLSOwner);
        }
        m_pLSOwner = null;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Native pointers are released only when this is called with true, as Dispose() does.
        if (disposing)
        {
            ReleaseNativeResources();
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        System.GC.SuppressFinalize(this);
    }
}
