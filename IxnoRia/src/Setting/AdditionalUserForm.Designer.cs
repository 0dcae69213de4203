namespace IxnoRia.Setting
{
    partial class AdditionalUserForm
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
            this.idTBox = new Telerik.WinControls.UI.RadTextBox();
            this.passwordTBox = new Telerik.WinControls.UI.RadTextBox();
            this.passwordConfirmTBox = new Telerik.WinControls.UI.RadTextBox();
            this.nameTBox = new Telerik.WinControls.UI.RadTextBox();
            this.phone1TBox = new Telerik.WinControls.UI.RadTextBox();
            this.phone2TBox = new Telerik.WinControls.UI.RadTextBox();
            this.emailTBox = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.saveBtn = new Telerik.WinControls.UI.RadButton();
            this.cancelBtn = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.idTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordConfirmTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.phone1TBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.phone2TBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emailTBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.saveBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // idTBox
            // 
            this.idTBox.Location = new System.Drawing.Point(130, 17);
            this.idTBox.Name = "idTBox";
            this.idTBox.Size = new System.Drawing.Size(220, 24);
            this.idTBox.TabIndex = 0;
            // 
            // passwordTBox
            // 
            this.passwordTBox.Location = new System.Drawing.Point(130, 51);
            this.passwordTBox.Name = "passwordTBox";
            this.passwordTBox.PasswordChar = '●';
            this.passwordTBox.Size = new System.Drawing.Size(220, 24);
            this.passwordTBox.TabIndex = 1;
            // 
            // passwordConfirmTBox
            // 
            this.passwordConfirmTBox.Location = new System.Drawing.Point(130, 85);
            this.passwordConfirmTBox.Name = "passwordConfirmTBox";
            this.passwordConfirmTBox.PasswordChar = '●';
            this.passwordConfirmTBox.Size = new System.Drawing.Size(220, 24);
            this.passwordConfirmTBox.TabIndex = 2;
            // 
            // nameTBox
            // 
            this.nameTBox.Location = new System.Drawing.Point(130, 119);
            this.nameTBox.Name = "nameTBox";
            this.nameTBox.Size = new System.Drawing.Size(220, 24);
            this.nameTBox.TabIndex = 3;
            // 
            // phone1TBox
            // 
            this.phone1TBox.Location = new System.Drawing.Point(130, 153);
            this.phone1TBox.Name = "phone1TBox";
            this.phone1TBox.Size = new System.Drawing.Size(220, 24);
            this.phone1TBox.TabIndex = 4;
            // 
            // phone2TBox
            // 
            this.phone2TBox.Location = new System.Drawing.Point(130, 187);
            this.phone2TBox.Name = "phone2TBox";
            this.phone2TBox.Size = new System.Drawing.Size(220, 24);
            this.phone2TBox.TabIndex = 5;
            // 
            // emailTBox
            // 
            this.emailTBox.Location = new System.Drawing.Point(130, 221);
            this.emailTBox.Name = "emailTBox";
            this.emailTBox.Size = new System.Drawing.Size(220, 24);
            this.emailTBox.TabIndex = 6;
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(16, 20);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(100, 18);
            this.radLabel1.TabIndex = 9;
            this.radLabel1.Text = "아이디";
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(16, 54);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(100, 18);
            this.radLabel2.TabIndex = 10;
            this.radLabel2.Text = "비밀번호";
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(16, 88);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(100, 18);
            this.radLabel3.TabIndex = 11;
            this.radLabel3.Text = "비밀번호 확인";
            // 
            // radLabel4
            // 
            this.radLabel4.Location = new System.Drawing.Point(16, 122);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.Size = new System.Drawing.Size(100, 18);
            this.radLabel4.TabIndex = 12;
            this.radLabel4.Text = "사용자명";
            // 
            // radLabel5
            // 
            this.radLabel5.Location = new System.Drawing.Point(16, 156);
            this.radLabel5.Name = "radLabel5";
            this.radLabel5.Size = new System.Drawing.Size(100, 18);
            this.radLabel5.TabIndex = 13;
            this.radLabel5.Text = "전화번호(유선)";
            // 
            // radLabel6
            // 
            this.radLabel6.Location = new System.Drawing.Point(16, 190);
            this.radLabel6.Name = "radLabel6";
            this.radLabel6.Size = new System.Drawing.Size(100, 18);
            this.radLabel6.TabIndex = 14;
            this.radLabel6.Text = "전화번호(무선)";
            // 
            // radLabel7
            // 
            this.radLabel7.Location = new System.Drawing.Point(16, 224);
            this.radLabel7.Name = "radLabel7";
            this.radLabel7.Size = new System.Drawing.Size(100, 18);
            this.radLabel7.TabIndex = 15;
            this.radLabel7.Text = "이메일";
            // 
            // saveBtn
            // 
            this.saveBtn.Image = global::IxnoRia.Properties.Resources.save_18x18;
            this.saveBtn.Location = new System.Drawing.Point(144, 260);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(100, 30);
            this.saveBtn.TabIndex = 7;
            this.saveBtn.Text = "저장";
            this.saveBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Location = new System.Drawing.Point(250, 260);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(100, 30);
            this.cancelBtn.TabIndex = 8;
            this.cancelBtn.Text = "취소";
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // AdditionalUserForm
            // 
            this.AcceptButton = this.saveBtn;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(370, 305);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.saveBtn);
            this.Controls.Add(this.radLabel7);
            this.Controls.Add(this.radLabel6);
            this.Controls.Add(this.radLabel5);
            this.Controls.Add(this.radLabel4);
            this.Controls.Add(this.radLabel3);
            this.Controls.Add(this.radLabel2);
            this.Controls.Add(this.radLabel1);
            this.Controls.Add(this.emailTBox);
            this.Controls.Add(this.phone2TBox);
            this.Controls.Add(this.phone1TBox);
            this.Controls.Add(this.nameTBox);
            this.Controls.Add(this.passwordConfirmTBox);
            this.Controls.Add(this.passwordTBox);
            this.Controls.Add(this.idTBox);
            this.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdditionalUserForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "추가사용자";
            ((System.ComponentModel.ISupportInitialize)(this.idTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordConfirmTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.phone1TBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.phone2TBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emailTBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.saveBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Telerik.WinControls.UI.RadTextBox idTBox;
        private Telerik.WinControls.UI.RadTextBox passwordTBox;
        private Telerik.WinControls.UI.RadTextBox passwordConfirmTBox;
        private Telerik.WinControls.UI.RadTextBox nameTBox;
        private Telerik.WinControls.UI.RadTextBox phone1TBox;
        private Telerik.WinControls.UI.RadTextBox phone2TBox;
        private Telerik.WinControls.UI.RadTextBox emailTBox;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        private Telerik.WinControls.UI.RadLabel radLabel5;
        private Telerik.WinControls.UI.RadLabel radLabel6;
        private Telerik.WinControls.UI.RadLabel radLabel7;
        private Telerik.WinControls.UI.RadButton saveBtn;
        private Telerik.WinControls.UI.RadButton cancelBtn;
    }
}
