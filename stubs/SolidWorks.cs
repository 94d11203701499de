// Stand-in for SolidWorks, the host CAD system that loads the add-in; it does not run here.
// It holds only the interop members that the add-in calls, with their real names and
// signatures, plus SldWorks.ClickMenuItem, which does what a user's click on a menu item does.
using System;
using System.Collections.Generic;
using System.IO;
using SolidWorks.Interop.swconst;

namespace SolidWorks.Interop.swconst
{
    public enum swDocumentTypes_e
    {
        swDocNONE = 0,
        swDocPART = 1,
        swDocASSEMBLY = 2,
        swDocDRAWING = 3,
    }

    public enum swDestroyNotifyType_e
    {
        swDestroyNotifyDestroy = 0,
        swDestroyNotifyHidden = 1,
    }

    public enum swPropertyManagerPageStatus_e
    {
        swPropertyManagerPage_CreationFailure = -1,
        swPropertyManagerPage_Okay = 0,
    }

    public enum swAddGroupBoxOptions_e
    {
        swGroupBoxOptions_Checkbox = 1,
        swGroupBoxOptions_Checked = 2,
        swGroupBoxOptions_Visible = 4,
        swGroupBoxOptions_Expanded = 8,
    }

    public enum swPropertyManagerPageControlLeftAlign_e
    {
        swControlAlign_LeftEdge = 1,
        swControlAlign_Indent = 2,
        swControlAlign_DoubleIndent = 3,
    }

    public enum swPropertyManagerPageControlType_e
    {
        swControlType_Label = 1,
        swControlType_Selectionbox = 9,
    }

    public enum swAddControlOptions_e
    {
        swControlOptions_Visible = 1,
        swControlOptions_Enabled = 2,
        swControlOptions_SmallGapAbove = 4,
    }

    public enum swPropertyManagerPageOptions_e
    {
        swPropertyManagerOptions_OkayButton = 1,
        swPropertyManagerOptions_CancelButton = 2,
    }

    public enum swSelectType_e
    {
        swSelEDGES = 1,
        swSelFACES = 2,
        swSelVERTICES = 3,
        swSelDATUMPOINTS = 6,
        swSelSKETCHPOINTS = 11,
        swSelREFCURVES = 23,
        swSelEXTSKETCHSEGS = 24,
        swSelEXTSKETCHPOINTS = 25,
        swSelHELIX = 26,
        swSelPOINTREFS = 41,
        swSelREFEDGES = 51,
        swSelMIDPOINTS = 59,
    }
}

namespace SolidWorks.Interop.swpublished
{
    /// <summary>
    /// What SolidWorks calls on an add-in when it loads and unloads it.
    /// </summary>
    public interface ISwAddin
    {
        bool ConnectToSW(object ThisSW, int Cookie);
        bool DisconnectFromSW();
    }

    /// <summary>
    /// Callback object of a PropertyManager page. The stand-in's page calls none of its methods,
    /// so it lists none.
    /// </summary>
    public interface IPropertyManagerPage2Handler9
    {
    }
}

namespace SolidWorks.Interop.sldworks
{
    // The stand-in never raises NewSelectionNotify or RepaintNotify; the add-in only hooks them.
#pragma warning disable 67
    public delegate int DSldWorksEvents_DocumentLoadNotify2EventHandler(string docTitle, string docPath);
    public delegate int DPartDocEvents_DestroyNotifyEventHandler();
    public delegate int DPartDocEvents_NewSelectionNotifyEventHandler();
    public delegate int DDrawingDocEvents_DestroyNotifyEventHandler();
    public delegate int DDrawingDocEvents_NewSelectionNotifyEventHandler();
    public delegate int DModelViewEvents_DestroyNotify2EventHandler(int DestroyType);
    public delegate int DModelViewEvents_RepaintNotifyEventHandler(int paintType);

    public interface ISldWorks
    {
        object CreatePropertyManagerPage(string Title, int Options, object Handler, ref int Errors);
        int SendMsgToUser2(string Message, int Icon, int Buttons);
        bool SetAddinCallbackInfo2(long ModuleHandle, object AddinCallbacks, int Cookie);
        int AddMenuItem5(int DocumentType, int Cookie, string MenuItem, int Position, string MenuCallback, string MenuEnableMethod, string HintString, object ImageList);
        bool RemoveMenu(int DocType, string MenuItemString, string CallbackFcnAndModule);
        object GetOpenDocumentByName(string DocumentName);
        ModelDoc2 OpenDoc6(string FileName, int Type, int Options, string Configuration, ref int Errors, ref int Warnings);
        void CloseDoc(string Name);
    }

    public interface ModelDoc2
    {
        int GetType();
        object GetFirstModelView();
        bool Visible { get; set; }
    }

