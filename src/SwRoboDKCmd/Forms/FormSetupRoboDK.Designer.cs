namespace SwRoboDKCmd.Forms
{
    partial class FormSetupRoboDK
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblNameRDK = new System.Windows.Forms.Label();
            this.txtNameRDK = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnLoad = new System.Windows.Forms.Button();
            this.menuBar = new System.Windows.Forms.StatusStrip();
            this.menuBarStrip = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblNameRDK
            // 
            this.lblNameRDK.AutoSize = true;
            this.lblNameRDK.Location = new System.Drawing.Point(12, 16);
            this.lblNameRDK.Name = "lblNameRDK";
            this.lblNameRDK.Size = new System.Drawing.Size(71, 13);
            this.lblNameRDK.TabIndex = 0;
            this.lblNameRDK.Text = "Project (RDK)";
            // 
            // txtNameRDK
            // 
            this.txtNameRDK.Location = new System.Drawing.Point(99, 13);
            this.txtNameRDK.Name = "txtNameRDK";
            this.txtNameRDK.Size = new System.Drawing.Size(250, 20);
            this.txtNameRDK.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(355, 12);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(37, 22);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Location = new System.Drawing.Point(298, 45);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(94, 23);
            this.btnLoad.TabIndex = 3;
            this.btnLoad.Text = "Load";
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // menuBar
            // 
            this.menuBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuBarStrip});
            this.menuBar.Location = new System.Drawing.Point(0, 79);
            this.menuBar.Name = "menuBar";
            this.menuBar.Size = new System.Drawing.Size(404, 22);
            this.menuBar.TabIndex = 4;
            // 
            // menuBarStrip
            // 
            this.menuBarStrip.Name = "menuBarStrip";
            this.menuBarStrip.Size = new System.Drawing.Size(200, 17);
            this.menuBarStrip.Text = "Select a project and load it in RoboDK";
            // 
            // FormSetupRoboDK
            // 
            this.AcceptButton = this.btnLoad;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 101);
            this.Controls.Add(this.lblNameRDK);
            this.Controls.Add(this.txtNameRDK);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.menuBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetupRoboDK";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Load a RoboDK Project";
            this.menuBar.ResumeLayout(false);
            this.menuBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblNameRDK;
        private System.Windows.Forms.TextBox txtNameRDK;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.StatusStrip menuBar;
        private System.Windows.Forms.ToolStripStatusLabel menuBarStrip;
    }
}
