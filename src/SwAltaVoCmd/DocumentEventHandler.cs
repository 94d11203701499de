using System.Collections;
using SolidWorks.Interop.sldworks;
using SwRoboDKCmd;

namespace SwAltaVoCmd
{
    #region Document Event Class
    /// <summary>
    /// Base of the document event handlers: keeps the document, a DocView for each of its model
    /// views, and the add-in whose table of open documents holds it.
    /// </summary>
    public class DocumentEventHandler
    {
        protected ModelDoc2 document;
        protected SwAddin userAddin;

        /// <summary>
        /// DocView of each tracked model view, keyed by the view.
        /// </summary>
        protected Hashtable openModelViews = new Hashtable();

        public DocumentEventHandler(ModelDoc2 modDoc, SwAddin addin)
        {
            document = modDoc;
            userAddin = addin;
        }

        /// <summary>
        /// Hooks a DocView to each model view; the subclasses also hook the document's events.
        /// </summary>
        public virtual bool AttachEventHandlers()
        {
            ModelView mView = (ModelView)document.GetFirstModelView();
            while (mView != null)
            {
                DocView dView = new DocView(userAddin, mView, this);
                mView.DestroyNotify2 += new DModelViewEvents_DestroyNotify2EventHandler(dView.OnDestroy);
                mView.RepaintNotify += new DModelViewEvents_RepaintNotifyEventHandler(dView.OnRepaint);
                openModelViews.Add(mView, dView);
                mView = (ModelView)mView.GetNext();
            }
            return true;
        }

        /// <summary>
        /// Lets go of every view and drops the document from the add-in's table; the subclasses
        /// also unhook the document's events.
        /// </summary>
        public virtual bool DetachEventHandlers()
        {
            foreach (ModelView mView in new ArrayList(openModelViews.Keys))
            {
                DetachModelViewEventHandler(mView);
            }
            userAddin.DetachModelEventHandler(document);
            return true;
        }

        /// <summary>
        /// Unhooks the view's DocView and stops tracking the view.
        /// </summary>
        public bool DetachModelViewEventHandler(ModelView mView)
        {
            DocView dView = (DocView)openModelViews[mView];
            mView.DestroyNotify2 -= new DModelViewEvents_DestroyNotify2EventHandler(dView.OnDestroy);
            mView.RepaintNotify -= new DModelViewEvents_RepaintNotifyEventHandler(dView.OnRepaint);
            openModelViews.Remove(mView);
            return true;
        }
    }
    #endregion
}