    public interface PartDoc
    {
        event DPartDocEvents_DestroyNotifyEventHandler DestroyNotify;
        event DPartDocEvents_NewSelectionNotifyEventHandler NewSelectionNotify;
    }

    public interface DrawingDoc
    {
        event DDrawingDocEvents_DestroyNotifyEventHandler DestroyNotify;
        event DDrawingDocEvents_NewSelectionNotifyEventHandler NewSelectionNotify;
    }

    public interface IModelView
    {
        object GetNext();
    }

    public interface ModelView : IModelView
    {
        event DModelViewEvents_DestroyNotify2EventHandler DestroyNotify2;
        event DModelViewEvents_RepaintNotifyEventHandler RepaintNotify;
    }

    public interface IPropertyManagerPage2
    {
        string Title { get; set; }
        object AddGroupBox(int Id, string Caption, int Options);
        void Show();
    }

    public interface IPropertyManagerPageGroup
    {
        object AddControl2(int Id, short ControlType, string Caption, short LeftAlign, int Options, string Tip);
    }

    public interface IPropertyManagerPageLabel
    {
        string Caption { get; set; }
    }

    public interface IPropertyManagerPageSelectionbox
    {
        short Height { get; set; }
        void SetSelectionFilters(object Filters);
    }

    /// <summary>
    /// The application: keeps the open documents, the add-ins' callback objects and their menu
    /// items.
    /// </summary>
    public class SldWorks : ISldWorks
    {
        class MenuItem
        {
            public int DocumentType;
            public int Cookie;
            public string Name;
            public string Callback;
        }

        readonly Dictionary<string, Document> documents = new Dictionary<string, Document>();
        readonly Dictionary<int, object> callbacks = new Dictionary<int, object>();
        readonly List<MenuItem> menuItems = new List<MenuItem>();

        public event DSldWorksEvents_DocumentLoadNotify2EventHandler DocumentLoadNotify2;

        public object CreatePropertyManagerPage(string Title, int Options, object Handler, ref int Errors)
        {
            // The page is always reported as created here, whereas SolidWorks can return
            // swPropertyManagerPage_CreationFailure.
            Errors = (int)swPropertyManagerPageStatus_e.swPropertyManagerPage_Okay;
            return new PropertyManagerPage { Title = Title };
        }

        public int SendMsgToUser2(string Message, int Icon, int Buttons)
        {
            // The message is printed rather than shown in a message box, and 0 comes back whatever
            // buttons are asked for, whereas SolidWorks returns the button that the user pressed.
            Console.WriteLine(Message);
            return 0;
        }

        public bool SetAddinCallbackInfo2(long ModuleHandle, object AddinCallbacks, int Cookie)
        {
            callbacks[Cookie] = AddinCallbacks;
            return true;
        }

        public int AddMenuItem5(int DocumentType, int Cookie, string MenuItem, int Position, string MenuCallback, string MenuEnableMethod, string HintString, object ImageList)
        {
            // Position, the enable method, the hint and the image list are ignored here, so items
            // stay in the order they were added and are never greyed out by an enable callback.
            menuItems.Add(new MenuItem { DocumentType = DocumentType, Cookie = Cookie, Name = MenuItem, Callback = MenuCallback });
            return menuItems.Count - 1;
        }

        public bool RemoveMenu(int DocType, string MenuItemString, string CallbackFcnAndModule)
        {
            return menuItems.RemoveAll(m => m.DocumentType == DocType && m.Name == MenuItemString && m.Callback == CallbackFcnAndModule) > 0;
        }

        /// <summary>
        /// Calls the method that the menu item named was registered with on its add-in's callback
        /// object, as a click on it would.
        /// </summary>
        public void ClickMenuItem(string name)
        {
            MenuItem item = menuItems.Find(m => m.Name == name);
            if (item == null)
            {
                Console.WriteLine("There is no menu item \"" + name + "\".");
                return;
            }
            object target = callbacks[item.Cookie];
            target.GetType().GetMethod(item.Callback).Invoke(target, null);
        }

        public object GetOpenDocumentByName(string DocumentName)
        {
            Document doc;
            documents.TryGetValue(DocumentName, out doc);
            return doc;
        }

        /// <summary>
        /// Opens a part or a drawing under its file name (no file is read) and raises
        /// DocumentLoadNotify2. Any other type fails with Errors set to 1 (a generic error).
        /// </summary>
        public ModelDoc2 OpenDoc6(string FileName, int Type, int Options, string Configuration, ref int Errors, ref int Warnings)
        {
            Document doc;
            if (Type == (int)swDocumentTypes_e.swDocPART)
                doc = new PartDocument();
            else if (Type == (int)swDocumentTypes_e.swDocDRAWING)
                doc = new DrawingDocument();
            else
            {
                // Assemblies are refused here too, whereas SolidWorks opens them with
                // swDocASSEMBLY.
                Errors = 1;
                return null;
            }
            documents[FileName] = doc;
            if (DocumentLoadNotify2 != null)
                DocumentLoadNotify2(Path.GetFileName(FileName), FileName);
            return doc;
        }

