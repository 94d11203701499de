/*
 * Lets the user pick a RoboDK station file and load it into RoboDK, using the shared Options for
 * the port and the startup arguments. Load starts RoboDK, or attaches to the instance already
 * running, through CommonTools.new_RoboDK, then opens the file, shows RoboDK and closes this
 * connection. The status bar reports each outcome. The chosen path goes back into the options only
 * after a load succeeds.
 */
using System;
using System.Windows.Forms;
using ToolsRoboDKSW;
using RoboDk.API;

namespace SwRoboDKCmd.Forms
{
    public partial class FormSetupRoboDK : Form
    {
        Options OPTS;

        /// <summary>
        /// Shows the project of opts. A project is stored in opts only once it is loaded.
        /// </summary>
        public FormSetupRoboDK(Options opts)
        {
            OPTS = opts;
            InitializeComponent();
            txtNameRDK.Text = OPTS.NameRDK;
        }

        private void btnBrowse_Click(Object sender, System.EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Title = "Select a RoboDK project to load";
            openFileDialog1.Filter = "RoboDK Station (*.rdk)|*.rdk|All files (*.*)|*.*";
            // If the dialog is cancelled, the text box keeps the path it already had.
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtNameRDK.Text = openFileDialog1.FileName;
            }
        }

        private void btnLoad_Click(Object sender, System.EventArgs e)
        {
            menuBarStrip.Text = "Starting RoboDK ...";
            double percent = 0.0;
            string msg = "";
            RoboDK RDK = CommonTools.new_RoboDK(OPTS, ref percent, ref msg);
            if (RDK == null)
            {
                // msg holds the reason new_RoboDK gave, such as the port it could not reach.
                menuBarStrip.Text = msg;
                return;
            }
            string rdk_file = txtNameRDK.Text;
            // A project that is already the open station is not loaded a second time.
            if (RDK.getParam("FILE_OPENSTATION") != rdk_file && RDK.AddFile(rdk_file, null) == null)
            {
                menuBarStrip.Text = "Could not load " + rdk_file;
                RDK.Disconnect();
                return;
            }
            RDK.ShowRoboDK();
            RDK.Disconnect();
            // Stored only here, so a failed load leaves the earlier project in the options.
            OPTS.NameRDK = rdk_file;
            menuBarStrip.Text = "Project loaded: " + rdk_file;
        }
    }
}
