/*
 * Drives the add-in through an SldWorks instance that each test's constructor connects it to, then
 * checks what it visibly does. It checks the property-page lines printed when menu items are
 * clicked, and which documents OpenDocs tracks with which handler type. It also checks how a
 * document handler's private view table reacts to hiding and destroying a view, and what
 * disconnecting undoes. Each test builds its own application and add-in, so tracked documents and
 * menu items never carry over between tests.
 */
using System.Collections;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SwAltaVoCmd;
using SwRoboDKCmd;
using Xunit;

public class AddinTests : TestBase
{
    readonly SldWorks swApp = new SldWorks();
    readonly SwAddin addin = new SwAddin();

    public AddinTests()
    {
        // The menu items clicked and the OpenDocs entries checked in every test exist only after
        // this connection.
        addin.ConnectToSW(swApp, 1);
    }

    ModelDoc2 Open(string name, swDocumentTypes_e type)
    {
        int errors = 0;
        int warnings = 0;
        // The error and warning counts are discarded, so a test judges an open only by what the
        // add-in tracks afterwards.
        return swApp.OpenDoc6(name, (int)type, 0, "", ref errors, ref warnings);
    }

    static Hashtable TrackedViews(DocumentEventHandler handler)
    {
        // Reads the handler's private openModelViews field through reflection, because the tests
        // must see which views it still holds; the cast expects that field to be a Hashtable.
        return (Hashtable)typeof(DocumentEventHandler).GetField("openModelViews", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(handler);
    }

    [Fact]
    public void PageCommandsShowTheirTitleCaptionAndFilters()
    {
        swApp.ClickMenuItem("Load Points");
        swApp.ClickMenuItem("Load Curves");
        swApp.ClickMenuItem("Auto Setup");
        // Each clicked command should print exactly one line, so three clicks give three lines in
        // click order, and each filter list is compared as exact text.
        string[] pages = Output.ToString().Trim().Split('\n');
        Assert.Equal(3, pages.Length);
        Assert.StartsWith("Page \"Load Points\" [Selection List] Select one or more points", pages[0]);
        Assert.EndsWith("| filters 11,25,6,41,59,3,2", pages[0].Trim());
        Assert.StartsWith("Page \"Load Curves\" [Selection List] Select one or more curves", pages[1]);
        Assert.EndsWith("| filters 1,51,23,26,24,2", pages[1].Trim());
        Assert.StartsWith("Page \"Auto Setup\" [Selection List] Select all the points, curves and surfaces", pages[2]);
        Assert.EndsWith("| filters 11,25,6,3,1,51,23,24,26,2,41,59", pages[2].Trim());
    }

    [Fact]
    public void ShowWithAnEmptyNameLeavesThePageHidden()
    {
        new RoboDKPMPage(addin).Show("");
        Assert.Equal("", Output.ToString());
    }

    [Fact]
    public void LoadedPartsAndDrawingsAreTrackedUntilClosed()
    {
        Open("A.SLDPRT", swDocumentTypes_e.swDocPART);
        Open("B.SLDDRW", swDocumentTypes_e.swDocDRAWING);
        Assert.Equal(2, addin.OpenDocs.Count);
        Assert.IsType<PartEventHandler>(addin.OpenDocs[swApp.GetOpenDocumentByName("A.SLDPRT")]);
        Assert.IsType<DrawingEventHandler>(addin.OpenDocs[swApp.GetOpenDocumentByName("B.SLDDRW")]);
        swApp.CloseDoc("A.SLDPRT");
        swApp.CloseDoc("B.SLDDRW");
        Assert.Empty(addin.OpenDocs);
    }

    [Fact]
    public void HiddenViewStaysTrackedWhileADestroyedOneIsLetGo()
    {
        ModelDoc2 doc = Open("A.SLDPRT", swDocumentTypes_e.swDocPART);
        DocumentEventHandler handler = (DocumentEventHandler)addin.OpenDocs[doc];
        // Hiding the document must not drop its view from the table; only the destroy notification
        // below does, and even then the document itself stays in OpenDocs.
        doc.Visible = false;
        Assert.Single(TrackedViews(handler));
        DocView view = (DocView)new ArrayList(TrackedViews(handler).Values)[0];
        view.OnDestroy((int)swDestroyNotifyType_e.swDestroyNotifyDestroy);
        Assert.Empty(TrackedViews(handler));
        Assert.Single(addin.OpenDocs);
    }

    [Fact]
    public void DisconnectDetachesDocumentsAndRemovesTheMenuItems()
    {
        Open("A.SLDPRT", swDocumentTypes_e.swDocPART);
        addin.DisconnectFromSW();
        Assert.Empty(addin.OpenDocs);
        // Opening a document after disconnecting checks that new documents are no longer picked
        // up, not merely that the table was cleared.
        Open("B.SLDPRT", swDocumentTypes_e.swDocPART);
        Assert.Empty(addin.OpenDocs);
        swApp.ClickMenuItem("Settings");
        Assert.Equal("There is no menu item \"Settings\".", Output.ToString().Trim());
    }
}
