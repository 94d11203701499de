/*
 * Subscribes to destroy and selection notifications from part and drawing documents, and to
 * destroy notifications for model views, on top of a base handler that holds the document and
 * add-in. Each document handler casts the base's document to its concrete type in the constructor.
 * It adds its own delegates before letting the base attach, and removes them before letting the
 * base detach. A document's destroy notification detaches this handler, and a view's destroy
 * notification hands the view back to its parent handler for removal.
 */
using System.Windows.Forms;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using ToolsRoboDKSW;
using SwRoboDKCmd;

namespace SwAltaVoCmd
{
    #region Part Event Class
    /// <summary>
    /// Part Document Event handler class.
    /// </summary>
    public class PartEventHandler : DocumentEventHandler
    {
        /// <summary>
        /// Same document as the base's, held as a part so the part-only events can be reached; set
        /// by casting in the constructor.
        /// </summary>
        PartDoc doc;
        public PartEventHandler(ModelDoc2 modDoc, SwAddin addin) : base(modDoc, addin)
        {
            doc = (PartDoc)document;
        }

        public override bool AttachEventHandlers()
        {
            doc.DestroyNotify += new DPartDocEvents_DestroyNotifyEventHandler(OnDestroy);
            doc.NewSelectionNotify += new DPartDocEvents_NewSelectionNotifyEventHandler(OnNewSelection);
            return base.AttachEventHandlers();
        }

        public override bool DetachEventHandlers()
        {
            // A freshly created delegate still removes the earlier subscription, because delegate
            // removal matches on target object and method.
            doc.DestroyNotify -= new DPartDocEvents_DestroyNotifyEventHandler(OnDestroy);
            doc.NewSelectionNotify -= new DPartDocEvents_NewSelectionNotifyEventHandler(OnNewSelection);
            return base.DetachEventHandlers();
        }

        public int OnDestroy()
        {
            // Unhooks this handler from the closing document so it does not stay subscribed; the
            // result is 0 in every case.
            DetachEventHandlers();
            return 0;
        }

        public int OnNewSelection()
        {
            // No action is taken on a new selection.
            return 0;
        }
    }
    #endregion

    #region Drawing Event Class
    /// <summary>
    /// Drawing Document Event handler class.
    /// </summary>
    public class DrawingEventHandler : DocumentEventHandler
    {
        DrawingDoc doc;
        public DrawingEventHandler(ModelDoc2 modDoc, SwAddin addin) : base(modDoc, addin)
        {
            doc = (DrawingDoc)document;
        }

        public override bool AttachEventHandlers()
        {
            doc.DestroyNotify += new DDrawingDocEvents_DestroyNotifyEventHandler(OnDestroy);
            doc.NewSelectionNotify += new DDrawingDocEvents_NewSelectionNotifyEventHandler(OnNewSelection);
            return base.AttachEventHandlers();
        }

        public override bool DetachEventHandlers()
        {
            // Mirrors the part handler: its own delegates are removed first, then the base's.
            doc.DestroyNotify -= new DDrawingDocEvents_DestroyNotifyEventHandler(OnDestroy);
            doc.NewSelectionNotify -= new DDrawingDocEvents_NewSelectionNotifyEventHandler(OnNewSelection);
            return base.DetachEventHandlers();
        }

        public int OnDestroy()
        {
            DetachEventHandlers();
            return 0;
        }

        public int OnNewSelection()
        {
            return 0;
        }
    }
    #endregion

    #region View Event Class
    /// <summary>
    /// View Event handler class.
    /// </summary>
    public class DocView
    {
        ISldWorks iSwApp;
        SwAddin userAddin;
        ModelView mView;
        /// <summary>
        /// Document handler that created this view wrapper; it is asked to drop the view when the
        /// view is destroyed.
        /// </summary>
        DocumentEventHandler parent;

        public DocView(SwAddin addin, IModelView mv, DocumentEventHandler doc)
        {
            userAddin = addin;
            mView = (ModelView)mv;
            iSwApp = userAddin.SwApp;
            parent = doc;
        }

        #region View Event Handlers

        public int OnDestroy(int destroyType)
        {
            // A view that is only hidden, not closed, keeps its handlers attached.
            if (destroyType == (int)swDestroyNotifyType_e.swDestroyNotifyHidden)
            {
                return 0;
            }
            parent.DetachModelViewEventHandler(mView);
            return 0;
        }

        /// <summary>
        /// No repaint handling; the result is 0 for any repaint type.
        /// </summary>
        public int OnRepaint(int repaintType)
        {
            return 0;
        }
        #endregion //Event Handlers
    }
    #endregion //View Event Class
}
