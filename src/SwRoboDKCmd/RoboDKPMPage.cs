/*
 * Builds a SolidWorks PropertyManager page holding one expanded group with a caption label and an
 * entity selection box, then shows it configured for a named command. The constructor takes the
 * application from the add-in and builds the page at once, passing a new PMPHandler as the
 * callback object. Controls are added only when page creation reports success, and an exception
 * while adding them is reported to the user instead of propagating. Show retitles the page,
 * rewrites the label and replaces the selection filters by command name before displaying it, so
 * one page instance serves several commands.
 */
using System;
using System.Collections.Generic;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SwRoboDKCmd
{
    public class RoboDKPMPage
    {
        #region Private Variables
        /// <summary>
        /// Stays null when the add-in is null or creation returns null, in which case Show returns
        /// without doing anything.
        /// </summary>
        public IPropertyManagerPage2 swPropertyPage;
        /// <summary>
        /// Created in CreatePropertyManagerPage and handed to SolidWorks as the page's callback
        /// object.
        /// </summary>
        public PMPHandler handler;
        private ISldWorks iSwApp;
        private SwAddin userAddin;

        /// <summary>
        /// These three are set only in AddControls and can be null if a control was not created or
        /// AddControls threw partway, which is why Show null-checks the label and selection box.
        /// </summary>
        private IPropertyManagerPageGroup group;
        private IPropertyManagerPageLabel label;
        private IPropertyManagerPageSelectionbox selectionBox;

        /// <summary>
        /// Distinct IDs passed to AddGroupBox and AddControl2; each control added to the page needs
        /// its own value.
        /// </summary>
        public const int group1ID = 0;
        public const int labelID = 1;
        public const int selectionID = 2;
        #endregion

        #region constructor
        /// <summary>
        /// With a null add-in no page is built, so a later Show call returns immediately.
        /// </summary>
        public RoboDKPMPage(SwAddin addin)
        {
            userAddin = addin;
            if (userAddin != null)
            {
                this.iSwApp = userAddin.SwApp;
                CreatePropertyManagerPage();
            }
            else
                System.Windows.Forms.MessageBox.Show("SwAddin not set.");
        }

        #endregion
        #region PropertyManagerPage Handler
        protected void CreatePropertyManagerPage()
        {
            // The -1 is overwritten through the ref argument; only the Okay status lets controls
            // be added.
            int errors = -1;
            // The page gets only OK and Cancel buttons.
            int options = (int)(swPropertyManagerPageOptions_e.swPropertyManagerOptions_OkayButton | swPropertyManagerPageOptions_e.swPropertyManagerOptions_CancelButton);

            handler = new PMPHandler(userAddin);

            //C#: Standard Binding Example
            this.swPropertyPage = (IPropertyManagerPage2)this.iSwApp.CreatePropertyManagerPage("", options, handler, ref errors);

            // Both checks must pass, so a returned page with a non-Okay status is kept but left
            // without controls.
            if (this.swPropertyPage != null && errors == (int)swPropertyManagerPageStatus_e.swPropertyManagerPage_Okay)
            {
                try
                {
                    AddControls();
                }
                catch (Exception e)
                {
                    // The error goes to a SolidWorks message box; controls already added stay on
                    // the page and later fields stay null.
                    this.iSwApp.SendMsgToUser2(e.Message, 0, 0);
                }
            }
        }

        protected void AddControls()
        {
            // The -1 starting values are placeholders; each is reassigned before every AddGroupBox
            // or AddControl2 call.
            short controlLeft = -1;
            short controlType = -1;
            int controlOptions = -1;

            // Visible and expanded, so the label and selection box appear without the user opening
            // the group.
            controlOptions = (int)(swAddGroupBoxOptions_e.swGroupBoxOptions_Visible | swAddGroupBoxOptions_e.swGroupBoxOptions_Expanded);

            //C#: Standard Binding Example
            this.group = (IPropertyManagerPageGroup)this.swPropertyPage.AddGroupBox(group1ID,
                                                                                    "Selection List",
                                                                                    controlOptions);

            // The label starts with an empty caption; Show fills it in for each known command.
            controlLeft = (short)swPropertyManagerPageControlLeftAlign_e.swControlAlign_LeftEdge;
            controlType = (short)swPropertyManagerPageControlType_e.swControlType_Label;
            controlOptions = (int)(swAddControlOptions_e.swControlOptions_Visible | swAddControlOptions_e.swControlOptions_Enabled);

            //C#: Standard Binding Example
            this.label = (IPropertyManagerPageLabel)this.group.AddControl2(labelID,
                                                                           controlType,
                                                                           "",
                                                                           controlLeft,
                                                                           controlOptions,
                                                                           "");


            controlLeft = (short)swPropertyManagerPageControlLeftAlign_e.swControlAlign_LeftEdge;
            controlType = (short)swPropertyManagerPageControlType_e.swControlType_Selectionbox;
            controlOptions = (int)(swAddControlOptions_e.swControlOptions_Visible | swAddControlOptions_e.swControlOptions_Enabled);

            //C#: Standard Binding Example
            this.selectionBox = (IPropertyManagerPageSelectionbox)this.group.AddControl2(selectionID,
                                                                                         controlType,
                                                                                         "Selected Entities",
                                                                                         controlLeft,
                                                                                         controlOptions,
                                                                                         "Displays Entities selected in main view");
            // The height and filters are set only when AddControl2 returned a selection box.
            if (this.selectionBox != null)
            {
                // Default filter of four types, used until Show replaces it; command names Show
                // does not recognise keep whatever filter was last set.
                int[] selectionFilter = new int[4]{(int)swSelectType_e.swSelSKETCHPOINTS, (int)swSelectType_e.swSelEXTSKETCHPOINTS, (int)swSelectType_e.swSelFACES, (int)swSelectType_e.swSelMIDPOINTS};

                //Set up the selection box
                this.selectionBox.Height = 100; //Make the  selection box bigger so that it is visible.

                this.selectionBox.SetSelectionFilters(selectionFilter);

            }
        }
        /// <summary>
        /// An empty name or missing page returns before anything changes. Any other name becomes
        /// the title and the page is shown, but only the three named commands change the caption
        /// and filters.
        /// </summary>
        public void Show(string cmdName)
        {
            if (this.swPropertyPage == null)
                return;
            if (cmdName == "")
                return;
            this.swPropertyPage.Title = cmdName;
            if (cmdName == "Auto Setup")
            {
                if (this.label != null)
                    this.label.Caption = "Select all the points, curves and surfaces to set up your project in RoboDK";

                // Twelve types are the union of the Load Points and Load Curves lists: seven point
                // types plus six curve types, less the shared faces entry, gives 7 + 6 − 1 = 12.
                int[] selectionFilter = new int[12];
                selectionFilter[0] = (int)swSelectType_e.swSelSKETCHPOINTS;
                selectionFilter[1] = (int)swSelectType_e.swSelEXTSKETCHPOINTS;
                selectionFilter[2] = (int)swSelectType_e.swSelDATUMPOINTS;
                selectionFilter[3] = (int)swSelectType_e.swSelVERTICES;
                selectionFilter[4] = (int)swSelectType_e.swSelEDGES;
                selectionFilter[5] = (int)swSelectType_e.swSelREFEDGES;
                selectionFilter[6] = (int)swSelectType_e.swSelREFCURVES;
                selectionFilter[7] = (int)swSelectType_e.swSelEXTSKETCHSEGS;
                selectionFilter[8] = (int)swSelectType_e.swSelHELIX;
                selectionFilter[9] = (int)swSelectType_e.swSelFACES;
                selectionFilter[10] = (int)swSelectType_e.swSelPOINTREFS;
                selectionFilter[11] = (int)swSelectType_e.swSelMIDPOINTS;

                if (this.selectionBox != null)
                    this.selectionBox.SetSelectionFilters(selectionFilter);
            }
            else if (cmdName == "Load Points")
            {
                if (this.label != null)
                    this.label.Caption = "Select one or more points that define the robot path. You can also select one or more surfaces to extract the surface normals (optional) ";

                // Point-like selections plus vertices, with faces allowed for the optional surface
                // normals named in the caption.
                int[] selectionFilter = new int[7];

                selectionFilter[0] = (int)swSelectType_e.swSelSKETCHPOINTS;
                selectionFilter[1] = (int)swSelectType_e.swSelEXTSKETCHPOINTS;
                selectionFilter[2] = (int)swSelectType_e.swSelDATUMPOINTS;
                selectionFilter[3] = (int)swSelectType_e.swSelPOINTREFS;
                selectionFilter[4] = (int)swSelectType_e.swSelMIDPOINTS;
                selectionFilter[5] = (int)swSelectType_e.swSelVERTICES;
                selectionFilter[6] = (int)swSelectType_e.swSelFACES;

                if (this.selectionBox != null)
                    this.selectionBox.SetSelectionFilters(selectionFilter);
            }
            else if (cmdName == "Load Curves")
            {
                if (this.label != null)
                    this.label.Caption = "Select one or more curves that define the robot path. You can also select one or more surfaces to extract the surface normals (optional)";

                // Curve-like selections, again with faces for the optional surface normals.
                int[] selectionFilter = new int[6];

                selectionFilter[0] = (int)swSelectType_e.swSelEDGES;
                selectionFilter[1] = (int)swSelectType_e.swSelREFEDGES;
                selectionFilter[2] = (int)swSelectType_e.swSelREFCURVES;
                selectionFilter[3] = (int)swSelectType_e.swSelHELIX;
                selectionFilter[4] = (int)swSelectType_e.swSelEXTSKETCHSEGS;
                selectionFilter[5] = (int)swSelectType_e.swSelFACES;

                if (this.selectionBox != null)
                    this.selectionBox.SetSelectionFilters(selectionFilter);
            }
            // Shown last, so the title, caption and filters are already in place when the page
            // opens.
            this.swPropertyPage.Show();
        }
        #endregion
    }
}
