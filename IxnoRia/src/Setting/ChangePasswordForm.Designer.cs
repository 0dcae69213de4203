namespace IxnoRia.Setting
{
    partial class ChangePasswordForm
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
            this.currentPasswordTBox = new Telerik.WinControls.UI.RadTextBox();
            this.newPasswordTBox = new Telerik.WinControls.UI.RadTextBox();
            this.confirmPasswordTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.changeBtn = new Telerik.WinControls.UI.RadButton();
            this.cancelBtn = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.currentPasswordTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.newPasswordTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.confirmPasswordTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.changeBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // currentPasswordTBox
            // 
            this.currentPasswordTBox.Location = new System.Drawing.Point(130, 17);
            this.currentPasswordTBox.Name = "currentPasswordTBox";
            this.currentPasswordTBox.PasswordChar = '●';
            this.currentPasswordTBox.Size = new System.Drawing.Size(220, 24);
            this.currentPasswordTBox.TabIndex = 0;
            // 
            // newPasswordTBox
            // 
            this.newPasswordTBox.Location = new System.Drawing.Point(130, 51);
            this.newPasswordTBox.Name = "newPasswordTBox";
            this.newPasswordTBox.PasswordChar = '●';
            this.newPasswordTBox.Size = new System.Drawing.Size(220, 24);
            this.newPasswordTBox.TabIndex = 1;
            // 
            // confirmPasswordTBox
            // 
            this.confirmPasswordTBox.Location = new System.Drawing.Point(130, 85);
            this.confirmPasswordTBox.Name = "confirmPasswordTBox";
            this.confirmPasswordTBox.PasswordChar = '●';
            this.confirmPasswordTBox.Size = new System.Drawing.Size(220, 24);
            this.confirmPasswordTBox.TabIndex = 2;
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(16, 20);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(100, 18);
            this.radLabel1.TabIndex = 5;
            this.radLabel1.Text = "현재 비밀번호";
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(16, 54);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(100, 18);
            this.radLabel2.TabIndex = 6;
            this.radLabel2.Text = "새 비밀번호";
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(16, 88);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(100, 18);
            this.radLabel3.TabIndex = 7;
            this.radLabel3.Text = "새 비밀번호 확인";
            // 
            // changeBtn
            // 
            this.changeBtn.Image = global::IxnoRia.Properties.Resources.save_18x18;
            this.changeBtn.Location = new System.Drawing.Point(144, 125);
            this.changeBtn.Name = "changeBtn";
            this.changeBtn.Size = new System.Drawing.Size(100, 30);
            this.changeBtn.TabIndex = 3;
            this.changeBtn.Text = "변경";
            this.changeBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.changeBtn.Click += new System.EventHandler(this.changeBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Location = new System.Drawing.Point(250, 125);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(100, 30);
            this.cancelBtn.TabIndex = 4;
            this.cancelBtn.Text = "취소";
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // ChangePasswordForm
            // 
            this.AcceptButton = this.changeBtn;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(370, 170);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.changeBtn);
            this.Controls.Add(this.radLabel3);
            this.Controls.Add(this.radLabel2);
            this.Controls.Add(this.radLabel1);
            this.Controls.Add(this.confirmPasswordTBox);
            this.Controls.Add(this.newPasswordTBox);
            this.Controls.Add(this.currentPasswordTBox);
            this.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangePasswordForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "비밀번호 변경";
            ((System.ComponentModel.ISupportInitialize)(this.currentPasswordTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.newPasswordTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.confirmPasswordTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.changeBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Telerik.WinControls.UI.RadTextBox currentPasswordTBox;
        private Telerik.WinControls.UI.RadTextBox newPasswordTBox;
        private Telerik.WinControls.UI.RadTextBox confirmPasswordTBox;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadButton changeBtn;
        private Telerik.WinControls.UI.RadButton cancelBtn;
    }
}
