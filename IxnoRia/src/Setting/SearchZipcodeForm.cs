/*
 * Shows a zipcode search web page and returns a zipcode and address typed by the user. URL puts
 * the given address in a text box and loads it into the browser; a failed load is only logged. OK
 * requires both trimmed fields to be non-empty, passes them to setAddressEvent, then closes with
 * DialogResult.OK; Cancel closes with DialogResult.Cancel and raises no event.
 */
using IxnoRia.GlobalValues;
using log4net;
using log4net.Repository.Hierarchy;
using System;
using System.Reflection;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace IxnoRia.Setting
{
    /// <summary>
    /// 우편번호 검색. URL(...) 로 받은 우편번호 검색 페이지를 브라우저에 보여주고,
    /// 우편번호와 주소를 확인하면 setAddressEvent 로 넘기고 OK 로 닫는다.
    /// </summary>
    public partial class SearchZipcodeForm : RadForm
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Subscribers receive the zipcode and address already trimmed.
        /// </summary>
        public delegate void SetAddressEvent(string zipcode, string address);
        public event SetAddressEvent setAddressEvent;

        public SearchZipcodeForm()
        {
            ((Logger)log.Logger).Level = GlobalValue.Logging.LOG_LEVEL;
            // Custom styling runs after designer setup so the title bar and border colors are
            // applied on top of it.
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
        }

        //검색 페이지 주소
        public void URL(string url)
        {
            urlTBox.Text = url;
            // Only exceptions thrown by Navigate itself are caught; the URL stays in the text box
            // either way.
            try
            {
                webBrowser.Navigate(url);
            }
            catch (Exception ex)
            {
                log.Error(string.Format("우편번호 검색 페이지 열기 에러 : {0} [{1}]", ex.Message, url));
            }
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            // Whitespace-only input counts as empty: "  " trims to "" and is rejected.
            if (zipcodeTBox.Text.Trim() == "")
            {
                RadMessageBox.Show("우편번호가 입력되지 않았습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                zipcodeTBox.Focus();
                return;
            }
            if (addressTBox.Text.Trim() == "")
            {
                RadMessageBox.Show("주소가 입력되지 않았습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                addressTBox.Focus();
                return;
            }

            // With no subscriber the values are dropped, but the dialog still closes with OK.
            setAddressEvent?.Invoke(zipcodeTBox.Text.Trim(), addressTBox.Text.Trim());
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
