/*
 * Creates or edits a sub-account of the current customer in a dialog. The parameterless
 * constructor opens an empty form for registration. The other constructor chains to it, fills the
 * fields from an AdditionalUserInfo and locks the ID. saveBtn_Click checks the input and encrypts
 * the password with the form's EncryptDecrypt instance. When editItem is null it inserts a users
 * row and a user_data row; otherwise it updates both rows for the existing ID. The dialog closes
 * with DialogResult.OK only when the database writes succeed.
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
    /// 추가사용자 등록 / 수정 (GeneralSettingForm 의 추가사용자 탭).
    /// 고객(GlobalValue.Customer.ID)의 부계정을 users (master = false) 와 user_data 에 저장한다.
    /// 등록 가능한 사용자수는 GeneralSettingForm 이 등록 버튼으로 제한한다.
    /// </summary>
    public partial class AdditionalUserForm : RadForm
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Carries one sub-account's values into the edit constructor. The password is held as
        /// plain text, and it is copied into both password boxes so an unchanged edit passes the
        /// confirmation check.
        /// </summary>
        public class AdditionalUserInfo
        {
            public string id;
            public string password;     //평문
            public string name;
            public string phone1;       //유선
            public string phone2;       //무선
            public string email;
        }

        //수정 대상 (null 이면 신규 등록)
        private AdditionalUserInfo editItem;
        /// <summary>
        /// Created in InitializeCustomComponent, so every constructor path has it before
        /// saveBtn_Click can encrypt with it.
        /// </summary>
        private EncryptDecrypt encryptDecrypt;

        //신규 등록
        public AdditionalUserForm()
        {
            ((Logger)log.Logger).Level = GlobalValue.Logging.LOG_LEVEL;
            // The edit constructor calls this one first, so the designer controls exist before it
            // writes their Text values.
            InitializeComponent();
            InitializeCustomComponent();
            this.Text = "추가사용자 등록";
        }

        //수정 (아이디는 바꿀 수 없음)
        public AdditionalUserForm(AdditionalUserInfo item) : this()
        {
            editItem = item;
            this.Text = "추가사용자 수정";

            idTBox.Text = item.id;
            idTBox.ReadOnly = true;
            // Focus goes to the password box because the ID box becomes read-only in edit mode.
            this.ActiveControl = passwordTBox;
            passwordTBox.Text = item.password;
            passwordConfirmTBox.Text = item.password;
            nameTBox.Text = item.name;
            phone1TBox.Text = item.phone1;
            phone2TBox.Text = item.phone2;
            emailTBox.Text = item.email;
        }

        private void InitializeCustomComponent()
        {
            //타이틀바의 배경을 단색으로 변경
            this.FormElement.TitleBar.FillPrimitive.GradientStyle = GradientStyles.Solid;
            this.FormElement.TitleBar.FillPrimitive.BackColor = FormSetting.ChildFormColor;
            this.FormElement.TitleBar.FillPrimitive.NumberOfColors = 1;
            this.FormElement.Border.ForeColor = FormSetting.ChildFormBorderColor;

            encryptDecrypt = new EncryptDecrypt();
        }

        private void saveBtn_Click(object sender, EventArgs e)
        {
            // Only the ID is trimmed; the password is used exactly as typed. For example, " a1 "
            // is stored as "a1", but a password of " x" keeps its leading space.
            string id = idTBox.Text.Trim();

            //필수 입력 확인
            if (id == "")
            {
                RadMessageBox.Show("아이디가 입력되지 않았습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                idTBox.Focus();
                return;
            }
            if (passwordTBox.Text == "")
            {
                RadMessageBox.Show("비밀번호가 입력되지 않았습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                passwordTBox.Focus();
                return;
            }
            if (passwordTBox.Text != passwordConfirmTBox.Text)
            {
                RadMessageBox.Show("비밀번호와 비밀번호 확인이 일치하지 않습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                passwordConfirmTBox.Focus();
                return;
            }
            if (nameTBox.Text.Trim() == "")
            {
                RadMessageBox.Show("사용자명이 입력되지 않았습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                nameTBox.Focus();
                return;
            }

            MySQL _mysql = new MySQL();
            string customerID = MySqlHelper.EscapeString(GlobalValue.Customer.ID);
            // Encrypted once, before the branch, so the insert and the update store the same
            // ciphertext for the same typed password.
            string password = MySqlHelper.EscapeString(encryptDecrypt.EncryptString(passwordTBox.Text));
            string query;

            if (editItem == null)
            {
                //아이디 중복 확인 (마스터 아이디 포함)
                query = string.Format("SELECT id FROM users WHERE customer_id = '{0}' AND id = '{1}'", customerID, MySqlHelper.EscapeString(id));
                // The check matches any users row for this customer, master account included, so a
                // sub-account cannot reuse the master's ID.
                if (_mysql.Query(query).Rows.Count > 0)
                {
                    RadMessageBox.Show(string.Format("이미 사용중인 아이디 입니다. ({0})", id), "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    idTBox.Focus();
                    return;
                }

                //회사명은 마스터의 user_data 에서 (아이디 찾기에 쓰임)
                query = string.Format("SELECT comp_name FROM user_data WHERE customer_id = '{0}' AND user_id = '{1}'", customerID, MySqlHelper.EscapeString(GlobalValue.Customer.LOGIN_USER));
                DataTable comp_dt = _mysql.Query(query);
                // The company name is copied from the logged-in user's user_data row. If no such
                // row exists it becomes "", and the insert still runs.
                string compName = comp_dt.Rows.Count > 0 ? comp_dt.Rows[0]["comp_name"].ToString() : "";

                query = string.Format("INSERT INTO users (customer_id, id, password, master) VALUES ('{0}', '{1}', '{2}', false)", customerID, MySqlHelper.EscapeString(id), password);
                // A result below 1 means no users row was written, so nothing needs undoing and
                // the method stops here.
                if (_mysql.NonQuery(query) < 1)
                {
                    RadMessageBox.Show("사용자 등록중 오류가 발생하였습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    return;
                }
                query = string.Format("INSERT INTO user_data (customer_id, user_id, comp_name, user_name, user_phone_desk, user_phone_cell, user_email) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}')", customerID, MySqlHelper.EscapeString(id), MySqlHelper.EscapeString(compName), MySqlHelper.EscapeString(nameTBox.Text.Trim()), MySqlHelper.EscapeString(phone1TBox.Text), MySqlHelper.EscapeString(phone2TBox.Text), MySqlHelper.EscapeString(emailTBox.Text));
                // The users row already exists at this point. If this insert fails, the DELETE
                // below removes that row so the ID can be registered again.
                if (_mysql.NonQuery(query) < 1)
                {
                    //users 만 남지 않게 되돌림
                    _mysql.NonQuery(string.Format("DELETE FROM users WHERE customer_id = '{0}' AND id = '{1}'", customerID, MySqlHelper.EscapeString(id)));
                    RadMessageBox.Show("사용자 등록중 오류가 발생하였습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    return;
                }
                log.Info(string.Format("추가사용자 등록 : {0}", id));
            }
            else
            {
                // The master = false condition keeps this form from changing a master account's
                // password, even when editItem.id names one.
                query = string.Format("UPDATE users SET password = '{0}' WHERE customer_id = '{1}' AND id = '{2}' AND master = false", password, customerID, MySqlHelper.EscapeString(editItem.id));
                int users_result = _mysql.NonQuery(query);
                query = string.Format("UPDATE user_data SET user_name = '{0}', user_phone_desk = '{1}', user_phone_cell = '{2}', user_email = '{3}' WHERE customer_id = '{4}' AND user_id = '{5}'", MySqlHelper.EscapeString(nameTBox.Text.Trim()), MySqlHelper.EscapeString(phone1TBox.Text), MySqlHelper.EscapeString(phone2TBox.Text), MySqlHelper.EscapeString(emailTBox.Text), customerID, MySqlHelper.EscapeString(editItem.id));
                // Only a negative result counts as failure here. An update that matches 0 rows
                // still falls through to DialogResult.OK.
                if (users_result < 0 || _mysql.NonQuery(query) < 0)
                {
                    RadMessageBox.Show("사용자 수정중 오류가 발생하였습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    return;
                }
                log.Info(string.Format("추가사용자 수정 : {0}", editItem.id));
            }

            // OK is set only after both writes are accepted. Every early return leaves the dialog
            // open with its result unset.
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
