/*
 * Edits a set of plugin options in a dialog, and can also start RoboDK, load a station file or
 * open web pages. The constructor keeps the caller's Options as OPTS_ORIG and builds a separate
 * working OPTS from it. On Load, FormUpdate pushes OPTS into the controls, and from then on each
 * control's change handler writes its value straight back into OPTS. This form writes to OPTS_ORIG
 * only in btnOK_Click, through CopyFrom. The component type stored in OPTS decides which option
 * groups are enabled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ToolsRoboDKSW;
using RoboDk.API;

namespace SwRoboDKCmd.Forms
{
    public partial class FormSettings : Form
    {

        // Work with a temporal copy of the options
        Options OPTS;
        /// <summary>
        /// Caller's Options object; this form writes to it only in btnOK_Click.
        /// </summary>
        Options OPTS_ORIG;

        public FormSettings(Options opts)
        {
            OPTS_ORIG = opts;
            // OPTS is built before InitializeComponent wires the change handlers, so those
            // handlers always have a working object to write to.
            OPTS = new Options(OPTS_ORIG);
            InitializeComponent();
        }

        /// <summary>
        /// Zoom scales each supplied image to fit its PictureBox while keeping its aspect ratio.
        /// </summary>
        public void FormUpdateImages(Icon icon, Image splash, Image imghelp)
        {
            rdkPicture.Image = splash;
            rdkPicture.SizeMode = PictureBoxSizeMode.Zoom;

            btnHelp.Image = imghelp;
            btnHelp.SizeMode = PictureBoxSizeMode.Zoom;
        }

        private void FormSettings_Load(Object sender, System.EventArgs e)
        {
            // Filling the controls raises their change handlers, which write the same values back
            // into OPTS.
            FormUpdate();
            menuBarStrip.Text = "Edit settings, open RoboDK or load a new project";
            // These are two parallel lists: the tip at index i belongs to the control at index i,
            // so entries must always be added in pairs.
            List<Control> ctrlList = new List<Control>();
            List<string> ctrlTips = new List<string>();
            ctrlList.Add(rdkPicture); ctrlTips.Add("Click to open RoboDK's website (https://robodk.com/)");
            ctrlList.Add(btnHelp); ctrlTips.Add("Click to open RoboDK's documentation website (https://robodk.com/doc/)");
            ctrlList.Add(btnDefaults); ctrlTips.Add("Set the default parameters for this component.");
            ctrlList.Add(btnOK); ctrlTips.Add("Apply these settings and close this window.");
            ctrlList.Add(btnOpenFile); ctrlTips.Add("Open a project in RoboDK... A ne window will open.");
            ctrlList.Add(btnLibrary); ctrlTips.Add("Open RoboDK's online library.");
            ctrlList.Add(btnSetRDK); ctrlTips.Add("Set the RoboDK project (RDK file) that you want to use this component with.");

            // The name tips are attached to the labels, not the text boxes, so they show when
            // hovering the label text.
            ctrlList.Add(lblNameFrame); ctrlTips.Add("Set the name of the reference frame to place the path with respect to the robot.\nThe name should match the visible name in the RoboDK station tree.\nTip: for a numbered Reference frame you can use numbered reference such as 'Reference 1'");
            ctrlList.Add(lblNameTool); ctrlTips.Add("Set the name of the tool (TCP) to use with the robot to follow the path.\nThe name should match the visible name in the RoboDK station tree.\nTip: for a numbered Reference frame you can use a numbered tool such as 'Tool 1'");
            ctrlList.Add(lblNameObject); ctrlTips.Add("Set the name of the curve/points object that will be loaded in RoboDK.\nThe object in RoboDK gets overriden every time the path is recalculated.");
            ctrlList.Add(lblNameRobot); ctrlTips.Add("Set the name of the robot object that will be loaded in RoboDK.\nThe robot name must match the name visible from the RoboDK station tree.");
            ctrlList.Add(lblNameProgram); ctrlTips.Add("Set the name or the path of the program to generate.\nTip: Make sure that you select the option to generate the program and code.");
            ctrlList.Add(lblNameRDK); ctrlTips.Add("Set the name/path of the RoboDK project (.RDK file) to use. If the file is already loaded it will use the existing project. If the open project does not match with the file name it will open the project.");

            ctrlList.Add(chkInvertNormals); ctrlTips.Add("Check this option to invert the surface normals.");
            ctrlList.Add(chkZigZag); ctrlTips.Add("Check this option alternate the direction of movement with each pass (Zig-Zag pattern).");
            ctrlList.Add(chkLoadPoints); ctrlTips.Add("Check this option to create the object as points and 'Point follow project' in RoboDK. This is useful for drilling.\nUncheck this option to load the path as curves to follow.");
            ctrlList.Add(lblPort); ctrlTips.Add("Set the communication port to communicate with RoboDK.\nMultiple instances of RoboDK can be running at the same time and use different setups if a different port is used.\nWhen this value is set to -1 (default), the default port is used (20500).");
            ctrlList.Add(lblRDK_ARGS); ctrlTips.Add("Set the arguments to pass to RoboDK the first time it starts.\nFor example, to start RoboDK quietly you can set '/NOSPLASH /NOSHOW /HIDDEN'.\nPrograms can still be generated even if RoboDK is not displayed.");
            ctrlList.Add(chkSWTemplate); ctrlTips.Add("Start RoboDK with the SolidWorks theme.\nThis includes changing the behavior of the mouse for 3D navigation and also the background color.\nThese settings apply only when RoboDK is started with SW. These settings can be changed in the menu Tools-Options from RoboDK.");
            ctrlList.Add(lblToleranceMM); ctrlTips.Add("Set the linear accuracy (in mm) to split curves as a set of points.");
            ctrlList.Add(lblNormalsDistance); ctrlTips.Add("Set the distance tolerance used to mix normal calculations among multiple surfaces.");
            
            ctrlList.Add(chkObjOverride); ctrlTips.Add("Override the object loaded previously in RoboDK if there is a name match.");
            ctrlList.Add(cmbExportFormat); ctrlTips.Add("Select the export format to load the part in RoboDK.");
            ctrlList.Add(chkMapTopAsZ); ctrlTips.Add("Apply a rotation to the part or the assembly to match the Z axis in RoboDK. This makes sure that the isometric view in RoboDK is the same as in SolidWorks");
            for (int i = 0; i < ctrlList.Count; i++)
            {
                // A separate ToolTip component is created for each control in the list.
                ToolTip toolTip1 = new ToolTip();
                toolTip1.SetToolTip(ctrlList[i], ctrlTips[i]);
            }


        }

        void FormUpdate()
        {
            txtNameObject.Text = OPTS.NameObject;
            txtNameRDK.Text = OPTS.NameRDK;
            txtNameRobot.Text = OPTS.NameRobot;
            txtNameFrame.Text = OPTS.NameRef;
            txtNameTool.Text = OPTS.NameTool;
            txtNameProgram.Text = OPTS.NameProgram;
            chkZigZag.Checked = OPTS.CurveZigZag;
            chkInvertNormals.Checked = OPTS.InvertNormals;
            chkLoadPoints.Checked = OPTS.CreatePoints;
            // NumericUpDown throws if the value lies outside the Minimum..Maximum set in the
            // designer, so OPTS.RDK_COM must fall in that range; the same holds for Scale and both
            // tolerances below.
            numPort.Value = OPTS.RDK_COM;
            txtRDK_ARGS.Text = OPTS.RDK_ARGS;
            chkSWTemplate.Checked = OPTS.RDK_SWDefaults;
            // The enum value is used directly as a list position, so StatusUpdate's numeric values
            // must line up in order with the five entries of cmbUpdate; a value past the list
            // makes this assignment throw.
            cmbUpdate.SelectedIndex = (int)OPTS.UpdateLevel;
            numScale.Value = (decimal)OPTS.Scale;
            numToleranceMM.Value = (decimal)OPTS.ToleranceMM;
            numNormalsToleranceMM.Value = (decimal)OPTS.NormalCalcToleranceMM;
            // For example, UNSET enables the curve, polyline and export groups alike. NO_SKETCH
            // enables only the curve group. FROM_CURVE enables curve and polyline but not export.
            // Disabled groups still show the values held in OPTS.
            groupCurve.Enabled = (OPTS.Type == CompType.FROM_CURVE || OPTS.Type == CompType.NO_SKETCH || OPTS.Type == CompType.UNSET);
            groupPolyline.Enabled = (OPTS.Type == CompType.FROM_CURVE || OPTS.Type == CompType.UNSET);
            // Setting Text selects the matching list entry when there is one, which raises
            // SelectedIndexChanged; only selection changes, not typed text, reach
            // OPTS.ExportFormat through that handler.
            cmbExportFormat.Text = OPTS.ExportFormat;
            chkMapTopAsZ.Checked = OPTS.MapTopAsZ;
            // ShowObjectCurves is an index into the three entries Default, Yes and No.
            cmbDisplayObjectCurves.SelectedIndex = OPTS.ShowObjectCurves;
            chkObjOverride.Checked = OPTS.ObjectOverride;
            groupObjectExport.Enabled = (OPTS.Type != CompType.FROM_CURVE && OPTS.Type != CompType.NO_SKETCH);
        }

        /// <summary>
        /// Called by the owner to lock the points option; the checkbox still shows, and OPTS keeps
        /// whatever value it holds.
        /// </summary>
        public void BlockCommandOptions()
        {
            chkLoadPoints.Enabled = false;
        }

        private void btnOpenRDK_Click(Object sender, System.EventArgs e)
        {
            menuBarStrip.Text = "Starting RoboDK ...";
            double percent = 0.0;
            string msg = "";
            // new_RoboDK reports failure by returning null and leaving the reason in msg, which is
            // then shown in the status bar.
            RoboDK RDK = CommonTools.new_RoboDK(OPTS, ref percent, ref msg);
            if (RDK == null)
            {
                menuBarStrip.Text = msg;
                return;
            }
            // A null PROCESS is read here as RoboDK having been running before this call, so the
            // existing window is brought forward instead.
            if (RDK.PROCESS == null)
            {
                RDK.ShowRoboDK();
                menuBarStrip.Text = "RoboDK is already running. License: " + RDK.License();
            }
            else
            {
                menuBarStrip.Text = "RoboDK started. License: " + RDK.License();
            }
            // The connection serves only for this check and the license text, and it is closed on
            // both successful paths.
            RDK.Disconnect();
        }

        private void btnOpenFile_Click(Object sender, System.EventArgs e)
        {
            // The setup form receives the working OPTS rather than OPTS_ORIG, so any change it
            // makes reaches the caller only if OK is pressed afterwards.
            FormSetupRoboDK frmSetup = new FormSetupRoboDK(OPTS);
            frmSetup.ShowDialog(this);
            // A form shown with ShowDialog is not disposed when it closes, so it is released
            // explicitly.
            frmSetup.Dispose();
        }

        private void btnLibrary_Click(Object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start("https://robodk.com/library?RDK&utm_source=RoboDKSW&utm_medium=Plugin");
        }

        private void btnOK_Click(Object sender, System.EventArgs e)
        {
            // The edits are pushed into the caller's object before closing; DialogResult OK tells
            // the owner the settings were accepted.
            OPTS_ORIG.CopyFrom(OPTS);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(Object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void txtNameObject_TextChanged(Object sender, System.EventArgs e)
        {
            OPTS.NameObject = txtNameObject.Text;
        }

        private void txtNameRDK_TextChanged(Object sender, System.EventArgs e)
        {
            OPTS.NameRDK = txtNameRDK.Text;
        }

        private void txtNameRobot_TextChanged(Object sender, System.EventArgs e)
        {
            OPTS.NameRobot = txtNameRobot.Text;
        }

        private void txtNameFrame_TextChanged(Object sender, System.EventArgs e)
        {
            OPTS.NameRef = txtNameFrame.Text;
        }

        private void txtNameTool_TextChanged(Object sender, System.EventArgs e)
        {
            OPTS.NameTool = txtNameTool.Text;
        }

        private void txtNameProgram_TextChanged(Object sender, System.EventArgs e)
        {
            OPTS.NameProgram = txtNameProgram.Text;
        }

        private void chkLoadPoints_CheckedChanged(Object sender, System.EventArgs e)
        {
            OPTS.CreatePoints = (sender as CheckBox).Checked;
        }

        private void chkZigZag_CheckedChanged(Object sender, System.EventArgs e)
        {
            OPTS.CurveZigZag = (sender as CheckBox).Checked;
        }

        private void chkInvertNormals_CheckedChanged(Object sender, System.EventArgs e)
        {
            OPTS.InvertNormals = (sender as CheckBox).Checked;
        }

        private void numScale_ValueChanged(Object sender, System.EventArgs e)
        {
            // The control's decimal is converted to double; the designer limits it to six decimal
            // places.
            OPTS.Scale = (double)numScale.Value;
        }

        private void numPort_ValueChanged(Object sender, System.EventArgs e)
        {
            // The designer's range lets this value be negative, matching the -1 default-port value
            // described in the tooltip.
            OPTS.RDK_COM = (int)numPort.Value;
        }

        private void cmbUpdate_SelectedIndexChanged(Object sender, System.EventArgs e)
        {
            // The list position becomes the StatusUpdate value, which is the reverse of the
            // mapping used in FormUpdate.
            OPTS.UpdateLevel = (StatusUpdate)cmbUpdate.SelectedIndex;
        }

        private void txtRDK_ARGS_TextChanged(Object sender, System.EventArgs e)
        {
            OPTS.RDK_ARGS = txtRDK_ARGS.Text;
        }

        private void btnDefaults_Click(Object sender, System.EventArgs e)
        {
            // Defaults are rebuilt for the same component type, so the group enable states stay as
            // they were. The result replaces OPTS, and OPTS_ORIG is unchanged until OK is pressed.
            OPTS = new Options(OPTS.Type);
            // Every control is refreshed from the new defaults, and their change handlers write
            // the same values back.
            FormUpdate();
        }


        private void rdkPicture_Click(Object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start("https://robodk.com/?RDK&utm_source=RoboDKSW&utm_medium=Plugin");
        }

        private void numToleranceMM_ValueChanged(Object sender, System.EventArgs e)
        {
            OPTS.ToleranceMM = (double)numToleranceMM.Value;
        }
        private void numNormalsToleranceMM_ValueChanged(Object sender, System.EventArgs e)
        {
            OPTS.NormalCalcToleranceMM = (double)numNormalsToleranceMM.Value;
        }

        private void btnSetRDK_Click(Object sender, System.EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Title = "Select a RoboDK project to load";
            openFileDialog1.Filter = "RoboDK Station (*.rdk)|*.rdk|All files (*.*)|*.*";
            openFileDialog1.FilterIndex = 1;
            // If the dialog is cancelled, nothing changes and no connection is made.
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string rdk_file = openFileDialog1.FileName;
                // Setting the text box already updates OPTS.NameRDK through its TextChanged
                // handler; the next line sets the same value directly.
                this.txtNameRDK.Text = rdk_file;
                this.OPTS.NameRDK = rdk_file;
                // This connects to RoboDK on this machine, passing the port and argument values
                // taken from OPTS.
                RoboDK RDK = new RoboDK("localhost", false, OPTS.RDK_COM, OPTS.RDK_ARGS, "");
                // On a failed connection, only the status text changes; the chosen path stays in
                // OPTS.
                if (!RDK.Connected())
                {
                    menuBarStrip.Text = "Problems starting RoboDK";
                    RDK.Disconnect();
                    return;
                }
                // The open station reported by FILE_OPENSTATION is tested as a substring match
                // against the chosen path. Only when it does not contain that path is the file
                // added and RoboDK shown.
                if (!RDK.getParam("FILE_OPENSTATION").Contains(rdk_file))
                {
                    RDK.AddFile(rdk_file, null);
                    RDK.ShowRoboDK();
                }
                RDK.Disconnect();
            }
        }

        private void chkSWTemplate_CheckedChanged(object sender, EventArgs e)
        {
            OPTS.RDK_SWDefaults = (sender as CheckBox).Checked;
        }

        private void btnHelp_Click(Object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start("https://robodk.com/doc/en/Plugin-SolidWorks.html?RDK&utm_source=RoboDKSW&utm_medium=Software");
        }

        private void chkObjOverride_CheckedChanged(object sender, EventArgs e)
        {
            OPTS.ObjectOverride = (sender as CheckBox).Checked;
        }

        private void cmbExportFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Text is read rather than the index, so the stored format is the entry's label, such
            // as stl or Default.
            OPTS.ExportFormat = this.cmbExportFormat.Text;
        }

        private void chkMapTopAsZ_CheckedChanged(object sender, EventArgs e)
        {
            OPTS.MapTopAsZ = (sender as CheckBox).Checked;
        }
        private void cmbDisplayObjectCurves_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This stores the list position (0 Default, 1 Yes, 2 No) that FormUpdate later uses to
            // restore the selection.
            OPTS.ShowObjectCurves = cmbDisplayObjectCurves.SelectedIndex;
        }

    }

}
