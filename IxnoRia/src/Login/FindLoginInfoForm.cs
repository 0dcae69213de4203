/*
 * Provides a two-page dialog for recovering login details. One page finds a user by company name,
 * email and user name, then emails the stored customer and user IDs. The other page emails a new
 * eight-character password and stores its encrypted form. Both handlers check that their text
 * boxes are non-empty, build a query from escaped values, read the first matching row and pass its
 * fields to Email before closing the form. The customer and user IDs given to the constructor
 * prefill the password page.
 */
using IxnoRia.Emails;
using IxnoRia.GlobalValues;
using IxnoRia.TelbeMex;
using System;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using log4net;
using log4net.Repository.Hierarchy;
using System.Reflection;
using IxnoRia.Common;
using System.Data;
using System.Security.Cryptography;
using MySql.Data.MySqlClient;

namespace IxnoRia.Login
{
    public partial class FindLoginInfoForm : RadForm
    {
        /// <summary>
        /// The constructor overrides this logger's level with the configured global level each time
        /// the form is created.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Holds the customer ID given to the constructor. It is only copied into customerIdTBox,
        /// and the handlers read the text box, so anything the user types there takes precedence.
        /// </summary>
        private string customerID;
        private string userID;
        private System.ComponentModel.IContainer components;
        private RadPageView radPageView1;
        private RadPageViewPage findIDPageViewPage;
        private RadButton findIdBtn;
        private RadTextBox userNameTBox;
        private RadTextBox userEmailTBox;
        private RadTextBox compayNameTBox;
        private RadLabel radLabel3;
        private RadLabel radLabel2;
        private RadLabel radLabel1;
        private RadPageViewPage findPwdPageViewPage;
        private RadButton passwordResetBtn;
        private RadTextBox userIdTBox;
        private RadTextBox customerIdTBox;
        private RadLabel radLabel5;
        private RadLabel radLabel4;

        public FindLoginInfoForm(string customerID, string userID)
        {
            ((Logger)log.Logger).Level = GlobalValue.Logging.LOG_LEVEL;
            // The IDs are stored before InitializeCustomComponent runs because that method copies
            // them into the text boxes. InitializeComponent must create those boxes first.
            this.customerID = customerID;
            this.userID = userID;
            this.InitializeComponent();
            this.InitializeCustomComponent();
        }

        //Custom components you have added
        private void InitializeCustomComponent()
        {
            //Form Title 배경색
            this.FormElement.TitleBar.FillPrimitive.GradientStyle = Telerik.WinControls.GradientStyles.Solid;
            this.FormElement.TitleBar.FillPrimitive.BackColor = FormSetting.ParentFormColor;
            this.FormElement.TitleBar.FillPrimitive.NumberOfColors = 1;
            //Border 색
            this.FormElement.Border.ForeColor = FormSetting.ParentFormBorderColor;

            (this.radPageView1.ViewElement as RadPageViewStripElement).StripButtons = StripViewButtons.All;
            
            // Prefills the password-reset page so a user arriving from the login screen only has
            // to press the button.
            customerIdTBox.Text = customerID;
            userIdTBox.Text = userID;
        }

