using System;
using System.Collections.Generic;
using System.IO;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SwRoboDKCmd;

namespace Example
{
    /// <summary>
    /// Does the host's part: starts the SolidWorks stand-in, connects the add-in, opens each
    /// argument ending in .SLDPRT or .SLDDRW as a document and clicks every other one as a menu
    /// item, then closes the documents and disconnects.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            SldWorks swApp = new SldWorks();
            SwAddin addin = new SwAddin();
            addin.ConnectToSW(swApp, 1);
            List<string> docs = new List<string>();
            foreach (string arg in args)
            {
                string ext = Path.GetExtension(arg).ToUpperInvariant();
                if (ext == ".SLDPRT" || ext == ".SLDDRW")
                {
                    int errors = 0;
                    int warnings = 0;
                    int type = ext == ".SLDPRT" ? (int)swDocumentTypes_e.swDocPART : (int)swDocumentTypes_e.swDocDRAWING;
                    swApp.OpenDoc6(arg, type, 0, "", ref errors, ref warnings);
                    docs.Add(arg);
                }
                else
                {
                    swApp.ClickMenuItem(arg);
                }
            }
            Console.WriteLine("Documents tracked by the add-in: " + addin.OpenDocs.Count);
            foreach (string doc in docs)
            {
                swApp.CloseDoc(doc);
            }
            Console.WriteLine("Documents tracked after closing them: " + addin.OpenDocs.Count);
            addin.DisconnectFromSW();
        }
    }
}
