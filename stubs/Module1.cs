// Stand-in for the native runtime of APMCaller: the C++ half of the original mixed-mode assembly
// (Module1's functions and the TLS* types) is not among the sources. Only the members that the
// program calls are here. The pages are this machine's own (localhost), handed to explorer.exe;
// the licence service is not rebuilt: the product is never registered and registration is refused.
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public struct TLSOwner { public int m_nRefCount; }
public struct TLSFile { }
public struct TLSSkin { }
public struct TLSUserConfig { }
public struct TLSTools { }
public struct TLSStringList { }
public struct TLSErrHandler { }
public struct HWND__ { }

public unsafe class tag_TDATItem
{
  public char* pName;
  public char* pFileName;
  public char* pszPara1;
  public char* pszPara2;
}

public static unsafe class Module1
{
  private const string HOMEPAGE = "http://localhost/";
  private static IntPtr s_pPwInPlain, s_pPwHide, s_pAddUser, s_pProgramName, s_pRegistrationPage, s_pDsgvoPage;

  public static void TLSOwner_AttachIMessageFilter(TLSOwner* pLSOwner)
  {
    pLSOwner->m_nRefCount++;
  }

  public static void TLSOwner_RemoveIMessageFilter(TLSOwner* pLSOwner)
  {
    pLSOwner->m_nRefCount--;
  }

  public static void FreeBuffer(void* pBuffer)
  {
    Marshal.FreeHGlobal((IntPtr)pBuffer);
  }

  // Each text is allocated once and stays valid for the run, as the native strings did.
  private static char* Text(ref IntPtr pText, string aText)
  {
    if(pText == IntPtr.Zero) pText = Marshal.StringToHGlobalUni(aText);
    return (char*)pText;
  }

  public static char* XLS_TXT_PW_IN_PLAIN(TLSOwner* pLSOwner)
  {
    return Text(ref s_pPwInPlain, "Kennwort im Klartext anzeigen");
  }

  public static char* XLS_TXT_PW_HIDE(TLSOwner* pLSOwner)
  {
    return Text(ref s_pPwHide, "Kennwort verbergen");
  }

  public static char* XLS_TXT_BZN_ADDUSER(TLSOwner* pLSOwner)
  {
    return Text(ref s_pAddUser, "Benutzer anlegen");
  }

  public static char* XLS_PROGRAM_NAME(TLSOwner* pLSOwner, HWND__* hWndParent, bool A_2)
  {
    return Text(ref s_pProgramName, "APMCaller");
  }

  public static char* XLS_TXT_REGISTRATIONSPAGE(TLSOwner* pLSOwner, HWND__* hWndParent)
  {
    return Text(ref s_pRegistrationPage, HOMEPAGE + "register");
  }

  public static char* XLS_TXT_DSGVOPAGE(TLSOwner* pLSOwner, HWND__* hWndParent)
  {
    return Text(ref s_pDsgvoPage, HOMEPAGE + "dsgvo");
  }

  // explorer.exe hands the address to the browser and ends.
  private static void OpenPage(string aUrl)
  {
    ProcessStartInfo lInfo = new ProcessStartInfo("explorer.exe", aUrl);
    lInfo.UseShellExecute = false;
    using(Process lProcess = Process.Start(lInfo)) lProcess.WaitForExit();
  }

  public static void ShowWebPage(TLSOwner* pLSOwner, char* pszUrl, bool A_2)
  {
    OpenPage(pszUrl == null ? HOMEPAGE : new String(pszUrl));
  }

  public static void ShowDonationPage(TLSOwner* pLSOwner, HWND__* hWndParent, char* pszProgramName, bool A_3, bool A_4)
  {
    OpenPage(HOMEPAGE + "spenden?program=" + Uri.EscapeDataString(new String(pszProgramName)));
  }

  public static void ShowAboutBox(TLSOwner* pLSOwner, HWND__* hWndParent, char* pszTitle, bool A_3)
  {
    MessageBox.Show(new String(XLS_PROGRAM_NAME(pLSOwner, hWndParent, false)) + "\nVersion " + typeof(Module1).Assembly.GetName().Version,
      new String(pszTitle));
  }

  public static void jfx(TLSOwner* pLSOwner, HWND__* hWndParent, bool A_2)
  {
    Console.WriteLine("Registration refused: the licence service is not available.");
  }

  public static bool FLS_IS_FREEWARE_COMMERCIAL_REGOK(TLSOwner* pLSOwner, sbyte* pProductID, bool A_2)
  {
    return false;
  }
}
