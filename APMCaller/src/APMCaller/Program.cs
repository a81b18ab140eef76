/*
 * Runs the dialog: the address of an owner on the stack goes to the form and to a message filter
 * that is registered only while Application.Run lasts.
 */
using System;
using System.Windows.Forms;

namespace APMCaller
{
 static class Program
 {
   [STAThread]
   unsafe static void Main()
   {
     TLSOwner lLSOwner = new TLSOwner();
     TfrmDoCaller lfrmDoCaller = new TfrmDoCaller(&lLSOwner);
     // If set-up fails, the program ends with no filter and no loop.
     if(!lfrmDoCaller.LSInitializeComponent())
       return;
     LSPreMessage lPreMessage = new LSPreMessage(&lLSOwner, lfrmDoCaller);
     Application.AddMessageFilter(lPreMessage);
     Application.Run(lfrmDoCaller);
     Application.RemoveMessageFilter(lPreMessage);
     lPreMessage.Dispose();
   }
 }
}
