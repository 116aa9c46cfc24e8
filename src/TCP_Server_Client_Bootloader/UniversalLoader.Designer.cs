namespace TCP_Server_Client_Bootloader
{
    partial class UniversalLoader
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.infotxt = new System.Windows.Forms.RichTextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.connectToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.programToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.writeHEXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.requestUpdateStartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.writeUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // infotxt
            // 
            this.infotxt.Location = new System.Drawing.Point(10, 42);
            this.infotxt.Name = "infotxt";
            this.infotxt.Size = new System.Drawing.Size(347, 59);
            this.infotxt.TabIndex = 0;
            this.infotxt.Text = "";
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.programToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(369, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBox1,
            this.connectToolStripMenuItem2,
            this.disconnectToolStripMenuItem1});
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Size = new System.Drawing.Size(64, 20);
            this.connectToolStripMenuItem.Text = "Connect";
            // 
            // toolStripComboBox1
            // 
            this.toolStripComboBox1.Name = "toolStripComboBox1";
            this.toolStripComboBox1.Size = new System.Drawing.Size(121, 23);
            this.toolStripComboBox1.Click += new System.EventHandler(this.toolStripComboBox1_Click_1);
            // 
            // connectToolStripMenuItem2
            // 
            this.connectToolStripMenuItem2.Name = "connectToolStripMenuItem2";
            this.connectToolStripMenuItem2.Size = new System.Drawing.Size(181, 22);
            this.connectToolStripMenuItem2.Text = "Connect";
            this.connectToolStripMenuItem2.Click += new System.EventHandler(this.connectToolStripMenuItem2_Click_1);
            // 
            // disconnectToolStripMenuItem1
            // 
            this.disconnectToolStripMenuItem1.Name = "disconnectToolStripMenuItem1";
            this.disconnectToolStripMenuItem1.Size = new System.Drawing.Size(181, 22);
            this.disconnectToolStripMenuItem1.Text = "Disconnect";
            this.disconnectToolStripMenuItem1.Click += new System.EventHandler(this.disconnectToolStripMenuItem1_Click_1);
            // 
            // programToolStripMenuItem
            // 
            this.programToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hexToolStripMenuItem,
            this.updateFileToolStripMenuItem,
            this.writeHEXToolStripMenuItem,
            this.requestUpdateStartToolStripMenuItem,
            this.writeUpdateToolStripMenuItem});
            this.programToolStripMenuItem.Name = "programToolStripMenuItem";
            this.programToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
            this.programToolStripMenuItem.Text = "Program";
            // 
            // hexToolStripMenuItem
            // 
            this.hexToolStripMenuItem.Name = "hexToolStripMenuItem";
            this.hexToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.hexToolStripMenuItem.Text = "Load HEX...";
            this.hexToolStripMenuItem.Click += new System.EventHandler(this.hexToolStripMenuItem_Click);
            // 
            // updateFileToolStripMenuItem
            // 
            this.updateFileToolStripMenuItem.Name = "updateFileToolStripMenuItem";
            this.updateFileToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.updateFileToolStripMenuItem.Text = "Save Update File...";
            this.updateFileToolStripMenuItem.Click += new System.EventHandler(this.updateFileToolStripMenuItem_Click);
            // 
            // writeHEXToolStripMenuItem
            // 
            this.writeHEXToolStripMenuItem.Name = "writeHEXToolStripMenuItem";
            this.writeHEXToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.writeHEXToolStripMenuItem.Text = "Write Update";
            this.writeHEXToolStripMenuItem.Click += new System.EventHandler(this.writeHEXToolStripMenuItem_Click);
            // 
            // requestUpdateStartToolStripMenuItem
            // 
            this.requestUpdateStartToolStripMenuItem.Enabled = false;
            this.requestUpdateStartToolStripMenuItem.Name = "requestUpdateStartToolStripMenuItem";
            this.requestUpdateStartToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.requestUpdateStartToolStripMenuItem.Text = "Request Firmware Update";
            // 
            // writeUpdateToolStripMenuItem
            // 
            this.writeUpdateToolStripMenuItem.Enabled = false;
            this.writeUpdateToolStripMenuItem.Name = "writeUpdateToolStripMenuItem";
            this.writeUpdateToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.writeUpdateToolStripMenuItem.Text = "Write Binary";
            this.writeUpdateToolStripMenuItem.Click += new System.EventHandler(this.writeUpdateToolStripMenuItem_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(10, 26);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(2);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(347, 11);
            this.progressBar1.TabIndex = 8;
            // 
            // UniversalLoader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(369, 113);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.infotxt);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "UniversalLoader";
            this.Text = "74-0A4087-00 Update V1.10";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RichTextBox infotxt;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem programToolStripMenuItem;
        private System.IO.Ports.SerialPort serialPort1;
        private System.Windows.Forms.ToolStripMenuItem requestUpdateStartToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem writeUpdateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem writeHEXToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBox1;
        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem hexToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateFileToolStripMenuItem;
    }
}