        private void findIdBtn_Click(object sender, EventArgs e)
        {
            log.Debug(
                string.Format(
                    "아이디 찾기 초기화 : {0},{1},{2}", 
                    compayNameTBox.Text, userEmailTBox.Text, userNameTBox.Text));

            // Fields are checked in the order company, name, email. The first empty one shows a
            // warning and returns, leaving the form open. Text made only of spaces passes these
            // checks.
            if (compayNameTBox.Text == "")
            {
                RadMessageBox.Show("회사명이 입력되지 않았습니다.", "오류", 
                    System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }

            if (userNameTBox.Text == "")
            {
                RadMessageBox.Show("사용자 이름이 입력되지 않았습니다.", "오류",
                    System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }

            if (userEmailTBox.Text == "")
            {
                RadMessageBox.Show("사용자 이메일이 입력되지 않았습니다.", "오류",
                    System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }

            MySQL m = new MySQL();
            // EscapeString escapes quote characters, so typed values stay inside the quoted SQL
            // literals. All three values must match one row exactly.
            string sql = string.Format(
                "SELECT comp_name,user_name,customer_id,user_id,user_email FROM user_data WHERE " +
                "comp_name = '{0}' AND " +
                "user_email = '{1}' AND " +
                "user_name = '{2}'",
                MySqlHelper.EscapeString(compayNameTBox.Text),
                MySqlHelper.EscapeString(userEmailTBox.Text),
                MySqlHelper.EscapeString(userNameTBox.Text));

            DataTable dt = m.Query(sql);
            // An empty result means no row matched all three inputs. Nothing is emailed in that
            // case.
            if (dt.Rows.Count == 0)
            {
                RadMessageBox.Show("고객정보가 일치하지 않거나 존재하지 않습니다.", "오류",
                    System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
                return;
            }

            string errMsg = "";
            // If several rows match, only the first row's values are emailed.
            string email = dt.Rows[0]["user_email"].ToString();
            string compName = dt.Rows[0]["comp_name"].ToString();
            string userName = dt.Rows[0]["user_name"].ToString();
            string customerId = dt.Rows[0]["customer_id"].ToString();
            string userId = dt.Rows[0]["user_id"].ToString();
            Email MyEmail = new Email();
            // On failure, Email returns its message through errMsg, which is shown as is. The form
            // stays open so the user can retry.
            if (!MyEmail.FindId(email, compName, userName, customerId, userId, out errMsg))
            {
                RadMessageBox.Show(errMsg, "오류",
                    System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
                return;
            }

            RadMessageBox.Show("등록된 이메일로 고객 아이디 와 사용자 아이디가 전송되었습니다.", "",
                    System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.None);

            this.Close();
        }

        private void passwordResetBtn_Click(object sender, EventArgs e)
        {
            log.Debug(
                string.Format(
                    "패스워드 초기화 : {0},{1}",
                    customerIdTBox.Text, userIdTBox.Text));

            if (customerIdTBox.Text == "")
            {
                RadMessageBox.Show("고객 아이디가 입력되지 않았습니다.", "오류",
                    System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }

            if (userIdTBox.Text == "")
            {
                RadMessageBox.Show("사용자 아이디가 입력되지 않았습니다.", "오류",
                    System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }

            MySQL m = new MySQL();
            // Unlike the ID lookup, this one needs only the customer ID and user ID. It fetches
            // the name and address used for the email.
            string sql = string.Format(
                "SELECT comp_name,user_name,user_email FROM user_data WHERE " +
                "customer_id = '{0}' AND " +
                "user_id = '{1}'",
                MySqlHelper.EscapeString(customerIdTBox.Text),
                MySqlHelper.EscapeString(userIdTBox.Text));

            DataTable dt = m.Query(sql);
            if (dt.Rows.Count == 0)
            {
                RadMessageBox.Show("고객정보가 일치하지 않거나 존재하지 않습니다.", "오류",
                    System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
                return;
            }

            string email = dt.Rows[0]["user_email"].ToString();
            string compName = dt.Rows[0]["comp_name"].ToString();
            string userName = dt.Rows[0]["user_name"].ToString();

            //패스워드 새로 생성
            string errMsg = "";
            string newPw = "";
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                // Builds the password one character at a time. Each of the eight positions first
                // picks one of three character classes with equal chance, then picks a character
                // within that class.
                for (int i = 0; i < 8; i++)
                {
                    switch (NextRandom(rng, 0, 3))
                    {
                        case 0:
                            // Class 0 yields codes 48 to 57, the ASCII digits. For example, a
                            // random value of 13 gives 48 + 13 % 10 = 51, which is '3'. Classes 1
                            // and 2 work the same way over 65 to 90 (upper case) and 97 to 122
                            // (lower case).
                            newPw += ((char)NextRandom(rng, 48, 58)).ToString();
                            break;
                        case 1:
                            newPw += ((char)NextRandom(rng, 65, 91)).ToString();
                            break;
                        case 2:
                            newPw += ((char)NextRandom(rng, 97, 123)).ToString();
                            break;
                    }
                }
            }
            log.Debug("새로운 패스워드 생성");
            EncryptDecrypt ED = new EncryptDecrypt();
            // Only this encrypted string goes into the UPDATE. The plain newPw is the value sent
            // by email.
            string newPwEncErr = ED.EncryptString(newPw);
            log.Debug("새로운 패스워드 암호화");
            //고객 데이터 업데이트
            sql = string.Format(
                "UPDATE users SET password = '{0}' WHERE " +
                "customer_id = '{1}' AND " +
                "id = '{2}'",
                MySqlHelper.EscapeString(newPwEncErr),
                MySqlHelper.EscapeString(customerIdTBox.Text),
                MySqlHelper.EscapeString(userIdTBox.Text));

            Email MyEmail = new Email();
            // The email is sent before the UPDATE runs. If sending fails, the method returns, and
            // the stored password stays unchanged.
            if (!MyEmail.ResetPassword(email, compName, userName, customerIdTBox.Text, userIdTBox.Text, newPw, out errMsg))
            {
                RadMessageBox.Show(errMsg, "오류",
                    System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Error);
                return;
            }
            // The update matches on the text box values, the same ones used for the lookup above.
            m.NonQuery(sql);

            RadMessageBox.Show("등록된 이메일로 새로운 패스워드가 전송되었습니다.", "",
                    System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.None);

            this.Close();
        }

        /// <summary>
        /// Returns a value from minValue up to but not including maxValue. It reads four random
        /// bytes as an unsigned 32-bit number and reduces it modulo the range width. Example: for
        /// 65 to 91 the width is 26, and a value of 30 gives 65 + 4 = 69. Callers must pass
        /// maxValue greater than minValue, because a width of zero would divide by zero.
        /// </summary>
        private static int NextRandom(RandomNumberGenerator rng, int minValue, int maxValue)
        {
            byte[] buffer = new byte[4];
            rng.GetBytes(buffer);
            uint value = BitConverter.ToUInt32(buffer, 0);
            return minValue + (int)(value % (uint)(maxValue - minValue));
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container's components only on an explicit Dispose, not from a
            // finalizer. The base form then releases its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