        /// <summary>
        /// Destroys the document's view, then the document.
        /// </summary>
        public void CloseDoc(string Name)
        {
            Document doc = documents[Name];
            documents.Remove(Name);
            doc.View.RaiseDestroyNotify2(swDestroyNotifyType_e.swDestroyNotifyDestroy);
            doc.RaiseDestroyNotify();
        }
    }

    /// <summary>
    /// An open document with one model view. Hiding it hides its view.
    /// </summary>
    public abstract class Document : ModelDoc2
    {
        bool visible = true;
        internal readonly View View = new View();

        int ModelDoc2.GetType()
        {
            return this is PartDoc ? (int)swDocumentTypes_e.swDocPART : (int)swDocumentTypes_e.swDocDRAWING;
        }

        public object GetFirstModelView()
        {
            return View;
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible && !value)
                    View.RaiseDestroyNotify2(swDestroyNotifyType_e.swDestroyNotifyHidden);
                visible = value;
            }
        }

        internal abstract void RaiseDestroyNotify();
    }

    public class PartDocument : Document, PartDoc
    {
        public event DPartDocEvents_DestroyNotifyEventHandler DestroyNotify;
        public event DPartDocEvents_NewSelectionNotifyEventHandler NewSelectionNotify;

        internal override void RaiseDestroyNotify()
        {
            if (DestroyNotify != null)
                DestroyNotify();
        }
    }

    public class DrawingDocument : Document, DrawingDoc
    {
        public event DDrawingDocEvents_DestroyNotifyEventHandler DestroyNotify;
        public event DDrawingDocEvents_NewSelectionNotifyEventHandler NewSelectionNotify;

        internal override void RaiseDestroyNotify()
        {
            if (DestroyNotify != null)
                DestroyNotify();
        }
    }

    public class View : ModelView
    {
        public event DModelViewEvents_DestroyNotify2EventHandler DestroyNotify2;
        public event DModelViewEvents_RepaintNotifyEventHandler RepaintNotify;

        public object GetNext()
        {
            // Each document has exactly one view here, so the add-in's walk over the views stops
            // after the first one, whereas SolidWorks goes on to the document's other views.
            return null;
        }

        internal void RaiseDestroyNotify2(swDestroyNotifyType_e destroyType)
        {
            if (DestroyNotify2 != null)
                DestroyNotify2((int)destroyType);
        }
    }

    /// <summary>
    /// A PropertyManager page: keeps its title and groups and prints them on one line when shown.
    /// </summary>
    class PropertyManagerPage : IPropertyManagerPage2
    {
        readonly List<PageGroup> groups = new List<PageGroup>();

        public string Title { get; set; }

        public object AddGroupBox(int Id, string Caption, int Options)
        {
            PageGroup group = new PageGroup { Caption = Caption };
            groups.Add(group);
            return group;
        }

        public void Show()
        {
            Console.WriteLine("Page \"" + Title + "\" " + string.Join(" ", groups));
        }
    }

    class PageGroup : IPropertyManagerPageGroup
    {
        readonly List<object> controls = new List<object>();
        public string Caption;

        /// <summary>
        /// Adds a label or a selection box; other control types are not made (null).
        /// </summary>
        public object AddControl2(int Id, short ControlType, string Caption, short LeftAlign, int Options, string Tip)
        {
            object control = null;
            if (ControlType == (short)swPropertyManagerPageControlType_e.swControlType_Label)
                control = new PageLabel { Caption = Caption };
            else if (ControlType == (short)swPropertyManagerPageControlType_e.swControlType_Selectionbox)
                control = new PageSelectionbox();
            if (control != null)
                controls.Add(control);
            return control;
        }

        public override string ToString()
        {
            return "[" + Caption + "] " + string.Join(" | ", controls);
        }
    }

    class PageLabel : IPropertyManagerPageLabel
    {
        public string Caption { get; set; }

        public override string ToString()
        {
            return Caption;
        }
    }

    class PageSelectionbox : IPropertyManagerPageSelectionbox
    {
        int[] filters = new int[0];

        public short Height { get; set; }

        public void SetSelectionFilters(object Filters)
        {
            // The filters are kept only for printing; unlike SolidWorks, nothing limits what can
            // be selected.
            filters = (int[])Filters;
        }

        public override string ToString()
        {
            return "filters " + string.Join(",", filters);
        }
    }
#pragma warning restore 67
}
