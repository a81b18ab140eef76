/*
 * Holds the owner and error-handler pointers together with the XML tag and attribute names.
 * Dispose clears the names and releases the owner through TLSOwner_RemoveIMessageFilter.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;

#pragma warning disable 0169 // remove warning that a field is never used.

public class TDATXML : IDisposable
{
  public unsafe TLSErrHandler* m_pLSErrHandler;
  public unsafe TLSOwner* m_pLSOwner;
  public string m_XmlNodeTag;
  public string m_XmlNodeTextAtt;
  public string m_XmlNodeTagAtt;
  public string m_XmlNodeIndexAtt;

  /// <summary>
  /// Nulling m_pLSOwner after the remove call makes a repeated Dispose skip that call;
  /// m_pLSErrHandler is left as it is.
  /// </summary>
  private unsafe void ReleaseMembers()
  {
    m_XmlNodeTag = null;
    m_XmlNodeTextAtt = null;
    m_XmlNodeTagAtt = null;
    m_XmlNodeIndexAtt = null;
    if(m_pLSOwner != null) Module1.TLSOwner_RemoveIMessageFilter(m_pLSOwner);
    m_pLSOwner = null;
  }

  protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if(disposing)
    {
      ReleaseMembers();
    }
  }

  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize(this);
  }
}
