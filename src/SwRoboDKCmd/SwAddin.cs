using System.Collections;
using System.Windows.Forms;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SolidWorks.Interop.swpublished;
using SwAltaVoCmd;
using SwRoboDKCmd.Forms;
using ToolsRoboDKSW;

namespace SwRoboDKCmd
{
    /// <summary>
    /// The add-in that SolidWorks loads: it adds the RoboDK menu items, shows the page of the
    /// chosen command, opens the settings and keeps an event handler for each open part and
    /// drawing.
    /// </summary>
    public class SwAddin : ISwAddin
    {
        #region Local Variables
        ISldWorks iSwApp = null;
        SldWorks SwEventPtr = null;
        int addinID = 0;
        RoboDKPMPage ppage = null;

        /// <summary>
        /// Event handler of each open document, keyed by the document.
        /// </summary>
        Hashtable openDocs = new Hashtable();

        /// <summary>
        /// Each menu item's name and the callback method that a click on it calls.
        /// </summary>
        static readonly string[,] menuItems = new string[,]
        {
            { "Auto Setup", "AutoSetup" },
            { "Load Points", "LoadPoints" },
            { "Load Curves", "LoadCurves" },
            { "Settings", "Settings" },
        };
        #endregion

        #region Properties
        public ISldWorks SwApp
        {
            get { return iSwApp; }
        }

        public Hashtable OpenDocs
        {
            get { return openDocs; }
        }
        #endregion

        #region ISwAddin Implementation
        public bool ConnectToSW(object ThisSW, int cookie)
        {
            iSwApp = (ISldWorks)ThisSW;
            addinID = cookie;
            iSwApp.SetAddinCallbackInfo2(0, this, addinID);
            for (int i = 0; i < menuItems.GetLength(0); i++)
            {
                iSwApp.AddMenuItem5((int)swDocumentTypes_e.swDocPART, addinID, menuItems[i, 0], -1, menuItems[i, 1], "", menuItems[i, 0], null);
            }
            ppage = new RoboDKPMPage(this);
            SwEventPtr = (SldWorks)iSwApp;
            SwEventPtr.DocumentLoadNotify2 += new DSldWorksEvents_DocumentLoadNotify2EventHandler(OnDocLoad);
            return true;
        }

        /// <summary>
        /// Removes the menu items and the load event, and detaches every open document.
        /// </summary>
        public bool DisconnectFromSW()
        {
            for (int i = 0; i < menuItems.GetLength(0); i++)
            {
                iSwApp.RemoveMenu((int)swDocumentTypes_e.swDocPART, menuItems[i, 0], menuItems[i, 1]);
            }
            SwEventPtr.DocumentLoadNotify2 -= new DSldWorksEvents_DocumentLoadNotify2EventHandler(OnDocLoad);
            foreach (DocumentEventHandler docHandler in new ArrayList(openDocs.Values))
            {
                docHandler.DetachEventHandlers();
            }
            return true;
        }
        #endregion

        #region UI Callbacks
        public void AutoSetup()
        {
            ppage.Show("Auto Setup");
        }

        public void LoadPoints()
        {
            ppage.Show("Load Points");
        }

        public void LoadCurves()
        {
            ppage.Show("Load Curves");
        }

        /// <summary>
        /// Opens the settings stored in the INI file in the settings dialog, and saves them only
        /// when the dialog ends with OK.
        /// </summary>
        public void Settings()
        {
            Options opts = new Options(CompType.UNSET);
            opts.INI_LoadSettings();
            FormSettings frmSettings = new FormSettings(opts);
            if (frmSettings.ShowDialog() == DialogResult.OK)
            {
                opts.INI_SaveSettings();
            }
            frmSettings.Dispose();
        }
        #endregion

        #region Event Methods
        int OnDocLoad(string docTitle, string docPath)
        {
            ModelDoc2 modDoc = (ModelDoc2)iSwApp.GetOpenDocumentByName(docPath);
            if (modDoc != null && !openDocs.Contains(modDoc))
            {
                AttachModelDocEventHandler(modDoc);
            }
            return 0;
        }

        /// <summary>
        /// Keeps an event handler for a part or a drawing; other documents are not tracked.
        /// </summary>
        bool AttachModelDocEventHandler(ModelDoc2 modDoc)
        {
            DocumentEventHandler docHandler;
            switch (modDoc.GetType())
            {
                case (int)swDocumentTypes_e.swDocPART:
                    docHandler = new PartEventHandler(modDoc, this);
                    break;
                case (int)swDocumentTypes_e.swDocDRAWING:
                    docHandler = new DrawingEventHandler(modDoc, this);
                    break;
                default:
                    return false;
            }
            docHandler.AttachEventHandlers();
            openDocs.Add(modDoc, docHandler);
            return true;
        }

        /// <summary>
        /// Drops a document whose handler has detached from the table of open documents.
        /// </summary>
        public void DetachModelEventHandler(ModelDoc2 modDoc)
        {
            openDocs.Remove(modDoc);
        }
        #endregion
    }
}
