/*
 * Changes the logged-in user's password in the users table. The checks run in a fixed order:
 * current password present, new password present, new password matches its confirmation, and new
 * password differs from the current one. The stored ciphertext is then read back, and the typed
 * current password, once encrypted, must equal it. Only then is the new password encrypted and
 * written, and the dialog closes with DialogResult.OK.
 */
using IxnoRia.Common;
using IxnoRia.GlobalValues;
using IxnoRia.TelbeMex;
using log4net;
using log4net.Repository.Hierarchy;
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace IxnoRia.Setting
{
    /// <summary>
    /// 로그인한 사용자 (GlobalValue.Customer.ID / LOGIN_USER) 의 비밀번호 변경.
    /// 현재 비밀번호를 users.password (암호문) 와 비교하고, 새 비밀번호를 암호화해서 저장한다.
    /// </summary>
    public partial class ChangePasswordForm : RadForm
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private EncryptDecrypt encryptDecrypt;

        public ChangePasswordForm()
        {
            ((Logger)log.Logger).Level = GlobalValue.Logging.LOG_LEVEL;
            InitializeComponent();
            InitializeCustomComponent();
        }

        private void InitializeCustomComponent()
        {
            //타이틀바의 배경을 단색으로 변경
            this.FormElement.TitleBar.FillPrimitive.GradientStyle = GradientStyles.Solid;
            this.FormElement.TitleBar.FillPrimitive.BackColor = FormSetting.ChildFormColor;
            this.FormElement.TitleBar.FillPrimitive.NumberOfColors = 1;
            this.FormElement.Border.ForeColor = FormSetting.ChildFormBorderColor;

            // changeBtn_Click depends on this instance both for checking the current password and
            // for encrypting the new one.
            encryptDecrypt = new EncryptDecrypt();
        }

        private void changeBtn_Click(object sender, EventArgs e)
        {
            if (currentPasswordTBox.Text == "")
            {
                RadMessageBox.Show("현재 비밀번호가 입력되지 않았습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                currentPasswordTBox.Focus();
                return;
            }
            if (newPasswordTBox.Text == "")
            {
                RadMessageBox.Show("새 비밀번호가 입력되지 않았습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                newPasswordTBox.Focus();
                return;
            }
            if (newPasswordTBox.Text != confirmPasswordTBox.Text)
            {
                RadMessageBox.Show("새 비밀번호와 비밀번호 확인이 일치하지 않습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                confirmPasswordTBox.Focus();
                return;
            }
            // This compares the typed plain text only. It does not check the new value against
            // what is stored in the database.
            if (newPasswordTBox.Text == currentPasswordTBox.Text)
            {
                RadMessageBox.Show("새 비밀번호가 현재 비밀번호와 같습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                newPasswordTBox.Focus();
                return;
            }

            MySQL _mysql = new MySQL();
            string customerID = MySqlHelper.EscapeString(GlobalValue.Customer.ID);
            string userID = MySqlHelper.EscapeString(GlobalValue.Customer.LOGIN_USER);

            string query = string.Format("SELECT password FROM users WHERE customer_id = '{0}' AND id = '{1}'", customerID, userID);
            DataTable dt = _mysql.Query(query);
            // No row means the logged-in ID does not exist for this customer, so there is nothing
            // to check against.
            if (dt.Rows.Count == 0)
            {
                RadMessageBox.Show("사용자 정보를 확인할 수 없습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                return;
            }
            // The check re-encrypts the typed text and compares strings, so it works only if
            // EncryptString gives the same output for the same input each time.
            if (dt.Rows[0]["password"].ToString() != encryptDecrypt.EncryptString(currentPasswordTBox.Text))
            {
                log.Info(string.Format("비밀번호 변경 : 현재 비밀번호 불일치 ({0})", GlobalValue.Customer.LOGIN_USER));
                RadMessageBox.Show("현재 비밀번호가 일치하지 않습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                currentPasswordTBox.Focus();
                return;
            }

            query = string.Format("UPDATE users SET password = '{0}' WHERE customer_id = '{1}' AND id = '{2}'", MySqlHelper.EscapeString(encryptDecrypt.EncryptString(newPasswordTBox.Text)), customerID, userID);
            // Zero affected rows counts as failure as well, so the success message appears only
            // when a row was written.
            if (_mysql.NonQuery(query) < 1)
            {
                RadMessageBox.Show("비밀번호 변경중 오류가 발생하였습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                return;
            }

            log.Info(string.Format("비밀번호 변경 : {0}", GlobalValue.Customer.LOGIN_USER));
            RadMessageBox.Show("비밀번호가 변경되었습니다.", "비밀번호 변경", MessageBoxButtons.OK, RadMessageIcon.Info);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cancelBtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
