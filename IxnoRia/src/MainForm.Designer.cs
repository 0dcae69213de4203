namespace IxnoRia
{
    partial class MainForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.packingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miniPackingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unpackingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.radStatusStrip1 = new Telerik.WinControls.UI.RadStatusStrip();
            this.barcodeScannerLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.commandBarSeparator1 = new Telerik.WinControls.UI.CommandBarSeparator();
            this.userLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.commandBarSeparator2 = new Telerik.WinControls.UI.CommandBarSeparator();
            this.versionLabelElement = new Telerik.WinControls.UI.RadLabelElement();
            this.mainMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.Font = new System.Drawing.Font("맑은 고딕", 10F);
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.packingMenuItem,
            this.miniPackingMenuItem,
            this.unpackingMenuItem,
            this.settingMenuItem,
            this.exitMenuItem});
            this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.mainMenuStrip.Size = new System.Drawing.Size(1280, 27);
            this.mainMenuStrip.TabIndex = 0;
            // 
            // packingMenuItem
            // 
            this.packingMenuItem.Image = global::IxnoRia.Properties.Resources.packaging_18x18;
            this.packingMenuItem.Name = "packingMenuItem";
            this.packingMenuItem.Text = "포장";
            this.packingMenuItem.Click += new System.EventHandler(this.packingMenuItem_Click);
            // 
            // miniPackingMenuItem
            // 
            this.miniPackingMenuItem.Name = "miniPackingMenuItem";
            this.miniPackingMenuItem.Text = "미니 포장";
            this.miniPackingMenuItem.Click += new System.EventHandler(this.miniPackingMenuItem_Click);
            // 
            // unpackingMenuItem
            // 
            this.unpackingMenuItem.Name = "unpackingMenuItem";
            this.unpackingMenuItem.Text = "반품";
            this.unpackingMenuItem.Click += new System.EventHandler(this.unpackingMenuItem_Click);
            // 
            // settingMenuItem
            // 
            this.settingMenuItem.Image = global::IxnoRia.Properties.Resources.settings_18x18;
            this.settingMenuItem.Name = "settingMenuItem";
            this.settingMenuItem.Text = "설정";
            this.settingMenuItem.Click += new System.EventHandler(this.settingMenuItem_Click);
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Text = "종료";
            this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.radStatusStrip1.Font = new System.Drawing.Font("맑은 고딕", 9F);
            this.radStatusStrip1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.barcodeScannerLabelElement,
            this.commandBarSeparator1,
            this.userLabelElement,
            this.commandBarSeparator2,
            this.versionLabelElement});
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 773);
            this.radStatusStrip1.Name = "radStatusStrip1";
            this.radStatusStrip1.Size = new System.Drawing.Size(1280, 27);
            this.radStatusStrip1.TabIndex = 1;
            // 
            // barcodeScannerLabelElement
            // 
            this.barcodeScannerLabelElement.Name = "barcodeScannerLabelElement";
            this.radStatusStrip1.SetSpring(this.barcodeScannerLabelElement, false);
            this.barcodeScannerLabelElement.Text = "바코드 스캐너 : HID";
            // 
            // commandBarSeparator1
            // 
            this.commandBarSeparator1.Name = "commandBarSeparator1";
            this.radStatusStrip1.SetSpring(this.commandBarSeparator1, false);
            this.commandBarSeparator1.VisibleInOverflowMenu = false;
            // 
            // userLabelElement
            // 
            this.userLabelElement.Name = "userLabelElement";
            this.radStatusStrip1.SetSpring(this.userLabelElement, true);
            this.userLabelElement.Text = "";
            // 
            // commandBarSeparator2
            // 
            this.commandBarSeparator2.Name = "commandBarSeparator2";
            this.radStatusStrip1.SetSpring(this.commandBarSeparator2, false);
            this.commandBarSeparator2.VisibleInOverflowMenu = false;
            // 
            // versionLabelElement
            // 
            this.versionLabelElement.Name = "versionLabelElement";
            this.radStatusStrip1.SetSpring(this.versionLabelElement, false);
            this.versionLabelElement.Text = "";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1280, 800);
            this.Controls.Add(this.radStatusStrip1);
            this.Controls.Add(this.mainMenuStrip);
            this.Icon = global::IxnoRia.Properties.Resources.camcoder;
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.mainMenuStrip;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "패킹모니터";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip mainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem packingMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miniPackingMenuItem;
        private System.Windows.Forms.ToolStripMenuItem unpackingMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        private Telerik.WinControls.UI.RadStatusStrip radStatusStrip1;
        private Telerik.WinControls.UI.RadLabelElement barcodeScannerLabelElement;
        private Telerik.WinControls.UI.CommandBarSeparator commandBarSeparator1;
        private Telerik.WinControls.UI.RadLabelElement userLabelElement;
        private Telerik.WinControls.UI.CommandBarSeparator commandBarSeparator2;
        private Telerik.WinControls.UI.RadLabelElement versionLabelElement;
    }
}
