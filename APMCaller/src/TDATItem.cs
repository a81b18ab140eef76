/*
 * Adds disposal to tag_TDATItem by releasing its four string buffers through Module1.FreeBuffer.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable 0169 // remove warning that a field is never used.

public class TDATItem : tag_TDATItem, IDisposable
{
  /// <summary>
  /// Each pointer is set to null after it is freed, so calling Dispose again frees nothing twice.
  /// </summary>
  private unsafe void FreeBuffers()
  {
    if(pName != null) Module1.FreeBuffer(pName);
    pName = null;
    if(pFileName != null) Module1.FreeBuffer(pFileName);
    pFileName = null;
    if(pszPara1 != null) Module1.FreeBuffer(pszPara1);
    pszPara1 = null;
    if(pszPara2 != null) Module1.FreeBuffer(pszPara2);
    pszPara2 = null;
  }

  protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if(disposing)
    {
      FreeBuffers();
    }
  }

  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize(this);
  }
}
