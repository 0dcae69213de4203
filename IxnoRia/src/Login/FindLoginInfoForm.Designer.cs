namespace IxnoRia.Login
{
    partial class FindLoginInfoForm
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.radPageView1 = new Telerik.WinControls.UI.RadPageView();
            this.findIDPageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.compayNameTBox = new Telerik.WinControls.UI.RadTextBox();
            this.userNameTBox = new Telerik.WinControls.UI.RadTextBox();
            this.userEmailTBox = new Telerik.WinControls.UI.RadTextBox();
            this.findIdBtn = new Telerik.WinControls.UI.RadButton();
            this.findPwdPageViewPage = new Telerik.WinControls.UI.RadPageViewPage();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.customerIdTBox = new Telerik.WinControls.UI.RadTextBox();
            this.userIdTBox = new Telerik.WinControls.UI.RadTextBox();
            this.passwordResetBtn = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.radPageView1)).BeginInit();
            this.radPageView1.SuspendLayout();
            this.findIDPageViewPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.compayNameTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.userNameTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.userEmailTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.findIdBtn)).BeginInit();
            this.findPwdPageViewPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.customerIdTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.userIdTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordResetBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radPageView1
            // 
            this.radPageView1.Controls.Add(this.findIDPageViewPage);
            this.radPageView1.Controls.Add(this.findPwdPageViewPage);
            this.radPageView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPageView1.Location = new System.Drawing.Point(0, 0);
            this.radPageView1.Name = "radPageView1";
            this.radPageView1.SelectedPage = this.findIDPageViewPage;
            this.radPageView1.Size = new System.Drawing.Size(384, 215);
            this.radPageView1.TabIndex = 0;
            // 
            // findIDPageViewPage
            // 
            this.findIDPageViewPage.Controls.Add(this.findIdBtn);
            this.findIDPageViewPage.Controls.Add(this.userEmailTBox);
            this.findIDPageViewPage.Controls.Add(this.userNameTBox);
            this.findIDPageViewPage.Controls.Add(this.compayNameTBox);
            this.findIDPageViewPage.Controls.Add(this.radLabel3);
            this.findIDPageViewPage.Controls.Add(this.radLabel2);
            this.findIDPageViewPage.Controls.Add(this.radLabel1);
            this.findIDPageViewPage.Location = new System.Drawing.Point(10, 37);
            this.findIDPageViewPage.Name = "findIDPageViewPage";
            this.findIDPageViewPage.Size = new System.Drawing.Size(363, 183);
            this.findIDPageViewPage.Text = "아이디 찾기";
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(16, 20);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(80, 18);
            this.radLabel1.TabIndex = 4;
            this.radLabel1.Text = "회사명";
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(16, 54);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(80, 18);
            this.radLabel2.TabIndex = 5;
            this.radLabel2.Text = "사용자 이름";
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(16, 88);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(80, 18);
            this.radLabel3.TabIndex = 6;
            this.radLabel3.Text = "이메일";
            // 
            // compayNameTBox
            // 
            this.compayNameTBox.Location = new System.Drawing.Point(110, 17);
            this.compayNameTBox.Name = "compayNameTBox";
            this.compayNameTBox.Size = new System.Drawing.Size(235, 24);
            this.compayNameTBox.TabIndex = 0;
            // 
            // userNameTBox
            // 
            this.userNameTBox.Location = new System.Drawing.Point(110, 51);
            this.userNameTBox.Name = "userNameTBox";
            this.userNameTBox.Size = new System.Drawing.Size(235, 24);
            this.userNameTBox.TabIndex = 1;
            // 
            // userEmailTBox
            // 
            this.userEmailTBox.Location = new System.Drawing.Point(110, 85);
            this.userEmailTBox.Name = "userEmailTBox";
            this.userEmailTBox.Size = new System.Drawing.Size(235, 24);
            this.userEmailTBox.TabIndex = 2;
            // 
            // findIdBtn
            // 
            this.findIdBtn.Image = global::IxnoRia.Properties.Resources.search_20x20;
            this.findIdBtn.Location = new System.Drawing.Point(225, 125);
            this.findIdBtn.Name = "findIdBtn";
            this.findIdBtn.Size = new System.Drawing.Size(120, 30);
            this.findIdBtn.TabIndex = 3;
            this.findIdBtn.Text = "아이디 찾기";
            this.findIdBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.findIdBtn.Click += new System.EventHandler(this.findIdBtn_Click);
            // 
            // findPwdPageViewPage
            // 
            this.findPwdPageViewPage.Controls.Add(this.passwordResetBtn);
            this.findPwdPageViewPage.Controls.Add(this.userIdTBox);
            this.findPwdPageViewPage.Controls.Add(this.customerIdTBox);
            this.findPwdPageViewPage.Controls.Add(this.radLabel5);
            this.findPwdPageViewPage.Controls.Add(this.radLabel4);
            this.findPwdPageViewPage.Location = new System.Drawing.Point(10, 37);
            this.findPwdPageViewPage.Name = "findPwdPageViewPage";
            this.findPwdPageViewPage.Size = new System.Drawing.Size(363, 183);
            this.findPwdPageViewPage.Text = "비밀번호 재설정";
            // 
            // radLabel4
            // 
            this.radLabel4.Location = new System.Drawing.Point(16, 20);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.Size = new System.Drawing.Size(80, 18);
            this.radLabel4.TabIndex = 3;
            this.radLabel4.Text = "고객 아이디";
            // 
            // radLabel5
            // 
            this.radLabel5.Location = new System.Drawing.Point(16, 54);
            this.radLabel5.Name = "radLabel5";
            this.radLabel5.Size = new System.Drawing.Size(80, 18);
            this.radLabel5.TabIndex = 4;
            this.radLabel5.Text = "사용자 아이디";
            // 
            // customerIdTBox
            // 
            this.customerIdTBox.Location = new System.Drawing.Point(110, 17);
            this.customerIdTBox.Name = "customerIdTBox";
            this.customerIdTBox.Size = new System.Drawing.Size(235, 24);
            this.customerIdTBox.TabIndex = 0;
            // 
            // userIdTBox
            // 
            this.userIdTBox.Location = new System.Drawing.Point(110, 51);
            this.userIdTBox.Name = "userIdTBox";
            this.userIdTBox.Size = new System.Drawing.Size(235, 24);
            this.userIdTBox.TabIndex = 1;
            // 
            // passwordResetBtn
            // 
            this.passwordResetBtn.Image = global::IxnoRia.Properties.Resources.refresh_18x18;
            this.passwordResetBtn.Location = new System.Drawing.Point(205, 91);
            this.passwordResetBtn.Name = "passwordResetBtn";
            this.passwordResetBtn.Size = new System.Drawing.Size(140, 30);
            this.passwordResetBtn.TabIndex = 2;
            this.passwordResetBtn.Text = "비밀번호 재설정";
            this.passwordResetBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.passwordResetBtn.Click += new System.EventHandler(this.passwordResetBtn_Click);
            // 
            // FindLoginInfoForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(384, 215);
            this.Controls.Add(this.radPageView1);
            this.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindLoginInfoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "아이디/비밀번호 찾기";
            ((System.ComponentModel.ISupportInitialize)(this.radPageView1)).EndInit();
            this.radPageView1.ResumeLayout(false);
            this.findIDPageViewPage.ResumeLayout(false);
            this.findIDPageViewPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.compayNameTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.userNameTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.userEmailTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.findIdBtn)).EndInit();
            this.findPwdPageViewPage.ResumeLayout(false);
            this.findPwdPageViewPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.customerIdTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.userIdTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordResetBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
